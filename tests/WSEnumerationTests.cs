/*
 * Tests the enumeration service over HTTP against FileSystemAdapter. xUnit makes a new instance
 * for each test, so each test gets its own temporary folder of three files and a subfolder, its
 * own host on a fresh port, and its own clients, and Dispose tears all of them down. Enumerate and
 * Pull go through the typed channel, the other operations go through the operation proxy, and
 * faults are matched by their reason text.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using System.Xml;
using WSEnumeration;
using WSEnumeration.DataContract;
using WSEnumeration.Descriptors.FileSystem;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The enumeration service hosted on a loopback port, its adapter joined as the host's App.config
	/// joins it, and called through the client's contract and WSEnumerationOperationProxy.
	/// </summary>
	public class WSEnumerationTests : IDisposable
	{
		/// <summary>
		/// A folder of its own for each instance, so no test sees another's entries.
		/// </summary>
		private readonly string                         _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		private readonly ServiceHost                    _host;
		private readonly ChannelFactory<IWSEnumeration> _factory;
		private readonly IWSEnumeration                 _proxy;
		private readonly WSEnumerationOperationProxy    _operations;

		public WSEnumerationTests()
		{
			// Creating sub also creates the folder. Each file holds its own name, so its size is
			// the name's length: bb.txt is 6 bytes.
			Directory.CreateDirectory(Path.Combine(_folder, "sub"));
			foreach (string name in new[] { "a.txt", "bb.txt", "c.log" })
				File.WriteAllText(Path.Combine(_folder, name), name);

			EndpointAddress address = new EndpointAddress(Loopback.Address("WSEnumeration"));
			_host = new ServiceHost(typeof(WSEnumerationService), address.Uri);
			_host.AddServiceEndpoint(typeof(IWSEnumeration), new BasicHttpBinding(), "");
			// As ServiceAdapterBehaviorElement makes it from <serviceAdapter type="..."/>.
			_host.Description.Behaviors.Add(new AdapterAttribute(Type.GetType("WSEnumeration.Adapters.FileSystemAdapter, WSEnumeration"), new HybridDictionary(true)));
			// Behaviors is keyed by type, so any ServiceDebugBehavior already there is removed
			// before the new one is added.
			_host.Description.Behaviors.Remove<ServiceDebugBehavior>();
			_host.Description.Behaviors.Add(new ServiceDebugBehavior { IncludeExceptionDetailInFaults = true });
			_host.Open();

			_factory    = new ChannelFactory<IWSEnumeration>(new BasicHttpBinding(), address);
			_proxy      = _factory.CreateChannel();
			_operations = new WSEnumerationOperationProxy(new BasicHttpBinding(), address);
		}

		public void Dispose()
		{
			// Abort, unlike Close, does not throw on an object that has faulted.
			_operations.Abort();
			_factory.Abort();
			_host.Abort();
			Directory.Delete(_folder, true);
		}

		private WSEnumeration.DataContract.EnumerateResponse Enumerate(string resourceUri, string expires, string filter = null)
		{
			return _proxy.Enumerate(new EnumerateRequest { ResourceUri = resourceUri, Enumerate = new Enumerate { Expires = expires, Filter = filter } }).Response;
		}

		private ItemDescriptorCollection<FileInfoDescriptor> Pull(string context, int maxElements)
		{
			return (ItemDescriptorCollection<FileInfoDescriptor>)_proxy.Pull(new PullRequest(new Pull { EnumerationContext = context, MaxElements = maxElements })).Response.Items;
		}

		private static void Faults(string reason, Action call)
		{
			// ThrowsAny also accepts a subclass of FaultException, and an empty reason matches any
			// message.
			Assert.Contains(reason, Assert.ThrowsAny<FaultException>(call).Message);
		}

		[Fact]
		public void EnumerateAndPullHandOutEveryEntryOnceThenTheContextIsDone()
		{
			// 1M becomes PT1M, which is sixty seconds from the adapter's clock. The range allows
			// for the round trip, and ToUniversalTime evens out the kind the value arrives with.
			WSEnumeration.DataContract.EnumerateResponse response = Enumerate(_folder, "1M");
			Assert.InRange(response.Expires.ToUniversalTime(), DateTime.UtcNow.AddSeconds(50), DateTime.UtcNow.AddSeconds(61));

			ItemDescriptorCollection<FileInfoDescriptor> first = Pull(response.EnumerationContext, 3);
			Assert.Equal(3, first.Count());
			Assert.False(first.EndOfSequence);
			// MaxElements 0 counts as 1, and that is the last entry.
			ItemDescriptorCollection<FileInfoDescriptor> last = Pull(response.EnumerationContext, 0);
			Assert.Single(last);
			Assert.True(last.EndOfSequence);

			// GetFileSystemInfos gives no set order, so the entries are sorted by name before
			// checking: a.txt, bb.txt, c.log, sub.
			FileInfoDescriptor[] all = first.Concat(last).OrderBy(d => d.Name).ToArray();
			Assert.Equal(new[] { "a.txt", "bb.txt", "c.log", "sub" }, all.Select(d => d.Name));
			Assert.Equal(new[] { ItemType.File, ItemType.File, ItemType.File, ItemType.Dir }, all.Select(d => d.Type).ToArray());
			Assert.Equal(6, all[1].Size);
			Assert.Equal(File.GetLastWriteTime(Path.Combine(_folder, "bb.txt")), all[1].LastWriteTime);
			Assert.Equal(".log", all[2].Extension);
			Assert.All(all, d => Assert.Equal(new DirectoryInfo(_folder).FullName, d.Root));

			// The last Pull removed the context, so one more Pull faults.
			Faults("invalid enumeration context", () => Pull(response.EnumerationContext, 1));

			// An empty folder's one Pull has no entries and is the end.
			ItemDescriptorCollection<FileInfoDescriptor> none = Pull(Enumerate(Path.Combine(_folder, "sub"), null).EnumerationContext, 1);
			Assert.Empty(none);
			Assert.True(none.EndOfSequence);
		}

		[Fact]
		public async Task APullResponseBodyIsReadToItsEndPastAnElementItDoesNotKnow()
		{
			var       read    = new WSEnumeration.DataContract.PullResponse();
			XmlReader reader  = XmlReader.Create(new StringReader("<Body><EnumerationContext>c</EnumerationContext><EndOfSequence/></Body>"));
			reader.ReadStartElement("Body");
			// ReadXml runs on its own task with ten seconds to finish, so a read that stops
			// advancing fails the test instead of hanging it.
			Task      reading = Task.Run(() => read.ReadXml(reader));
			Assert.Same(reading, await Task.WhenAny(reading, Task.Delay(10000)));
			Assert.Equal("c", read.EnumerationContext);
			// This succeeds only if ReadXml left the reader on Body's end tag, having consumed
			// both children.
			reader.ReadEndElement();
		}

		[Fact]
		public void RenewGetStatusAndReleaseAnswerThroughTheOperationProxy()
		{
			string   context = Enumerate(_folder, null).EnumerationContext;
			DateTime until   = new DateTime(2100, 1, 2, 3, 4, 5, DateTimeKind.Utc);

			// The service passes a non-minimum Expires to the adapter as a UTC xs:dateTime, which
			// the adapter parses back to the same instant.
			WSEnumeration.DataContract.RenewResponse renewed = _operations.Renew(new RenewRequest(new Renew { EnumerationContext = context, Expires = until })).Response;
			Assert.Equal(until, renewed.Expires.ToUniversalTime());
			Assert.Equal(until, _operations.GetStatus(new GetStatusRequest(new GetStatus { EnumerationContext = context })).Response.Expires.ToUniversalTime());

			_operations.Release(new ReleaseRequest(new Release { EnumerationContext = context }));
			Faults("invalid enumeration context", () => _operations.GetStatus(new GetStatusRequest(new GetStatus { EnumerationContext = context })));
		}

		[Fact]
		public void EnumerateFaultsOnABadExpiryAFilterOrAMissingFolder()
		{
			// soon is neither a duration, even with PT before it, nor a dateTime.
			Faults("invalid expiration time", () => Enumerate(_folder, "soon"));
			Faults("filtering not supported", () => Enumerate(_folder, null, "/*"));
			// The missing folder's DirectoryNotFoundException faults with a reason this check does
			// not pin down.
			Faults("", () => Enumerate(Path.Combine(_folder, "missing"), null));
		}

		[Fact]
		public void AContextRenewedIntoThePastHasExpired()
		{
			string context = Enumerate(_folder, "PT1H").EnumerationContext;
			// Renew first finds the context, which is still an hour from expiry, and then stores a
			// time a minute past, so the next Find sees Expires before now and faults.
			_operations.Renew(new RenewRequest(new Renew { EnumerationContext = context, Expires = DateTime.UtcNow.AddMinutes(-1) }));
			Faults("invalid enumeration context", () => Pull(context, 1));
		}
	}
}
