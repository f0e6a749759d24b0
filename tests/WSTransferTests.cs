/*
 * Tests WSTransferService over HTTP with a Probe on its endpoint that records the descriptor each
 * request carries in its headers. CreateResource and Convert are tested by their XML alone. The
 * service test runs Create twice, then Get, Put and two Deletes, and checks the probe's record
 * against the ids that Create handed out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using WelvaLix.WSTransfer;
using WelvaLix.WSTransfer.Adapters;
using WelvaLix.WSTransfer.Services;
using Xunit;

namespace Tests
{
	/// <summary>
	/// WSTransferService hosted on a loopback port and called as the example calls it.
	/// </summary>
	public class WSTransferTests
	{
		/// <summary>
		/// Transfer names the Get action and the Identifier header. Addressing names the Address
		/// and ReferenceParameters elements inside a created endpoint reference.
		/// </summary>
		private const string Transfer   = "http://schemas.xmlsoap.org/ws/2004/09/transfer";
		private const string Addressing = "http://www.w3.org/2005/08/addressing";

		/// <summary>
		/// Reads each request's descriptor from its headers as WSTransferService does, beside it.
		/// </summary>
		private class Probe : WSTransferAdapterBase<ResourceDescriptor>, IEndpointBehavior, IDispatchMessageInspector
		{
			/// <summary>
			/// One entry per request, in the order the requests arrive, null when no descriptor is
			/// found.
			/// </summary>
			public readonly List<string> Ids = new List<string>();

			/// <summary>
			/// Runs before each operation and reads the same headers with the same base method, so
			/// it sees what the service sees.
			/// </summary>
			public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
			{
				ResourceDescriptor rd = GetResourceIdentifier(request.Headers);
				Ids.Add(rd == null ? null : rd.Id);
				return null;
			}

			public void BeforeSendReply(ref Message reply, object correlationState) { }
			/// <summary>
			/// Only the dispatch side matters: this puts the probe on every request the endpoint
			/// receives.
			/// </summary>
			public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher) { dispatcher.DispatchRuntime.MessageInspectors.Add(this); }
			public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
			public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) { }
			public void Validate(ServiceEndpoint endpoint) { }
		}

		[Fact]
		public void CreateGivesAnAddressWithANewIdThatGetPutAndDeleteCarryBack()
		{
			Uri              address = Loopback.Address("WSTransfer");
			BasicHttpBinding binding = new BasicHttpBinding();
			Probe            probe   = new Probe();
			ServiceHost      host    = new ServiceHost(typeof(WSTransferService), address);
			host.AddServiceEndpoint(typeof(IWSTransfer), binding, "").Behaviors.Add(probe);
			host.Open();
			try
			{
				IWSTransferFactory factory = new ChannelFactory<IWSTransferFactory>(binding, new EndpointAddress(address)).CreateChannel();
				XmlElement         created = (XmlElement)factory.Create(new CreateRequest("first value")).ResourceCreated;
				XmlElement         other   = (XmlElement)factory.Create(new CreateRequest("other value")).ResourceCreated;

				// Create passes no address, so the resource lives at the service's own address.
				Assert.Equal(address, new Uri(created["Address", Addressing].InnerText));
				// The descriptor element under ReferenceParameters is what later requests carry
				// back.
				XmlElement identifier = (XmlElement)created["ReferenceParameters", Addressing].FirstChild;
				string     id         = identifier["Id", ResourceDescriptor.DataContractNamespace].InnerText;
				Assert.StartsWith("urn:uuid:", id);
				Assert.NotEqual(id, other["ReferenceParameters", Addressing].FirstChild["Id", ResourceDescriptor.DataContractNamespace].InnerText);

				EndpointAddress resource = new EndpointAddress(created["Address", Addressing].InnerText);
				// Get's empty answer can't be read by Mono's typed channels: it goes as a plain message.
				IChannelFactory<IRequestChannel> channels = binding.BuildChannelFactory<IRequestChannel>();
				channels.Open();
				IRequestChannel channel = channels.CreateChannel(resource);
				channel.Open();
				// Built by hand with the Get action and an Identifier header wrapping the
				// descriptor, which GetResourceIdentifier steps into.
				Message         get     = Message.CreateMessage(binding.MessageVersion, Transfer + "/Get");
				get.Headers.Add(MessageHeader.CreateHeader("Identifier", Transfer, identifier));
				// Get hands back a null resource, so the body is empty.
				Assert.True(channel.Request(get).IsEmpty);
				channels.Abort();

				IWSTransferOperation operation = new ChannelFactory<IWSTransferOperation>(binding, resource).CreateChannel();
				operation.Put(new PutRequest(identifier, "second value"));
				operation.Delete(new DeleteRequest(identifier));
				operation.Delete(new DeleteRequest());

				// The two Creates carry no descriptor, Get, Put and the first Delete carry the id,
				// and the Delete without identifier carries none.
				Assert.Equal(new[] { null, null, id, id, id, null }, probe.Ids);
			}
			finally
			{
				// Abort in finally frees the port even when an assertion fails.
				host.Abort();
			}
		}

		[Fact]
		public void CreateResourceReadsBackWhatItWrites()
		{
			// Key is left unset, so it must read back as null.
			ResourceDescriptor rd = new ResourceDescriptor { Name = "name", Topic = "topic", Expires = new DateTime(2030, 1, 2, 3, 4, 5) };
			Func<CreateResource, CreateResource> roundTrip = written =>
			{
				StringWriter text = new StringWriter();
				using (XmlWriter writer = XmlWriter.Create(text))
					written.WriteXml(writer);
				CreateResource read   = new CreateResource();
				XmlReader      reader = XmlReader.Create(new StringReader(text.ToString()));
				// MoveToContent puts the reader on the root element, past any declaration, where
				// ReadXml expects to start.
				reader.MoveToContent();
				read.ReadXml(reader);
				// EOF shows that ReadXml consumed the whole document.
				Assert.True(reader.EOF);
				return read;
			};

			CreateResource both = roundTrip(new CreateResource(rd, "value"));
			Assert.Equal(new[] { rd.Id, "name", null, "topic" }, new[] { both.ResourceDescriptor.Id, both.ResourceDescriptor.Name, both.ResourceDescriptor.Key, both.ResourceDescriptor.Topic });
			Assert.Equal(rd.Expires, both.ResourceDescriptor.Expires);
			XmlElement resource = Assert.IsAssignableFrom<XmlElement>(both.Resource);
			// The string value goes through XmlSerializer, which names its element string, and
			// reads back as that element.
			Assert.Equal("string", resource.LocalName);
			Assert.Equal("value", resource.InnerText);

			// A missing resource and a missing descriptor each read back as null.
			Assert.Null(roundTrip(new CreateResource(rd)).Resource);
			Assert.Null(roundTrip(new CreateResource(null, "value")).ResourceDescriptor);
		}

		[Fact]
		public void ConvertGivesTheElementOfAnObjectAndNullForNull()
		{
			Assert.Null(WelvaLix.WSTransfer.Convert.ObjectToXml(null));
			Assert.Null(WelvaLix.WSTransfer.Convert.ObjectToXmlAnyElement(null));

			ResourceDescriptor rd      = new ResourceDescriptor();
			XmlElement         element = WelvaLix.WSTransfer.Convert.ObjectToXml(rd);
			// XmlSerializer writes the descriptor under its contract name and namespace, with Id
			// as a child element.
			Assert.Equal(ResourceDescriptor.DataContractName, element.LocalName);
			Assert.Equal(ResourceDescriptor.DataContractNamespace, element.NamespaceURI);
			Assert.Equal(rd.Id, element["Id", ResourceDescriptor.DataContractNamespace].InnerText);
			Assert.Same(element, WelvaLix.WSTransfer.Convert.ObjectToXmlAnyElement(element));
		}
	}
}
