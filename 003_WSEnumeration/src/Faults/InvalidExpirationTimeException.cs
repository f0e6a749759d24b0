/*
 * Signals a SOAP Sender fault with subcode InvalidExpirationTime: an Expires value that is neither
 * a duration nor a point in time. The enumeration fault namespace serves as both the subcode
 * namespace and the action URI.
 */
using System.ServiceModel;

namespace WSEnumeration.Faults
{
	[System.Serializable]
	public class InvalidExpirationTimeException : FaultException
	{
		public InvalidExpirationTimeException()
		: base( "invalid expiration time"
			  , FaultCode.CreateSenderFaultCode
					( "InvalidExpirationTime"
					, "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
					)
			  ,"http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"
			  )
		{
		}
	}
}
