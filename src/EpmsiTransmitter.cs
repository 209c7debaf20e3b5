/*
 * Direct route to the EPMSI site: one HTTP request an action, with the login in basic
 * authentication, through the proxy when one is given. A refusal comes back as plain text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Quatevia.Network;

namespace Quatevia.ePOP3
{
	public class EpmsiTransmitter : Transmitter
	{
		#region Fields
		private string url;
		private string authorization;
		private WebProxy proxy;
		#endregion

		public EpmsiTransmitter(string _url, string _login, string _password, WebProxy _proxy)
		{
			url = _url;
			authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_login + ":" + _password));
			proxy = _proxy;
		}

		#region Methods
		public override void TestURL()
		{
			CheckAccepted(Request("test", null, null));
		}

		public override void SendComments(string _comments)
		{
			CheckAccepted(Request("comments", null, Encoding.UTF8.GetBytes(_comments)));
		}

		public override string SendFile(string _fileName, byte[] _content)
		{
			return Request("file", _fileName, _content);
		}

		private string Request(string _action, string _fileName, byte[] _content)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + (url.Contains("?") ? "&" : "?") + "action=" + _action
				+ (_fileName == null ? "" : "&name=" + Uri.EscapeDataString(_fileName)));
			request.Proxy = proxy;
			request.KeepAlive = false;
			request.Headers[HttpRequestHeader.Authorization] = authorization;
			if (_content != null)
			{
				request.Method = "POST";
				request.ContentType = "application/octet-stream";
				request.ContentLength = _content.Length;
				using (Stream stream = request.GetRequestStream())
					stream.Write(_content, 0, _content.Length);
			}
			try
			{
				request.GetResponse().Close();
				return null;
			}
			catch (WebException ex)
			{
				// Only the site's own refusals are plain text; any other error is passed on.
				if (ex.Response == null || !ex.Response.ContentType.StartsWith("text/plain"))
					throw;
				using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
					return reader.ReadToEnd();
			}
		}
		#endregion
	}
}
