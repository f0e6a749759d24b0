/*
 * Does a host's part for WSTransferService: hosts it on a loopback address (the first argument,
 * if any), calls Create, then Get, Put and Delete on the address that Create returned, and prints
 * what came back.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;
using WelvaLix.WSTransfer;
using WelvaLix.WSTransfer.Services;

namespace WSTransferExample
{
	class Program
	{
		static void Main(string[] args)
		{
			Uri              address = new Uri(args.Length > 0 ? args[0] : "http://localhost:8732/WSTransfer");
			BasicHttpBinding binding = new BasicHttpBinding();
			using (ServiceHost host = new ServiceHost(typeof(WSTransferService), address))
			{
				host.AddServiceEndpoint(typeof(IWSTransfer), binding, "");
				host.Open();

				IWSTransferFactory factory = new ChannelFactory<IWSTransferFactory>(binding, new EndpointAddress(address)).CreateChannel();
				XmlElement         created = (XmlElement)factory.Create(new CreateRequest("first value")).ResourceCreated;
				Console.WriteLine("Created:");
				Console.WriteLine(created.OuterXml);

				// The requests go to the resource's Address with its reference parameter as Identifier.
				EndpointAddress resource   = new EndpointAddress(created["Address", "http://www.w3.org/2005/08/addressing"].InnerText);
				XmlElement      identifier = (XmlElement)created["ReferenceParameters", "http://www.w3.org/2005/08/addressing"].FirstChild;

				// Get answers with an empty body, which Mono's typed channels can't read, so it goes
				// as a plain message.
				IChannelFactory<IRequestChannel> channels = binding.BuildChannelFactory<IRequestChannel>();
				channels.Open();
				IRequestChannel channel = channels.CreateChannel(resource);
				channel.Open();
				Message         get     = Message.CreateMessage(binding.MessageVersion, "http://schemas.xmlsoap.org/ws/2004/09/transfer/Get");
				get.Headers.Add(MessageHeader.CreateHeader("Identifier", "http://schemas.xmlsoap.org/ws/2004/09/transfer", identifier));
				Console.WriteLine();
				Console.WriteLine("Get:");
				Console.WriteLine(channel.Request(get));

				IWSTransferOperation operation = new ChannelFactory<IWSTransferOperation>(binding, resource).CreateChannel();
				Show("Put", operation.Put(new PutRequest(identifier, "second value")));
				Show("Delete", operation.Delete(new DeleteRequest(identifier)));
				host.Close();
			}
		}

		static void Show(string name, object response)
		{
			Console.WriteLine();
			Console.WriteLine(name + ":");
			XmlTextWriter writer = new XmlTextWriter(Console.Out);
			writer.Formatting = Formatting.Indented;
			new XmlSerializer(response.GetType()).Serialize(writer, response);
			Console.WriteLine();
		}
	}
}
