/*
 * Data contracts for the Renew and GetStatus requests and responses of the enumeration protocol,
 * each carrying an expiry time, an enumeration context string, or both. Each class keeps its
 * contract name and namespace as constants, uses them in its DataContract attribute and builds an
 * XmlQualifiedName from them. Copy constructors produce a second instance with equal values that
 * shares no context string with the first.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace WSEnumeration.DataContract
{
	/*
	<xs:element name="Renew" type="wsen:RenewRequestType" nillable="true"/>
	<xs:complexType name="RenewRequestType">
	 <xs:sequence>
	  <xs:element name="EnumerationContext" type="wsen:EnumerationContextType"
		minOccurs="0" maxOccurs="unbounded" nillable="false"/>
	  <xs:element name="Expires" type="wsen:ExpirationType" minOccurs="0"
		maxOccurs="1" nillable="false"/>
	  <xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded"
		processContents="lax"/>
	 </xs:sequence>
	 <xs:anyAttribute namespace="##other" processContents="lax"/>
	</xs:complexType>
	 * */

	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "Renew",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = Renew.DataContractName,
				  Namespace = Renew.DataContractNamespace)]
	public class Renew
	{
		/// <summary>
		/// Used by both the DataContract attribute and XmlQualifiedName. The XmlRoot attribute
		/// repeats the same text as a literal, so the two must change together.
		/// </summary>
		public const string DataContractName      = "Renew";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
		/// <summary>
		/// Stays DateTime.MinValue when no expiry is set, because DateTime is a value type.
		/// </summary>
		private DateTime    _expires;
		private string      _ctx;
		
		// information reference
		public static XmlQualifiedName XmlQualifiedName
		{
			// Returns a new XmlQualifiedName on each call, built from the two constants.
			get { return new XmlQualifiedName(DataContractName, DataContractNamespace); }
		}

		/// <summary>
		/// The Order values make DataContractSerializer emit Expires first and EnumerationContext
		/// second.
		/// </summary>
		[DataMember(Order = 0)]
		public DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}

		[DataMember(Order = 1)]
		public string EnumerationContext
		{
			get { return _ctx; }
			set { _ctx = value; }
		}

        public Renew()
		{
		}

		/// <summary>
		/// The context is copied with String.Copy only when it is non-null and otherwise stays
		/// null. The expiry is copied by value. A null e throws NullReferenceException.
		/// </summary>
		public Renew(Renew e)
		{
			if (e.EnumerationContext != null) _ctx = String.Copy(e.EnumerationContext);
			_expires = e.Expires;
		}
	}

	/*
	<xs:element name="RenewResponse" type="wsen:RenewResponseType" nillable="true"/>
	<xs:complexType name="RenewResponseType">
	 <xs:sequence>
	  <xs:element name="EnumerationContext" type="wsen:EnumerationContextType"
		minOccurs="0" maxOccurs="unbounded" nillable="false"/>
	  <xs:element name="Expires" type="wsen:ExpirationType" minOccurs="0"
		maxOccurs="1" nillable="false"/>
	  <xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded"
		processContents="lax"/>
	 </xs:sequence>
	 <xs:anyAttribute namespace="##other" processContents="lax"/>
	</xs:complexType>
	 * */

	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "RenewResponse",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = RenewResponse.DataContractName,
				  Namespace = RenewResponse.DataContractNamespace)]
	public class RenewResponse
	{
		/// <summary>
		/// Follows the same name-and-namespace pattern as Renew, for the reply element.
		/// </summary>
		public const string DataContractName      = "RenewResponse";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
		/// <summary>
		/// Defaults to DateTime.MinValue until a value is set or copied in.
		/// </summary>
		private DateTime    _expires;
		private string      _ctx;
		
		// information reference
		public static XmlQualifiedName XmlQualifiedName
		{
			get { return new XmlQualifiedName(DataContractName, DataContractNamespace); }
		}
		
		[DataMember(Order = 0)]
		public DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}

		[DataMember(Order = 1)]
		public string EnumerationContext
		{
			get { return _ctx; }
			set { _ctx = value; }
		}

        public RenewResponse()
		{
		}

		/// <summary>
		/// Copies the same way as Renew's copy constructor: the context is duplicated when present
		/// and the expiry is copied by value.
		/// </summary>
		public RenewResponse(RenewResponse e)
		{
			if (e.EnumerationContext != null) _ctx = String.Copy(e.EnumerationContext);
			
			_expires = e.Expires;
		}
	}

	/*
	<xs:element name="GetStatus" type="wsen:GetStatusRequestType" nillable="fale"/>
	<xs:complexType name="GetStatusRequestType">
	 <xs:sequence>
	  <xs:element name="EnumerationContext" type="wsen:EnumerationContextType"
		minOccurs="0" maxOccurs="unbounded" nillable="false"/>
	  <xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded"
		processContents="lax"/>
	 </xs:sequence>
	 <xs:anyAttribute namespace="##other" processContents="lax"/>
	</xs:complexType>
	 * */

	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "GetStatus",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = GetStatus.DataContractName,
				  Namespace = GetStatus.DataContractNamespace)]
	public class GetStatus
	{
		public const string DataContractName      = "GetStatus";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
		/// <summary>
		/// GetStatus carries only the context, which becomes its single data member at Order 0.
		/// </summary>
		private string      _ctx;
		
		// information reference
		public static XmlQualifiedName XmlQualifiedName
		{
			get { return new XmlQualifiedName(DataContractName, DataContractNamespace); }
		}
		
		[DataMember(Order = 0)]
		public string EnumerationContext
		{
			get { return _ctx; }
			set { _ctx = value; }
		}

        public GetStatus()
		{
		}

		/// <summary>
		/// Duplicates the context when present and leaves it null otherwise.
		/// </summary>
		public GetStatus(GetStatus e)
		{
			if (e.EnumerationContext != null) _ctx = String.Copy(e.EnumerationContext);
		}
	}

	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "GetStatusResponse",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = GetStatusResponse.DataContractName,
				  Namespace = GetStatusResponse.DataContractNamespace)]
	public class GetStatusResponse
	{
		public const string DataContractName      = "GetStatusResponse";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
		/// <summary>
		/// GetStatusResponse carries only the expiry, which is DateTime.MinValue when unset.
		/// </summary>
		private DateTime    _expires;

		// information reference
		public static XmlQualifiedName XmlQualifiedName
		{
			get { return new XmlQualifiedName(DataContractName, DataContractNamespace); }
		}
		
		[DataMember(Order = 0)]
		public DateTime Expires
		{
			get { return _expires; }
			set { _expires = value; }
		}

        public GetStatusResponse()
		{
		}

		/// <summary>
		/// The expiry is a value type, so plain assignment gives an independent copy.
		/// </summary>
		public GetStatusResponse(GetStatusResponse e)
		{
			_expires = e.Expires;
		}
	}

	/*
	<xs:element name="Release" type="wsen:ReleaseRequestType" nillable="false"/>
	<xs:complexType name="ReleaseRequestType">
	 <xs:sequence>
	  <xs:element name="EnumerationContext" type="wsen:EnumerationContextType"
		minOccurs="0" maxOccurs="unbounded" nillable="false"/>
	 </xs:sequence>
	</xs:complexType>
	 * */

	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "Release",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = Release.DataContractName,
				  Namespace = Release.DataContractNamespace)]
	public class Release
	{
		public const string DataContractName      = "Release";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
		/// <summary>
		/// Release carries only the context that the source is to forget.
		/// </summary>
		private string      _ctx;

		[DataMember(Order = 0)]
		public string EnumerationContext
		{
			get { return _ctx; }
			set { _ctx = value; }
		}

        public Release()
		{
		}
	}

	/// <summary>
	/// The body that an EnumerateResponse carries in place of a response when the enumeration ended
	/// at once. It has no members that a caller reads.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlRoot(ElementName = "EnumerationEnd",
									  Namespace   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration")]
	[DataContract(Name      = EnumerationEnd.DataContractName,
				  Namespace = EnumerationEnd.DataContractNamespace)]
	public class EnumerationEnd
	{
		public const string DataContractName      = "EnumerationEnd";
		public const string DataContractNamespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";

        public EnumerationEnd()
		{
		}
	}
}
