using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

// Mono's configuration system is not safe for services hosted at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	static class Loopback
	{
		/// <summary>
		/// An address on this machine at a port that nothing listens on.
		/// </summary>
		public static Uri Address(string path)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return new Uri("http://localhost:" + port + "/" + path);
		}
	}
}
