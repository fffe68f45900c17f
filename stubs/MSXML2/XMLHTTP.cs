// Stands in for the MSXML2 COM component (its interop assembly): XMLHTTP and XMLHTTPClass with the
// members the service and the callout call, over real HTTP.
using System.IO;
using System.Net;
using System.Text;

namespace MSXML2
{
	public interface XMLHTTP
	{
		void open(string bstrMethod, string bstrUrl, object varAsync, object bstrUser, object bstrPassword);
		void send(object varBody);
		string responseText { get; }
	}

	public class XMLHTTPClass : XMLHTTP
	{
		private HttpWebRequest m_Request;
		private string m_ResponseText = "";

		// Each open starts the request over. "DOMAIN\user" gives the credentials' domain and user.
		public void open(string bstrMethod, string bstrUrl, object varAsync, object bstrUser, object bstrPassword)
		{
			m_Request = (HttpWebRequest)WebRequest.Create(bstrUrl);
			m_Request.Method = bstrMethod;
			m_ResponseText = "";
			if (bstrUser != null)
			{
				string user = (string)bstrUser;
				string domain = "";
				int slash = user.IndexOf('\\');
				if (slash >= 0)
				{
					domain = user.Substring(0, slash);
					user = user.Substring(slash + 1);
				}
				m_Request.Credentials = new NetworkCredential(user, (string)bstrPassword, domain);
			}
		}

		// Like XMLHTTP, an answer with an error status is still read into responseText.
		public void send(object varBody)
		{
			if (varBody != null)
			{
				byte[] body = Encoding.UTF8.GetBytes((string)varBody);
				m_Request.ContentLength = body.Length;
				using (Stream stream = m_Request.GetRequestStream())
				{
					stream.Write(body, 0, body.Length);
				}
			}
			WebResponse response;
			try
			{
				response = m_Request.GetResponse();
			}
			catch (WebException ex) when (ex.Response != null)
			{
				response = ex.Response;
			}
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				m_ResponseText = reader.ReadToEnd();
			}
			response.Close();
		}

		public string responseText
		{
			get { return m_ResponseText; }
		}
	}
}
