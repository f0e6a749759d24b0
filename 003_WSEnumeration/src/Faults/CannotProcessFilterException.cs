/*
 * Signals a SOAP Sender fault with subcode CannotProcessFilter: the filter was given in a dialect the
 * source knows but could not be processed. The enumeration fault namespace serves as both the
 * subcode namespace and the action URI.
 */
using System.ServiceModel;

namespace WSEnumeration.Faults
{
	[System.Serializable]
	public class CannotProcessFilterException : FaultException
	{
		public CannotProcessFilterException()
		: base( "cannot process filter"
			  , FaultCode.CreateSenderFaultCode
					( "CannotProcessFilter"
					, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
					)
			  ,"http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
			  )
		{
		}
	}
}
