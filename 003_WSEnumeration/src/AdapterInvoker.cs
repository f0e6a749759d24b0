/*
 * Wraps another operation invoker and makes sure the service instance has an adapter object before
 * each synchronous call. It reads the instance's public Adapter property. When that is null and an
 * adapter type is set, it creates an adapter with the parameter dictionary as the single
 * constructor argument. Every other member forwards to the wrapped invoker unchanged, so
 * asynchronous calls get no adapter set-up.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;

namespace WSEnumeration
{
	public class AdapterInvoker : IOperationInvoker
	{
		private String                  _name;
		private Type                    _adapterType;
		private IOperationInvoker       innerOperationInvoker;
		private HybridDictionary        _parameters;

		public String                   Name
		{
			get { return _name; }
		}

		public Type                     AdapterType
		{
			get { return _adapterType; }
		}

		public HybridDictionary         Parameters
		{
			get { return _parameters; }
		}

		public AdapterInvoker()
		{}

		public AdapterInvoker
			( String                  name
			, Type                    type
			, HybridDictionary        parameters
			, IOperationInvoker       innerOperationInvoker
			)
		{
			_name                 = name;
			_adapterType          = type;
			_parameters           = parameters;
			this.innerOperationInvoker = innerOperationInvoker;
		}

		#region IOperationInvoker
		Object[] IOperationInvoker.AllocateInputs()
		{
			return innerOperationInvoker.AllocateInputs();
		}

		Object IOperationInvoker.Invoke( object instance, object[] inputs, out object[] outputs )
		{
			// The service instance must expose a public read-write property named Adapter. Without
			// one, GetProperty returns null and the next line throws NullReferenceException.
			PropertyInfo metaPropType   = instance.GetType().GetProperty( "Adapter" );
			Object     baseAdapterInst  = metaPropType.GetValue( instance, null );

			if ( baseAdapterInst == null && AdapterType != null )
			{
				// Activator passes the dictionary as one argument, so AdapterType needs a public
				// constructor that takes a HybridDictionary. An adapter already present is kept,
				// so each instance gets one creation at most.
				metaPropType.SetValue( instance, Activator.CreateInstance( AdapterType, Parameters ), null );
			}
			return innerOperationInvoker.Invoke( instance, inputs, out outputs );
		}
		IAsyncResult IOperationInvoker.InvokeBegin( object instance, object[] inputs, AsyncCallback callback, object state )
		{
			return innerOperationInvoker.InvokeBegin( instance, inputs, callback, state );
		}
        
		object IOperationInvoker.InvokeEnd( object instance, out object[] outputs, IAsyncResult result )
		{
			return innerOperationInvoker.InvokeEnd( instance, out outputs, result );
		}

		bool IOperationInvoker.IsSynchronous
		{
			get { return innerOperationInvoker.IsSynchronous; }
		}
		#endregion
	}
}
