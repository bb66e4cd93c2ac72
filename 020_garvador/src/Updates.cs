using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace garvador
{
	/// <summary>
	/// Client of the updates web service (outside code, at the URL the agent is given): the versions
	/// this controller is authorised to update to.
	/// </summary>
	[WebServiceBinding(Name = "UpdatesSoap", Namespace = "http://tempuri.org/")]
	public class Updates : SoapHttpClientProtocol
	{
		[SoapDocumentMethod("http://tempuri.org/GetAuthorizedVersions", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
		public string[] GetAuthorizedVersions(string commonName, string systemVersion, bool all)
		{
			object[] results = Invoke("GetAuthorizedVersions", new object[] { commonName, systemVersion, all });
			return (string[])results[0];
		}
	}
}
