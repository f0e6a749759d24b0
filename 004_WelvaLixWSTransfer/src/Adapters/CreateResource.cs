using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace WelvaLix.WSTransfer.Adapters
{
	/// <summary>
	/// Create metadata for newly-created resource.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName="ResourceDescriptor", Namespace="http://www.welvalix.example/schemas/sb/2005/06/servicebus")]
	[System.Runtime.Serialization.DataContract(Name="ResourceDescriptor", Namespace="http://www.welvalix.example/schemas/sb/2005/06/servicebus")]
	public class ResourceDescriptor 
	{
		/// <summary>
		/// These constants must match the XmlRoot and DataContract attributes above, so that
		/// XmlSerializer and the data contract serializer produce the same element name and
		/// namespace.
		/// </summary>
		public const string DataContractName = "ResourceDescriptor";
		public const string DataContractNamespace = "http://www.welvalix.example/schemas/sb/2005/06/servicebus";

		/// <summary>
		/// Resource id (UniqueId string) 
		/// </summary>
		private string _id;

		/// <summary>
		/// Resource name
		/// </summary>
		private string _name;
		
		/// <summary>
		/// Security key for accessing named resource.
		/// </summary>
		private string _key;
	
		/// <summary>
		/// Topic
		/// </summary>
		private string _topic;
	
		/// <summary>
		/// Resource expiry time.
		/// </summary>
		private DateTime _expires;
	
		/// <summary>
		/// When resource was created
		/// </summary>
		private DateTime _created;
	
		/// <summary>
		/// Resource last updated time
		/// </summary>
		private DateTime _updated;

		/// <summary>
		/// Xml qualified name for the ResourceDescriptor class.
		/// </summary>
		public static XmlQualifiedName XmlQualifiedName
		{
			// A new XmlQualifiedName is built on every read, so callers comparing results should
			// compare by value, not by reference.
			get { return new XmlQualifiedName(DataContractName, DataContractNamespace); }
		}
	
		/// <summary>
		/// Resource identifier (unique string)
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 0)]
		public string Id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		/// <summary>
		/// Resource name
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 1)]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	
		/// <summary>
		/// Key to access named resource
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 2)]
		public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

		/// <summary>
		/// Topic
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 3)]
		public string Topic
		{
			get { return _topic; }
			set { _topic = value; }
		}
	
		/// <summary>
		/// Resource expiry time
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 4)]
		public DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}
	
		/// <summary>
		/// When resource was created
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 5)]
		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}
	
		/// <summary>
		/// Resource last update timestamp
		/// </summary>
		[System.Runtime.Serialization.DataMember(Order = 6)]
		public DateTime Updated
		{
			get { return _updated; }
			set { _updated = value; }
		}
	
		/// <summary>
		/// ResourceDescriptor constructor.
		/// </summary>
		public ResourceDescriptor()
		{
			// Generate id when building new ResourceDescriptor
			_id = new UniqueId().ToString();
		}

		/// <summary>
		/// ResourceDescriptor constructor.
		/// </summary>
		/// <param name="id">Resource id</param>
		public ResourceDescriptor(UniqueId id)
		{ 
			// The id is stored as its string form, so a descriptor can be serialized without
			// carrying a UniqueId instance.
			_id = id.ToString();
		}

		/// <summary>
		/// ResourceDescriptor constructor.
		/// </summary>
		/// <param name="id">Resource id</param>
		/// <param name="expires">Expiry timestamp</param>
		public ResourceDescriptor(UniqueId id, DateTime expires)
		{ 
			_id = id.ToString();
			// Created and Updated keep DateTime.MinValue here until a caller sets them.
			_expires = expires;
		}

		/// <summary>
		/// ResourceDescriptor constructor. Copy constructor.
		/// </summary>
		public ResourceDescriptor(ResourceDescriptor rd)
		{
			// A null source gives a descriptor whose id is null, unlike the parameterless
			// constructor, which always generates an id.
			if (rd != null)
			{
				// Parsing the id through UniqueId means the copy throws if the source id is not a
				// valid UniqueId string.
				if (rd.Id != null) this._id = new UniqueId(rd.Id).ToString();
				// Null members stay null in the copy, so a null check on the source carries over
				// to the copy.
				if (rd.Name != null) this._name = String.Copy(rd.Name);
				if (rd.Key != null) this._key = String.Copy(rd.Key);
				if (rd.Topic != null) this._topic = String.Copy(rd.Topic);
				// DateTime is a value type, so these assignments copy the timestamps outright.
				this.Expires = rd.Expires;
				this.Created = rd.Created;
				this.Updated = rd.Updated;
			}
		}
	}

	/// <summary>
	/// Create resource wrapper for client.
	/// </summary>
	[Serializable()]
	[XmlRoot(ElementName="CreateResource", Namespace="http://www.welvalix.example/schemas/sb/2005/06/servicebus", IsNullable=true)]
	[XmlSchemaProvider(null, IsAny = true)]
	public class CreateResource : IXmlSerializable
	{
		private ResourceDescriptor _resourceDescriptor;
		private object _resourceBody;

		/// <summary>
		/// Resource descriptor property
		/// </summary>
		public ResourceDescriptor ResourceDescriptor
		{
			get { return _resourceDescriptor; }
			set { _resourceDescriptor = value; }
		}
	
		/// <summary>
		/// Resource (initial value) object property
		/// </summary>
		public object Resource
		{
			get { return _resourceBody; }
			set { _resourceBody = value; }
		}
	
		/// <summary>
		/// Constructor
		/// </summary>
		public CreateResource() : this(null, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="resourceDescriptor">Resource descriptor</param>
		public CreateResource(ResourceDescriptor resourceDescriptor) : this(resourceDescriptor, null)
		{
		}
	
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="resourceDescriptor">Resource descriptor</param>
		/// <param name="resource">Resource</param>
		public CreateResource(ResourceDescriptor resourceDescriptor, object resource)
		{
			this.ResourceDescriptor = resourceDescriptor;
			this.Resource = resource;
		}
	
		/// <summary>
		/// No schema is provided.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return null;
		}
	
		/// <summary>
		/// Read XML data to fill adapter object. Makes conversio from incoming XML text in serialiazed object.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader) 
		{
			// The element name and namespace must match the XmlRoot on this class and the strings
			// written by WriteXml, or ReadStartElement throws.
			reader.ReadStartElement("CreateResource", "http://www.welvalix.example/schemas/sb/2005/06/servicebus");
			while (reader.NodeType != XmlNodeType.EndElement) 
			{
				// Each pass reads one child, either of which WriteXml may leave out: a
				// ResourceDescriptor element is read back by the XmlSerializer that wrote it, and the
				// Resource element's content is kept as the XML it was written as.
				if (reader.IsStartElement("ResourceDescriptor", "http://www.welvalix.example/schemas/sb/2005/06/servicebus"))
					this.ResourceDescriptor = new XmlSerializer(typeof(ResourceDescriptor)).Deserialize(reader) as ResourceDescriptor;
				else
				{
					reader.ReadStartElement("Resource", "http://www.welvalix.example/schemas/sb/2005/06/servicebus");
					this.Resource = new XmlDocument().ReadNode(reader);
					reader.MoveToContent();
					reader.ReadEndElement();
				}
				// MoveToContent skips whitespace and comments, so the loop test sees the closing
				// CreateResource tag.
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}
	
		/// <summary>
		/// Write XML data. Makes conversio from serialiazed object to text in outgoing XML.
		/// </summary>
		public void WriteXml(System.Xml.XmlWriter writer) 
		{
			writer.WriteStartElement("CreateResource", "http://www.welvalix.example/schemas/sb/2005/06/servicebus");

			// A null descriptor or a null resource is left out of the output, so the reader side
			// must cope with either element being absent.
			if (this.ResourceDescriptor != null)
			{
				// The serializer is built from the runtime type, so a subclass of
				// ResourceDescriptor is written with its own members.
				XmlSerializer serializer = new XmlSerializer(this.ResourceDescriptor.GetType());
				serializer.Serialize(writer, this.ResourceDescriptor);  	
			}
			
			if (this.Resource != null)
			{
				// The resource body gets its own wrapper element so that ReadXml can find it by
				// the name Resource.
				writer.WriteStartElement("Resource", "http://www.welvalix.example/schemas/sb/2005/06/servicebus");
				XmlSerializer serializer = new XmlSerializer(this.Resource.GetType());
				serializer.Serialize(writer, this.Resource);  	
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
	
}
