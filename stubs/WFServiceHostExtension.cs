/*
 * Stand-in, not Windows Workflow Foundation: the ServiceHost extension that ServiceHost's Program.cs
 * adds before Open. It is given the names of the workflow runtime's and the local services'
 * configuration sections and starts no workflow runtime, so the host opens and serves without one.
 */
using System.ServiceModel;

namespace ServiceHostExtension
{
	public class WFServiceHostExtension : IExtension<ServiceHostBase>
	{
		public WFServiceHostExtension( string workflowRuntimeConfig, string localServicesConfig )
		{
		}

		public void Attach( ServiceHostBase owner )
		{
		}

		public void Detach( ServiceHostBase owner )
		{
		}
	}
}
