/*
 * Message contracts for the Release operation. The request body is the Release data contract
 * alone, unwrapped, and the response has an empty body.
 */
using System.ServiceModel;
using WSEnumeration.DataContract;

namespace WSEnumeration
{
	[MessageContract(IsWrapped=false)]
	public class ReleaseRequest
	{
		[MessageBodyMember]
		public Release Release
		{
			get { return _data; }
			set { _data = value; }
		}
		private Release _data = null;

		public ReleaseRequest()
		{
		}
		
		public ReleaseRequest(Release data)
		{
			this.Release = data;
		}
	}

	[MessageContract(IsWrapped = false)]
	public class ReleaseResponse
	{
		public ReleaseResponse()
		{
		}
	}
}
