/*
 * Supplies the client proxies and the wire types for the enumeration contracts. Each proxy passes
 * a call unchanged to its WCF channel. The message-contract classes place their DataContract
 * bodies straight in the SOAP body, and EnumerateRequest also carries the resource URI as a
 * header. The DataContract classes name their elements the same way for XmlSerializer and
 * DataContractSerializer, and three of them have copy constructors. PullResponse reads and writes
 * its own XML and hands the items to an ItemDescriptorCollection whose type argument is named by
 * the Items Type attribute.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using WSEnumeration;
using WSEnumeration.DataContract;
using WSEnumeration.Faults;

namespace WSEnumeration
{
    /// <summary>
    /// Client for the per-context operations. Its endpoint comes from configuration, or from the
    /// binding and address passed in.
    /// </summary>
    public class WSEnumerationOperationProxy : ClientBase<IWSEnumerationOperation>, IWSEnumerationOperation
    {
        /// <summary>
        /// The parameterless form uses the endpoint configured for this contract, and
        /// configurationName selects a named endpoint.
        /// </summary>
        public WSEnumerationOperationProxy() : base() { }
        public WSEnumerationOperationProxy(string configurationName) : base(configurationName) { }
        public WSEnumerationOperationProxy(System.ServiceModel.Channels.Binding binding, EndpointAddress address) : base(binding, address) { }
        /// <summary>
        /// Each operation just calls the same method on Channel, so faults and communication errors
        /// surface from that call.
        /// </summary>
        public PullResponse Pull(PullRequest request) { return Channel.Pull(request); }
        public RenewResponse Renew(RenewRequest request) { return Channel.Renew(request); }
        public GetStatusResponse GetStatus(GetStatusRequest request) { return Channel.GetStatus(request); }
        public ReleaseResponse Release(ReleaseRequest request) { return Channel.Release(request); }
    }

    /// <summary>
    /// Client for the factory half, whose only operation is Enumerate.
    /// </summary>
    public class WSEnumerationFactoryProxy : ClientBase<IWSEnumerationFactory>, IWSEnumerationFactory
    {
        public WSEnumerationFactoryProxy() : base() { }
        public WSEnumerationFactoryProxy(string configurationName) : base(configurationName) { }
        public WSEnumerationFactoryProxy(System.ServiceModel.Channels.Binding binding, EndpointAddress address) : base(binding, address) { }
        public EnumerateResponse Enumerate(EnumerateRequest request) { return Channel.Enumerate(request); }
    }

    /// <summary>
    /// IsWrapped false puts the Renew element directly in the SOAP body, with no wrapper element
    /// named after the operation.
    /// </summary>
    [MessageContractAttribute(IsWrapped = false)]
    public class RenewRequest
    {
        [MessageBodyMember()]
        public DataContract.Renew Renew { get { return _data; } set { _data = value; } }
        DataContract.Renew _data = null;

        public RenewRequest() { }
        public RenewRequest(DataContract.Renew data)
        { this.Renew = data; }
    }

    [MessageContractAttribute(IsWrapped = false)]
    public class RenewResponse
    {
        /// <summary>
        /// Name and Namespace fix the body element as RenewResponse in the enumeration namespace,
        /// whatever the property is called.
        /// </summary>
        [MessageBodyMemberAttribute(Name = "RenewResponse", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order = 0)]
        public DataContract.RenewResponse Response { get { return _data; } set { _data = value; } }
        DataContract.RenewResponse _data = null;

        public RenewResponse() { }
        public RenewResponse(DataContract.RenewResponse data)
        { this.Response = data; }
    }

    namespace Faults
    {
        [Serializable]
        public class UnsupportedExpirationTypeException : FaultException
        {
            /// <summary>
            /// The sender fault code marks the request as the cause. The reason text and the fault
            /// action are sent with it.
            /// </summary>
            public UnsupportedExpirationTypeException() : base("unsupported expiration type", FaultCode.CreateSenderFaultCode("UnsupportedExpirationType", "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"), "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault") { }
        }
    }

    namespace DataContract
    {
        /// <summary>
        /// XmlRoot and DataContract give the same name and namespace, so both serializers put the
        /// same element name on the wire.
        /// </summary>
        [XmlRootAttribute(ElementName = "Enumerate", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [DataContractAttribute(Name = "Enumerate", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [Serializable()]
        public class Enumerate
        {
            public const string DataContractName = "Enumerate";
            public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";

            /// <summary>
            /// Builds a new qualified name from the two constants on every read.
            /// </summary>
            public static System.Xml.XmlQualifiedName XmlQualifiedName
            {
                get { return new System.Xml.XmlQualifiedName(Enumerate.DataContractName, Enumerate.DataContractNamespace); }
            }

            /// <summary>
            /// All four fields start as null, and XmlSerializer leaves null string members out of
            /// the element it writes.
            /// </summary>
            string _endTo = null;
            string _expires = null;
            string _filter = null;
            string _dialect = null;

            [DataMemberAttribute(Order = 0)]
            public string EndTo
            {
                get { return this._endTo; }
                set { this._endTo = value; }
            }

            /// <summary>
            /// Expires travels as text and nothing here parses it, so any duration or time string
            /// passes through unchanged.
            /// </summary>
            [DataMemberAttribute(Order = 1)]
            public string Expires
            {
                get { return this._expires; }
                set { this._expires = value; }
            }

            [DataMemberAttribute(Order = 2)]
            public string Filter
            {
                get { return this._filter; }
                set { this._filter = value; }
            }

            [DataMemberAttribute(Order = 2)]
            public string Dialect
            {
                get { return this._dialect; }
                set { this._dialect = value; }
            }

            public Enumerate() { }
            /// <summary>
            /// Copies another instance field by field, and null strings stay null. e must not be
            /// null, since it is dereferenced at once.
            /// </summary>
            public Enumerate(Enumerate e)
            {
                if (e.EndTo != null)
                    this._endTo = e._endTo;

                if (e.Filter != null)
                    this._filter = String.Copy(e.Filter);

                if (e.Dialect != null)
                    this._dialect = String.Copy(e.Dialect);

                this._expires = e.Expires;
            }
        }

        [XmlRootAttribute(ElementName = "EnumerateResponse", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [DataContractAttribute(Name = "EnumerateResponse", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [Serializable()]
        public class EnumerateResponse
        {
            public const string DataContractName = "EnumerateResponse";
            public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";

            public static System.Xml.XmlQualifiedName XmlQualifiedName
            {
                get { return new System.Xml.XmlQualifiedName(EnumerateResponse.DataContractName, EnumerateResponse.DataContractNamespace); }
            }

            /// <summary>
            /// _expires is a value type, so a response built with the parameterless constructor
            /// carries DateTime.MinValue.
            /// </summary>
            DateTime _expires;
            string _ctx = null;

            [DataMemberAttribute(Order = 0)]
            public DateTime Expires { get { return this._expires; } set { this._expires = value; } }

            [DataMemberAttribute(Order = 1)]
            public string EnumerationContext { get { return this._ctx; } set { this._ctx = value; } }

            public EnumerateResponse() { }
            /// <summary>
            /// Copies the context and expiry of e, which must not be null.
            /// </summary>
            public EnumerateResponse(EnumerateResponse e)
            {
                if (e.EnumerationContext != null)
                    this._ctx = String.Copy(e.EnumerationContext);

                this._expires = e.Expires;
            }
        }
    }
}

namespace WSEnumeration
{
    /// <summary>
    /// Request message for Enumerate. The target resource URI travels as a SOAP header and the
    /// Enumerate data as the unwrapped body.
    /// </summary>
    [MessageContractAttribute(IsWrapped = false)]
    public class EnumerateRequest
    {
        [MessageHeaderAttribute]
        public string ResourceUri { get { return _resourceUri; } set { _resourceUri = value; } }
        string _resourceUri;

        [MessageBodyMember()]
        public DataContract.Enumerate Enumerate { get { return _enumerate; } set { _enumerate = value; } }
        DataContract.Enumerate _enumerate;

        /// <summary>
        /// Chains to the other constructor with null, so the body stays empty until Enumerate is
        /// set.
        /// </summary>
        public EnumerateRequest() : this(null) { }
        public EnumerateRequest(DataContract.Enumerate enumerate)
        {
            this.Enumerate = enumerate;
        }
    }

    /// <summary>
    /// Reply to Enumerate, carrying either a context response or an end-of-enumeration marker.
    /// </summary>
    [MessageContractAttribute(IsWrapped = false)]
    public class EnumerateResponse
    {
        [MessageBodyMemberAttribute(Name = "EnumerateResponse", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order = 0)]
        public DataContract.EnumerateResponse Response { get { return _response; } set { _response = value; } }
        DataContract.EnumerateResponse _response = null;

        /// <summary>
        /// The getter returns _end only while _response is null, so at most one of the two is
        /// written. For example, new EnumerateResponse(end) writes only EnumerationEnd, and setting
        /// Response afterwards hides it.
        /// </summary>
        [MessageBodyMemberAttribute(Name = "EnumerationEnd", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration", Order = 1)]
        public DataContract.EnumerationEnd End { get { return _response == null ? _end : null; } set { _end = value; } }
        DataContract.EnumerationEnd _end = null;

        public EnumerateResponse() { }
        public EnumerateResponse(DataContract.EnumerateResponse response) { this.Response = response; }
        public EnumerateResponse(DataContract.EnumerationEnd end) { this.End = end; }
    }

    namespace DataContract
    {
        [XmlRootAttribute(ElementName = "Pull", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [DataContractAttribute(Name = "Pull", Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
        [Serializable()]
        public class Pull
        {
            public const string DataContractName = "Pull";
            public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";

            public static System.Xml.XmlQualifiedName XmlQualifiedName
            {
                get { return new System.Xml.XmlQualifiedName(Pull.DataContractName, Pull.DataContractNamespace); }
            }

            string _ctx = null;
            /// <summary>
            /// The limits are plain ints defaulting to 0, unlike the nullable limits of
            /// IWSEnumerationAdapter.Pull.
            /// </summary>
            int _maxTime = 0;
            int _maxElements = 0;
            int _maxCharacters = 0;

            [DataMemberAttribute(Order = 0)]
            public string EnumerationContext
            {
                get { return this._ctx; }
                set { this._ctx = value; }
            }

            [DataMemberAttribute(Order = 1)]
            public int MaxTime
            {
                get { return this._maxTime; }
                set { this._maxTime = value; }
            }

            [DataMemberAttribute(Order = 2)]
            public int MaxElements
            {
                get { return this._maxElements; }
                set { this._maxElements = value; }
            }

            [DataMemberAttribute(Order = 3)]
            public int MaxCharacters
            {
                get { return this._maxCharacters; }
                set { this._maxCharacters = value; }
            }

            public Pull() { }
            public Pull(Pull e)
            {
                if (e.EnumerationContext != null)
                    this._ctx = String.Copy(e.EnumerationContext);

                this._maxTime = e.MaxTime;
                this._maxElements = e.MaxElements;
                this._maxCharacters = e.MaxCharacters;
            }
        }

        /// <summary>
        /// IsAny true declares the content as arbitrary XML, so the serializer goes through ReadXml
        /// and WriteXml, and GetSchema returning null is acceptable.
        /// </summary>
        [XmlSchemaProvider(null, IsAny = true)]
        [Serializable()]
        public class PullResponse : System.Xml.Serialization.IXmlSerializable
        {
            string _ctx = null;
            /// <summary>
            /// Typed as IXmlSerializable so the items collection reads and writes its own markup.
            /// </summary>
            System.Xml.Serialization.IXmlSerializable _items = null;

            public string EnumerationContext { get { return this._ctx; } set { this._ctx = value; } }
            public System.Xml.Serialization.IXmlSerializable Items { get { return this._items; } set { this._items = value; } }

            public PullResponse() { }
            public PullResponse(string ctx, System.Xml.Serialization.IXmlSerializable items)
            {
                this._ctx = ctx;
                this._items = items;
            }

            public System.Xml.Schema.XmlSchema GetSchema() { return null; }

            /// <summary>
            /// Reads child elements until the enclosing end tag. EnumerationContext sets the
            /// context, Items builds the typed collection, and any other element is skipped.
            /// </summary>
            public void ReadXml(System.Xml.XmlReader reader)
            {
                string itemsType = null;
                while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    if (reader.IsStartElement("EnumerationContext")) { EnumerationContext = reader.ReadElementString("EnumerationContext"); }
                    if (reader.IsStartElement("Items"))
                    {
                        // Scans every attribute and keeps the last one named Type. MoveToElement
                        // then puts the reader back on the Items element so the checks below test
                        // it.
                        if (reader.HasAttributes) while (reader.MoveToNextAttribute()) if (reader.LocalName == "Type") itemsType = reader.Value;
                        reader.MoveToElement();

                        // An empty Items element with no Type means no items: the element is
                        // skipped and reading stops, leaving Items null.
                        if (reader.IsEmptyElement && String.IsNullOrEmpty(itemsType)) { reader.Skip(); return; }
                        // A non-empty Items element needs Type, because nothing else names the
                        // item type to build.
                        if (String.IsNullOrEmpty(itemsType)) throw new ArgumentNullException("Element Items, attribute Type is empty.");

                        // Type must be a full type name found in the assembly that defines
                        // ItemDescriptorCollection. For example, Type "N.T" resolves to N.T, and
                        // the next step builds ItemDescriptorCollection<N.T>.
                        Type t = typeof(ItemDescriptorCollection<>).Assembly.GetType(itemsType);
                        if (t == null) throw new ArgumentException("Attempt to create type from value of //Items/@Type failure.");

                        // Closes the open generic over the resolved type and creates it through
                        // its parameterless constructor. The collection then reads the Items
                        // element from the current position.
                        Items = Activator.CreateInstance(typeof(ItemDescriptorCollection<>).MakeGenericType(t)) as System.Xml.Serialization.IXmlSerializable;
                        Items.ReadXml(reader);
                    }
                    else if (reader.NodeType != System.Xml.XmlNodeType.EndElement) reader.Skip();
                    // MoveToContent skips whitespace and comments, so the loop test sees the next
                    // element or the closing tag.
                    reader.MoveToContent();
                }
            }

            public void WriteXml(System.Xml.XmlWriter writer)
            {
                // The context is written only when non-empty. ReadXml can read the items back only
                // if the collection writes an Items element with a Type attribute.
                if (!String.IsNullOrEmpty(EnumerationContext)) writer.WriteElementString("EnumerationContext", EnumerationContext);
                if (Items != null) Items.WriteXml(writer);
            }
        }
    }
}

namespace WSEnumeration.Faults
{
    public class TimedOutException : FaultException
    {
        /// <summary>
        /// The receiver fault code marks the service side as the cause, unlike the sender-coded
        /// UnsupportedExpirationType fault.
        /// </summary>
        public TimedOutException() : base("timed out", FaultCode.CreateReceiverFaultCode("TimedOut", "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault"), "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Fault") { }
    }
}
