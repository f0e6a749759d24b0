/*
 * Replaces each WCF dispatch operation's invoker with an AdapterInvoker that carries the adapter
 * type and the parameter dictionary, and can set the operation's transaction flags from that
 * dictionary. The class works as a service, endpoint or operation behavior. The service pass walks
 * every channel dispatcher's endpoints, the endpoint pass walks every dispatch operation, and both
 * end in the operation-level ApplyDispatchBehavior. Every invoker created holds the same
 * Parameters dictionary by reference.
 */
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace WSEnumeration
{
	public class AdapterAttribute : Attribute, IOperationBehavior, IEndpointBehavior, IServiceBehavior
	{
		/// <summary>
		/// The keys read here are "name", "TransactionScopeRequired" and "TransactionAutoComplete".
		/// The parameterless constructor makes a case-sensitive dictionary.
		/// </summary>
		private HybridDictionary _parameters = null;
		private Type             _adapterType = null;

		public String       Name
		{
			get { return ( Parameters["name"] as String ); }
			// Uses Add, so setting Name when a "name" entry already exists throws
			// ArgumentException.
			set { Parameters.Add( "name", value );         }
		}

		public Type         AdapterType
		{
			get { return ( _adapterType ); }
			set { _adapterType = value;    }
		}

		public HybridDictionary Parameters
		{
			get { return ( _parameters ); }
			set { _parameters = value;    }
		}

		public AdapterAttribute()
		{
			_parameters = new HybridDictionary();
		}

		public AdapterAttribute( Type adapterType, HybridDictionary parameters )
		{
			_adapterType = adapterType;
			_parameters  = parameters;
		}

		#region IOperationBehavior
		public void ApplyDispatchBehavior( OperationDescription description, DispatchOperation dispatch )
		{
			// Because of this type check, an operation is wrapped only once. Applying the behavior
			// at service, endpoint and operation level together neither nests invokers nor applies
			// the transaction settings twice.
			if ( !(dispatch.Invoker is AdapterInvoker) )
			{
				dispatch.Invoker = new AdapterInvoker
					( Name
					, AdapterType
					, Parameters
					, dispatch.Invoker
					);

				// Transaction flags change only when TransactionScopeRequired is present.
				// Convert.ToBoolean accepts "true" or "false" in any case and throws
				// FormatException on other text such as "yes".
				String txRequired      = Parameters["TransactionScopeRequired"] as String;
				
				if ( txRequired != null )
				{
					String    autoComplete = Parameters["TransactionAutoComplete"] as String;

					dispatch.TransactionRequired = Convert.ToBoolean( txRequired );
					
					if ( autoComplete != null )
						dispatch.TransactionAutoComplete = Convert.ToBoolean( autoComplete );
				}
			}
		}

		public void AddBindingParameters( OperationDescription description, BindingParameterCollection parameters )
		{
		}

		public void ApplyClientBehavior( OperationDescription description, ClientOperation proxy )
		{
		}

		public void Validate( OperationDescription description )
		{
		}
		#endregion
		#region IServiceBehavior
		public void ApplyDispatchBehavior( ServiceDescription description, ServiceHostBase serviceHostBase )
		{
			foreach( ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers )
			{
				foreach( EndpointDispatcher endpointDispatcher in channelDispatcher.Endpoints )
				{
					// The description is passed as null because the endpoint overload reads only
					// the dispatcher.
					ApplyDispatchBehavior( null, endpointDispatcher );
				} // end foreach EndpointDispatcher
			} // end foreach ChannelDispatcher
		}

		public void AddBindingParameters( ServiceDescription description, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters )
		{
		}

		public void Validate( ServiceDescription description, ServiceHostBase serviceHostBase )
		{
		}
		#endregion
		#region IEndpointBehavior
		public void ApplyDispatchBehavior( ServiceEndpoint serviceEndpoint, EndpointDispatcher endpointDispatcher )
		{
			foreach( DispatchOperation dispatchOperation in endpointDispatcher.DispatchRuntime.Operations )
			{
				ApplyDispatchBehavior( null, dispatchOperation );
			}
		}
			
		public void ApplyClientBehavior( ServiceEndpoint serviceEndpoint, ClientRuntime behavior ) 
		{}
			
		public void Validate( ServiceEndpoint serviceEndpoint ) 
		{}
			
		public void AddBindingParameters( ServiceEndpoint serviceEndpoint, BindingParameterCollection bindingParameters ) 
		{}
		#endregion
	}
}
