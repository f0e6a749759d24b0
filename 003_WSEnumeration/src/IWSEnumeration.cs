using System;
using System.ServiceModel;
using WSEnumeration.DataContract;
using WSEnumeration.Faults;

namespace WSEnumeration
{
    public interface IWSEnumerationAdapter
    {
        void Enumerate(string uri, string expires, string filter, string dialect, out string context);
        void Pull(string context, int? maxTime, int? maxElements, int? maxCharacrets, out object items);
        void Renew(string context, string expiresIn, out DateTime? expiresOut);
        void GetStatus(string context, out DateTime? expiresOut);
        void Release(string context);
    }
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public interface IWSEnumerationFactory
    {
        [FaultContract(typeof(FilterDialectRequestedUnavailableException))]
        [FaultContract(typeof(CannotProcessFilterException))]
        [FaultContract(typeof(FilteringNotSupportedException))]
        [FaultContract(typeof(InvalidExpirationTimeException))]
        [FaultContract(typeof(UnsupportedExpirationTypeException))]
        [OperationContract(
            ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/EnumerateResponse",
            Action = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Enumerate"
        )]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [XmlSerializerFormat]
        EnumerateResponse Enumerate(EnumerateRequest request);
    }
}
