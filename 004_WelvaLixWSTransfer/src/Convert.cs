/*
 * Turns an object into the XmlElement that a WS-Transfer message contract member carries. An
 * XmlElement is taken as it is, any other object is written by an XmlSerializer of its own type,
 * and null stays null.
 */
using System.Xml;
using System.Xml.Serialization;

namespace WelvaLix.WSTransfer
{
	public static class Convert
	{
		/// <summary>
		/// The XmlElement for a body member.
		/// </summary>
		public static XmlElement ObjectToXml(object value)
		{
			if (value == null || value is XmlElement)
				return (XmlElement)value;
			XmlDocument document = new XmlDocument();
			using (XmlWriter writer = document.CreateNavigator().AppendChild())
				new XmlSerializer(value.GetType()).Serialize(writer, value);
			return document.DocumentElement;
		}

		/// <summary>
		/// The XmlElement for a header member.
		/// </summary>
		public static XmlElement ObjectToXmlAnyElement(object value)
		{
			return ObjectToXml(value);
		}
	}
}
