/*
 * Holds one file entry and converts it to and from a FileInfo XML element in the service-bus
 * namespace. ReadXml takes values from attributes first and then from child elements, so a child
 * element overrides an attribute of the same name. WriteXml writes attributes only. The XmlReader
 * constructor lets ItemDescriptorCollection build an entry straight from a positioned reader.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace WSEnumeration.Descriptors.FileSystem
{
	[XmlSchemaProvider(null, IsAny=true)]
	[XmlRootAttribute(ElementName = "FileInfo",
					  Namespace   = "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus",
					  IsNullable  = true)]
	[Serializable]
	public class FileInfoDescriptor : IXmlSerializable
	{
		public string Name
		{
			get;
			set;
		}
		public int Size
		{
			get;
			set;
		}
		public string Extension
		{
			get;
			set;
		}
		public string Root
		{
			get;
			set;
		}
		public DateTime LastWriteTime
		{
			get;
			set;
		}
		public ItemType Type
		{
			get;
			set;
		}


        public FileInfoDescriptor()
        {
            Name = null;
        }

		/// <summary>
		/// Expects the reader on a FileInfo start element and leaves it past that element's end.
		/// </summary>
		public FileInfoDescriptor( XmlReader reader )
		{
			ReadXml(reader);
		}

		#region IXmlSerializable Members
		
		public global::System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			int tmp = 0;

			if(reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute()) // Read the attributes.
				{
					if(reader.LocalName == "Name")
						Name = reader.Value;
					// A Size attribute that does not parse is ignored and the previous value
					// stays; for example, "12kb" leaves Size at 0.
					if(reader.LocalName == "Size")
						if(Int32.TryParse(reader.Value, out tmp))
							Size = tmp;
					if(reader.LocalName == "Extension")
						Extension = reader.Value;
					if(reader.LocalName == "Root")
						Root = reader.Value;
					// DateTime.Parse reads the invariant round-trip text that WriteXml writes and
					// keeps its kind; it throws on text it cannot parse.
					if(reader.LocalName == "LastWriteTime")
						LastWriteTime = DateTime.Parse(reader.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
					if(reader.LocalName == "Type")
					{
						try
						{
							// Enum.Parse is case-sensitive here and throws ArgumentException for a
							// name that ItemType does not have; the catch rethrows it.
							Type = (ItemType)Enum.Parse(typeof(ItemType), reader.Value);
						}
						catch(Exception ex)
						{
							throw ex;
						}
					}
				}
			}
			// Moves back from the last attribute to the element, so that IsEmptyElement and
			// ReadStartElement see the element itself.
			reader.MoveToElement();

			if(reader.IsEmptyElement)
			{
				reader.Skip();
			}
			else
			{
				reader.ReadStartElement("FileInfo",  "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus");
				while(reader.NodeType != XmlNodeType.EndElement)
				{
					// Each branch consumes one whole child element, and the MoveToContent that
					// follows skips whitespace, so the loop test sees the next element or the
					// closing tag. The LastWriteTime child is read as xsd:dateTime, not with
					// DateTime.Parse.
					if(reader.IsStartElement("Name", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
						Name = reader.ReadElementContentAsString();
					else
					if(reader.IsStartElement("Size", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
					{
						if(Int32.TryParse(reader.ReadElementContentAsString(), out tmp))
							Size = tmp;
					}
					else
					if(reader.IsStartElement("Extension", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
						Extension = reader.ReadElementContentAsString();
					else
					if(reader.IsStartElement("Root", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
						Root = reader.ReadElementContentAsString();
					else
					if(reader.IsStartElement("LastWriteTime", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
						LastWriteTime = reader.ReadElementContentAsDateTime();
					else
					if(reader.IsStartElement("Type", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus"))
					{
						try
						{
							Type = (ItemType)Enum.Parse(typeof(ItemType), reader.ReadElementContentAsString());
						}
						catch(Exception ex)
						{
							throw ex;
						}
					}
					else
					{
						reader.MoveToContent();
						break;
					}
					reader.MoveToContent();
				}
				reader.ReadEndElement();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			// Start the element.
			writer.WriteStartElement("FileInfo", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus");

			// Write the attributes.
			if(!String.IsNullOrEmpty(Name))
				writer.WriteAttributeString("Name", Name);
			// Size, LastWriteTime and Type are always written. Name, Extension and Root are left
			// out when null or empty, so a reader gets them back as null.
			writer.WriteAttributeString("Size", Size.ToString());
			if(!String.IsNullOrEmpty(Extension))
				writer.WriteAttributeString("Extension", Extension);
			if(!String.IsNullOrEmpty(Root))
				writer.WriteAttributeString("Root", Root);
			writer.WriteAttributeString("LastWriteTime", LastWriteTime.ToString("o", CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Type", Enum.GetName(typeof(ItemType), Type));

			// End the element.
			writer.WriteEndElement();
		}
		#endregion
	}
}
