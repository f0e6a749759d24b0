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
}
