/*
 * Carries a batch of descriptors as an Items element, followed by an optional empty EndOfSequence
 * marker. Reading builds each entry through T's constructor that takes an XmlReader, so every T
 * needs one that consumes exactly one element. Writing calls each entry's WriteXml, which must
 * emit its own element.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml;
using System.Xml.Serialization;

namespace WSEnumeration
{
	[System.Xml.Serialization.XmlSchemaProvider(null, IsAny=true)]
	[System.Xml.Serialization.XmlRootAttribute(ElementName = "Items",
											   Namespace   = "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus",
											   IsNullable  = true)]
	[Serializable]
	public class ItemDescriptorCollection<T> : IXmlSerializable, IEnumerable<T> where T : IXmlSerializable
	{
		private IList<T>			  _descriptorList;
		private bool                  _endOfSequence;
			
		private IList<T>              _descriptors
		{
			get { return _descriptorList; }
			set { _descriptorList = value; }
		}

		public bool                   EndOfSequence
		{
			get { return _endOfSequence; }
			set { _endOfSequence = value; }
		}

		public ItemDescriptorCollection()
		{
			_descriptors = new List<T>();
		}

		public void Add( T descriptor )
		{
			_descriptors.Add( descriptor );
		}

		#region IXmlSerializable Members
		public global::System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml( XmlReader reader )
		{
			if ( reader.IsEmptyElement )
			{
				reader.Skip();
			}
			else
			{
				reader.ReadStartElement( "Items", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus" );
				while( reader.NodeType != XmlNodeType.EndElement )
				{
					// The reader sits on the child's start tag. After the constructor consumes
					// that element, MoveToContent skips whitespace so the loop stops at the
					// closing Items tag.
					var    element    = (T) Activator.CreateInstance( typeof(T), reader );
					_descriptors.Add( element );
					reader.MoveToContent();
				}
				reader.ReadEndElement();
			}

			// EndOfSequence is a sibling after Items, and this code only ever sets it to true.
			// Reading into an instance that already has entries or the flag keeps both and adds to
			// them.
			if ( reader.IsStartElement( "EndOfSequence", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus" ) )
			{
				EndOfSequence = true;
				reader.Skip();
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("Items", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus");
			// The Type attribute records T's full name for readers of the XML; ReadXml ignores it.
			writer.WriteAttributeString("Type", typeof(T).FullName);
			foreach (T item in _descriptors)
			{
				item.WriteXml(writer);
			}
			writer.WriteEndElement();

			if ( EndOfSequence )
			{
				writer.WriteStartElement( "EndOfSequence", "http://schemas.servicebus.example/schemas/sb/2010/12/servicebus" );
				writer.WriteEndElement();
			}
		}
		#endregion

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{                        
			return _descriptors.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _descriptors.GetEnumerator();
		}

		public T this[int Index]
		{
			get
			{
				// Rejects negative and too-large indices; for example, Index 3 on three entries
				// throws.
				if (Index >= 0 && Index < _descriptors.Count)
					return _descriptors[Index];
				throw new ArgumentOutOfRangeException("Descriptor index out of range");
			}
		}
	}
}
