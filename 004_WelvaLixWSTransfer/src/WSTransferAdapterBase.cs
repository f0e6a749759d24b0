/*
 * The base of a WS-Transfer service whose resources are told apart by a descriptor of type T. A
 * resource's address is the service's own address with the descriptor as its reference parameter,
 * so a request sent to that address carries the descriptor back as a message header. Mono's
 * channels send no reference parameters, so there a client hands the descriptor on as the request's
 * Identifier header.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace WelvaLix.WSTransfer
{
	public abstract class WSTransferAdapterBase<T>
	{
		/// <summary>
		/// The address of the resource that descriptor names: address, or this service's own
		/// address when it is null, with the descriptor as its reference parameter.
		/// </summary>
		protected EndpointAddress ResourceEndpointAddress(Uri address, T descriptor)
		{
			return new EndpointAddress(address ?? OperationContext.Current.Channel.LocalAddress.Uri, AddressHeader.CreateAddressHeader(descriptor));
		}

		/// <summary>
		/// The descriptor that the request's headers carry, as a header of its own (a reference
		/// parameter) or inside the Identifier header of a Get, Put or Delete request; default(T)
		/// when none does.
		/// </summary>
		protected T GetResourceIdentifier(MessageHeaders headers)
		{
			DataContractSerializer serializer = new DataContractSerializer(typeof(T));
			for (int i = 0; i < headers.Count; i++)
				using (XmlDictionaryReader reader = headers.GetReaderAtHeader(i))
				{
					if (reader.IsStartElement("Identifier", "http://schemas.xmlsoap.org/ws/2004/09/transfer"))
						reader.ReadStartElement();
					if (serializer.IsStartObject(reader))
						return (T)serializer.ReadObject(reader);
				}
			return default(T);
		}
	}
}
