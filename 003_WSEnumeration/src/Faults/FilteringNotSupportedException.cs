/*
 * Signals a SOAP Sender fault with subcode FilteringNotSupported. The enumeration fault namespace
 * serves as both the subcode namespace and the action URI.
 */
using System.ServiceModel;

namespace WSEnumeration.Faults
{
	[System.Serializable]
	public class FilteringNotSupportedException : FaultException
	{
		public FilteringNotSupportedException()
		: base( "filtering not supported"
			  , FaultCode.CreateSenderFaultCode
					( "FilteringNotSupported"
					, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
					)
			  ,"http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
			  )
		{
		}
	}
}
