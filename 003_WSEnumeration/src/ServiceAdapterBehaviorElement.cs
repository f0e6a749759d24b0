/*
 * Lets a WCF configuration file declare the adapter behavior. The "type" attribute names the
 * adapter class. Every other attribute on the element goes into a case-insensitive dictionary that
 * becomes the behavior's Parameters.
 */
using System;
using System.Collections.Specialized;
using System.ServiceModel.Configuration;
using System.Configuration;

namespace WSEnumeration
{
	public class ServiceAdapterBehaviorElement : BehaviorExtensionElement
	{
		private HybridDictionary _unrecognizedAttributes = new HybridDictionary(true);

		public ServiceAdapterBehaviorElement()
		{
		}

		[ConfigurationPropertyAttribute("type", IsRequired=true)]
		public string AdapterTypeName
		{
			get { return (string)base["type"]; }
			set { base["type"] = value; }
		}

		protected override object CreateBehavior()
		{
			string    typeName    = (string) base["type"];
			// A missing or blank name gives a null type, and Type.GetType returns null for a name
			// it cannot resolve. In both cases the invoker never creates an adapter.
			Type      type        = ( typeName != null && typeName.Trim().Length > 0 ) ? Type.GetType( typeName ) : null;
			return new WSEnumeration.AdapterAttribute( type, _unrecognizedAttributes);
		}

		public override void CopyFrom( ServiceModelExtensionElement from )
		{
			base.CopyFrom(from);
			ServiceAdapterBehaviorElement element = (ServiceAdapterBehaviorElement) from;
			AdapterTypeName = element.AdapterTypeName;
			// Shares the source's dictionary instance rather than copying its entries.
			_unrecognizedAttributes = element._unrecognizedAttributes;
		}

		protected override ConfigurationPropertyCollection Properties
		{
			get
			{
				var result = new ConfigurationPropertyCollection();
				result.Add(new ConfigurationProperty("type", typeof(string), String.Empty));
				return result;
			}
		}

		public override Type BehaviorType
		{
			get { return typeof(WSEnumeration.AdapterAttribute); }
		}

		protected override bool OnDeserializeUnrecognizedAttribute( string name, string value )
		{
			// Returning true marks the attribute as handled, so loading the configuration does not
			// fail on it. A repeated name makes Add throw.
			this._unrecognizedAttributes.Add( name, value );
			return true;
		}
	}
}
