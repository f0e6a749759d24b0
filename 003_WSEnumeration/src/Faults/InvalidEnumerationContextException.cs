/*
 * Signals a SOAP Sender fault with subcode InvalidEnumerationContext: the context is unknown,
 * expired, released or already at its end. The enumeration fault namespace serves as both the
 * subcode namespace and the action URI.
 */
using System.ServiceModel;

namespace WSEnumeration.Faults
{
	public class InvalidEnumerationContextException : FaultException
	{
		public InvalidEnumerationContextException()
		: base( "invalid enumeration context"
			  , FaultCode.CreateSenderFaultCode
					( "InvalidEnumerationContext"
					, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
					)
			  ,"http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
			  )
		{
		}
	}
}
