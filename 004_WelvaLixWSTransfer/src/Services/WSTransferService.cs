using System.ServiceModel;
using System.ServiceModel.Channels;

namespace WelvaLix.WSTransfer.Services
{
	/// <summary>
	/// WSTransfer "factory" service using Adapters.ResourceDescriptor adapter.
	/// </summary>
	public class WSTransferService : WSTransferAdapterBase<WelvaLix.WSTransfer.Adapters.ResourceDescriptor>, IWSTransfer, IWSTransferFactory, IWSTransferOperation
	{
		/// <summary>
		/// Create new resource
		/// </summary>
		/// <param name="request">The Create request message.</param>
		/// <returns>The Create response message.</returns>
		public CreateResponse Create(CreateRequest request)
		{
			// The parameterless constructor generates a fresh UniqueId, so every Create call
			// yields a new resource id. The request content is not read here.
			WelvaLix.WSTransfer.Adapters.ResourceDescriptor rd = new WelvaLix.WSTransfer.Adapters.ResourceDescriptor();
			// The returned endpoint address is what clients use to address this resource in later
			// Get, Put and Delete calls.
			EndpointAddress epa = base.ResourceEndpointAddress(null, rd);
			
			return new CreateResponse(epa);
		}
		
		/// <summary>
		/// Get resource.
		/// </summary>
		/// <param name="request">The Get request message.</param>
		/// <returns>The Get response message.</returns>
		public GetResponse Get(GetRequest request)
		{
			object resource = null;

			// Build resource descriptor from incoming SOAP Message
			// OperationContext.Current is only set while a WCF operation is running, so this
			// method must run inside a service call.
			MessageHeaders h = OperationContext.Current.IncomingMessageHeaders;
			// The descriptor is rebuilt from the message headers rather than taken from the
			// request body.
			WelvaLix.WSTransfer.Adapters.ResourceDescriptor rd = base.GetResourceIdentifier(h);
			
			// The resource stays null here, so the Get response body is empty.
			return new GetResponse(resource);
		}
	
		/// <summary>
		/// Update resource.
		/// </summary>
		/// <param name="request">The Put request message.</param>
		/// <returns>The Put response message.</returns>
		public PutResponse Put(PutRequest request)
		{
			object resource = request.Resource;
			
			// Build resource descriptor from incoming SOAP Message
			MessageHeaders h = OperationContext.Current.IncomingMessageHeaders;
			// The request body gives the new value and the headers name the target resource.
			WelvaLix.WSTransfer.Adapters.ResourceDescriptor rd = base.GetResourceIdentifier(h);
			
			return new PutResponse();
		}
	
		/// <summary>
		/// Delete resource
		/// </summary>
		/// <param name="request">The Delete request message.</param>
		/// <returns>The Delete response message.</returns>
		public DeleteResponse Delete(DeleteRequest request)
		{
			// Build resource descriptor from incoming SOAP Message
			MessageHeaders h = OperationContext.Current.IncomingMessageHeaders;
			WelvaLix.WSTransfer.Adapters.ResourceDescriptor rd = base.GetResourceIdentifier(h);
			return new DeleteResponse();
		}
	}
}
