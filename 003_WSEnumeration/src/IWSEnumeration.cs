/*
 * Defines the enumeration service in two layers. IWSEnumerationAdapter is a plain backend
 * interface whose methods return results through out parameters. The WCF contracts map
 * WS-Enumeration SOAP actions onto request and response message types. Enumerate on the factory
 * contract hands out a context string, and Pull, Renew, GetStatus and Release on the operation
 * contract act on that context, so a client must call Enumerate first.
 */
using System;
using System.ServiceModel;
using WSEnumeration.DataContract;
using WSEnumeration.Faults;

namespace WSEnumeration
{
    public interface IWSEnumerationAdapter
    {
        /// <summary>
        /// Expiry, filter and dialect stay raw strings at this layer, and the new context comes
        /// back only through the out parameter.
        /// </summary>
        void Enumerate(string uri, string expires, string filter, string dialect, out string context);
        /// <summary>
        /// Each limit is nullable, so null means the caller set no bound for it. The items come
        /// back untyped as object.
        /// </summary>
        void Pull(string context, int? maxTime, int? maxElements, int? maxCharacters, out object items);
        /// <summary>
        /// The nullable result lets an implementation report that there is no expiry time.
        /// </summary>
        void Renew(string context, string expiresIn, out DateTime? expiresOut);
        void GetStatus(string context, out DateTime? expiresOut);
        void Release(string context);
    }
    /// <summary>
    /// Only Enumerate sits in this contract and the per-context operations sit in the other, so
    /// each half has its own client proxy.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public interface IWSEnumerationFactory
    {
        /// <summary>
        /// Each FaultContract lets that typed fault reach the client as a declared SOAP fault.
        /// XmlSerializerFormat makes WCF use XmlSerializer, so the XmlRoot attributes on the bodies
        /// apply.
        /// </summary>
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
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public interface IWSEnumerationOperation
    {
        /// <summary>
        /// TransactionFlow Allowed accepts a transaction flowed from the client but does not
        /// require one.
        /// </summary>
        [OperationContract(
            ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/PullResponse",
            Action = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Pull"
        )]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [XmlSerializerFormat]
        PullResponse Pull(PullRequest request);

        [OperationContract(
            ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/RenewResponse",
            Action = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Renew"
        )]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [XmlSerializerFormat]
        RenewResponse Renew(RenewRequest request);

        [OperationContract(
            ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/GetStatusResponse",
            Action = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/GetStatus"
        )]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [XmlSerializerFormat]
        GetStatusResponse GetStatus(GetStatusRequest request);

        [OperationContract(
            ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/ReleaseResponse",
            Action = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Release"
        )]
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [XmlSerializerFormat]
        ReleaseResponse Release(ReleaseRequest request);
    }

    /// <summary>
    /// The whole enumeration protocol at one endpoint: the factory's Enumerate and the operations on
    /// the contexts that it hands out.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
    public interface IWSEnumeration : IWSEnumerationFactory, IWSEnumerationOperation
    {
    }
}
