/*
 * Unwrapped message contracts for the GetStatus operation. The request body is the GetStatus data
 * contract and the response body is the GetStatusResponse data contract.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using WSEnumeration.DataContract;

namespace WSEnumeration
{
	[MessageContract(IsWrapped=false)]
	public class GetStatusRequest
	{
		/// <summary>
		/// With no Name given, the body element takes the property name, GetStatus.
		/// </summary>
		[MessageBodyMember]
		public GetStatus GetStatus
		{
			get { return _data; }
			set { _data = value; }
		}
		private GetStatus _data = null;

		public GetStatusRequest()
		{
		}

		public GetStatusRequest(GetStatus data)
		{
			this.GetStatus = data;
		}
	}

	[MessageContract(IsWrapped = false)]
	public class GetStatusResponse
	{
		/// <summary>
		/// The name and namespace are set explicitly. global:: selects the data contract class
		/// rather than this message class of the same name.
		/// </summary>
		[MessageBodyMember(Name      = "GetStatusResponse",
					       Namespace = "http://schemas.xmlsoap.org/ws/2004/09/enumeration",
						   Order     = 0)]
		public global::WSEnumeration.DataContract.GetStatusResponse Response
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
		private global::WSEnumeration.DataContract.GetStatusResponse _data = null;

		public GetStatusResponse()
		{
		}

		public GetStatusResponse(global::WSEnumeration.DataContract.GetStatusResponse data)
		{
			this.Response = data;
		}
	}
}
