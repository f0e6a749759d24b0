/*
 * Signals a SOAP Sender fault with subcode FilterDialectRequestedUnavailable in the enumeration
 * fault namespace; the same URI is also the fault's action.
 */
using System.ServiceModel;

namespace WSEnumeration.Faults
{
	[System.Serializable]
	public class FilterDialectRequestedUnavailableException : FaultException
	{
		public FilterDialectRequestedUnavailableException()
			: base
				( "filter dialect requested unavailable"
				, FaultCode.CreateSenderFaultCode
					( "FilterDialectRequestedUnavailable"
					, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
					)
				, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
				)
		{
		}
	}
}
