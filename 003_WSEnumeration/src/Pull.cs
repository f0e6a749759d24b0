/*
 * Unwrapped message contracts for the Pull operation, each holding one data contract as its whole
 * SOAP body. The body elements are named explicitly as Pull and PullResponse in the enumeration
 * namespace, so they do not depend on the property names.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using WSEnumeration.DataContract;

namespace WSEnumeration
{
	[MessageContract(IsWrapped = false)]
	public class PullRequest
	{
		[MessageBodyMember(Name = "Pull",
			         Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration",
			             Order = 0)]
		public Pull Pull
		{
			set
			{
				_data = value;
			}
			get
			{
				return _data;
			}
		}
		private Pull _data = null;

		public PullRequest()
		{
		}

		public PullRequest(Pull data)
		{
			this.Pull = data;
		}
	}

	[MessageContract(IsWrapped = false)]
	public class PullResponse
	{
		/// <summary>
		/// The global:: qualified type is the PullResponse data contract, which has the same simple
		/// name as this message class.
		/// </summary>
		[MessageBodyMember(Name = "PullResponse",
					 Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration",
						 Order = 0)]
		public global::WSEnumeration.DataContract.PullResponse Response
		{
			set
			{
				_data = value;
			}
			get
			{
				return _data;
			}
		}
		private global::WSEnumeration.DataContract.PullResponse _data = null;

		public PullResponse()
		{
		}

		public PullResponse(global::WSEnumeration.DataContract.PullResponse data)
		{
			this.Response = data;
		}
	}
}
