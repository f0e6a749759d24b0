using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;

namespace WelvaLix.WSTransfer
{
	
	/// <summary>
	/// Get <em>Request</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class GetRequest
	{
		/// <summary>
		/// The header is stored as an XmlElement, so any object assigned is converted right away
		/// and the getter always returns an XmlElement or null.
		/// </summary>
		private XmlElement _identifier = null;
		[MessageHeader]
		[XmlAnyElement]
		public object Identifier
		{
			get { return _identifier; }
			// Converting in the setter means a value that cannot be turned into an XmlElement
			// fails at assignment, not at serialization.
			set { _identifier = Convert.ObjectToXmlAnyElement(value); }
		}
		public GetRequest() { }
		public GetRequest(object identifier) { this.Identifier = identifier; }
	}

	/// <summary>
	/// Delete <em>Request</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class DeleteRequest
	{
		private XmlElement _identifier = null;
		[MessageHeader]
		[XmlAnyElement]
		public object Identifier 
		{
			get { return _identifier; }
			set { _identifier = Convert.ObjectToXmlAnyElement(value); }
		}
		public DeleteRequest() { } 
		public DeleteRequest(object identifier) { this.Identifier = identifier; }
	}

	/// <summary>
	/// Get <em>Response</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class GetResponse
	{
		private XmlElement _resource;
		[MessageBodyMember]
		[XmlAnyElement]
		public object Resource 
		{ 
			get { return _resource; }
			// The body uses ObjectToXml, while the identifier headers use ObjectToXmlAnyElement,
			// because a body member and a header need different XML shapes.
			set { _resource = Convert.ObjectToXml(value); }
		}
		public GetResponse() 
		{
			// Setting through the property runs the conversion even for null, so the field is
			// always set by Convert.
			this.Resource = null;
		}
		public GetResponse(object resource) 
		{
			this.Resource = resource;
		}
	}

	/// <summary>
	/// Delete <em>Response</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class DeleteResponse
	{
		/// <summary>
		/// The response has no members, so the reply message body is empty.
		/// </summary>
		public DeleteResponse() { }
	}

	/// <summary>
	/// Interface WSTransfer REST adapter.
	/// </summary>
	public interface IWSTransferAdapter
	{
		/// <summary>
		/// Create new resource
		/// </summary>
		/// <param name="resource">Resource object</param>
		/// <returns>Service endpoint address for new resource</returns>
		System.ServiceModel.EndpointAddress Create(object resource);

		/// <summary>
		/// Get resource representation addressed by resourceDescriptor. Implementation should update resourceDescriptor with resource meta-data which is not available from WS+A headers.
		/// </summary>
		/// <param name="resourceIdentifier">WS+A headers for resource</param>
		/// <returns>Resource object for serialization</returns>
		object Get(MessageHeaders resourceIdentifier);

		/// <summary>
		/// Update resource representation. Implementation should update resourceDescriptor with resource updated meta-data, like update timestamp.
		/// </summary>
		/// <param name="resourceIdentifier">WS+A headers for resource</param>
		/// <param name="resource">Resource data</param>
		object Put(MessageHeaders resourceIdentifier, object resource);

		/// <summary>
		/// Delete resource represented by contract: address/key
		/// </summary>
		/// <param name="resourceIdentifier">WS+A headers for resource</param>
		void Delete(MessageHeaders resourceIdentifier);
	}

	/// <summary>
	/// Create <em>Request</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class CreateRequest
	{
		/// <summary>
		/// The initial value of the new resource, converted to an XmlElement as GetResponse does.
		/// </summary>
		private XmlElement _resource;
		[MessageBodyMember]
		[XmlAnyElement]
		public object Resource
		{
			get { return _resource; }
			set { _resource = Convert.ObjectToXml(value); }
		}
		public CreateRequest() { this.Resource = null; }
		public CreateRequest(object resource) { this.Resource = resource; }
	}

	/// <summary>
	/// Create <em>Response</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class CreateResponse
	{
		/// <summary>
		/// The new resource's endpoint reference: its Address and its ReferenceParameters, each the
		/// element of an address header. It is written out here because Mono's EndpointAddress10
		/// leaves the reference parameters out; a client hands them on as a request's Identifier.
		/// </summary>
		private XmlElement _resourceCreated;
		[MessageBodyMember]
		[XmlAnyElement]
		public object ResourceCreated
		{
			get { return _resourceCreated; }
			set { _resourceCreated = Convert.ObjectToXml(value); }
		}
		public CreateResponse() { this.ResourceCreated = null; }
		public CreateResponse(EndpointAddress resourceCreated)
		{
			XmlDocument document = new XmlDocument();
			XmlElement epr = document.CreateElement("ResourceCreated", "http://schemas.xmlsoap.org/ws/2004/09/transfer");
			epr.AppendChild(document.CreateElement("Address", "http://www.w3.org/2005/08/addressing")).InnerText = resourceCreated.Uri.AbsoluteUri;
			XmlNode parameters = epr.AppendChild(document.CreateElement("ReferenceParameters", "http://www.w3.org/2005/08/addressing"));
			foreach (AddressHeader header in resourceCreated.Headers)
				parameters.AppendChild(document.ReadNode(header.GetAddressHeaderReader()));
			this.ResourceCreated = epr;
		}
	}

	/// <summary>
	/// Put <em>Request</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class PutRequest
	{
		private XmlElement _identifier = null;
		[MessageHeader]
		[XmlAnyElement]
		public object Identifier
		{
			get { return _identifier; }
			set { _identifier = Convert.ObjectToXmlAnyElement(value); }
		}
		private XmlElement _resource;
		[MessageBodyMember]
		[XmlAnyElement]
		public object Resource
		{
			get { return _resource; }
			set { _resource = Convert.ObjectToXml(value); }
		}
		public PutRequest() { this.Resource = null; }
		public PutRequest(object identifier, object resource) { this.Identifier = identifier; this.Resource = resource; }
	}

	/// <summary>
	/// Put <em>Response</em>
	/// </summary>
	[MessageContract(IsWrapped = false)]
	public class PutResponse
	{
		/// <summary>
		/// The response has no members, so the reply message body is empty.
		/// </summary>
		public PutResponse() { }
	}

	/// <summary>
	/// WS-Transfer factory: creates resources.
	/// </summary>
	[ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/transfer")]
	public interface IWSTransferFactory
	{
		[OperationContract(
			ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/transfer/CreateResponse",
			Action = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Create"
		)]
		[XmlSerializerFormat]
		CreateResponse Create(CreateRequest request);
	}

	/// <summary>
	/// WS-Transfer operations on one resource, sent to the address that Create returned.
	/// </summary>
	[ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/transfer")]
	public interface IWSTransferOperation
	{
		[OperationContract(
			ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/transfer/GetResponse",
			Action = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Get"
		)]
		[XmlSerializerFormat]
		GetResponse Get(GetRequest request);

		[OperationContract(
			ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/transfer/PutResponse",
			Action = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Put"
		)]
		[XmlSerializerFormat]
		PutResponse Put(PutRequest request);

		[OperationContract(
			ReplyAction = "http://schemas.xmlsoap.org/ws/2004/09/transfer/DeleteResponse",
			Action = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Delete"
		)]
		[XmlSerializerFormat]
		DeleteResponse Delete(DeleteRequest request);
	}

	/// <summary>
	/// WS-Transfer at one endpoint: the factory and the operations on its resources.
	/// </summary>
	[ServiceContract(Namespace = "http://schemas.xmlsoap.org/ws/2004/09/transfer")]
	public interface IWSTransfer : IWSTransferFactory, IWSTransferOperation
	{
	}
}
