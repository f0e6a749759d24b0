/*
 * The enumeration service. Each operation hands its request to the adapter and builds the response
 * from what the adapter gives back; AdapterInvoker sets the adapter, as the host's configuration
 * names it, before the first call. One instance serves every call, so one adapter keeps every
 * enumeration, whichever channel a later call comes on. An expiry that the adapter gives as null
 * goes out as DateTime.MinValue, as the data contracts leave an expiry that is not set.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;

namespace WSEnumeration
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class WSEnumerationService : IWSEnumeration
	{
		public IWSEnumerationAdapter Adapter { get; set; }

		public EnumerateResponse Enumerate( EnumerateRequest request )
		{
			// Mono's XmlSerializer leaves message headers unbound, so ResourceUri is read from the
			// incoming headers when it arrives null.
			string uri = request.ResourceUri;
			if ( uri == null )
			{
				MessageHeaders headers = OperationContext.Current.IncomingMessageHeaders;
				int            index   = headers.FindHeader( "ResourceUri", "http://schemas.xmlsoap.org/ws/2004/09/enumeration" );
				if ( index >= 0 )
					uri = headers.GetHeader<string>( index );
			}
			DataContract.Enumerate e = request.Enumerate;
			string                 context;
			DateTime?              expires;
			Adapter.Enumerate( uri, e.Expires, e.Filter, e.Dialect, out context );
			Adapter.GetStatus( context, out expires );
			return new EnumerateResponse( new DataContract.EnumerateResponse { EnumerationContext = context, Expires = expires.GetValueOrDefault() } );
		}

		public PullResponse Pull( PullRequest request )
		{
			DataContract.Pull p = request.Pull;
			object            items;
			Adapter.Pull( p.EnumerationContext, p.MaxTime, p.MaxElements, p.MaxCharacters, out items );
			return new PullResponse( new DataContract.PullResponse( p.EnumerationContext, items as IXmlSerializable ) );
		}

		public RenewResponse Renew( RenewRequest request )
		{
			DataContract.Renew r = request.Renew;
			DateTime?          expires;
			Adapter.Renew( r.EnumerationContext, r.Expires == DateTime.MinValue ? null : XmlConvert.ToString( r.Expires, XmlDateTimeSerializationMode.Utc ), out expires );
			return new RenewResponse( new DataContract.RenewResponse { EnumerationContext = r.EnumerationContext, Expires = expires.GetValueOrDefault() } );
		}

		public GetStatusResponse GetStatus( GetStatusRequest request )
		{
			DateTime? expires;
			Adapter.GetStatus( request.GetStatus.EnumerationContext, out expires );
			return new GetStatusResponse( new DataContract.GetStatusResponse { Expires = expires.GetValueOrDefault() } );
		}

		public ReleaseResponse Release( ReleaseRequest request )
		{
			Adapter.Release( request.Release.EnumerationContext );
			return new ReleaseResponse();
		}
	}
}
