/*
 * Basket of the client: connects directly to the EPMSI site (HTTP, optionally through a proxy) or
 * to a relay server (TCP, optionally encrypted), and holds the EPMSI login that a host program
 * may give.
 */
using System.Net;
using Quatevia.Network;

namespace Quatevia.ePOP3
{
	public class Basket : Quatevia.Network.Basket
	{
		public Basket(string _tempPath) : base(_tempPath)
		{
		}

		#region Properties
		public string EpmsiLogin { get; set; }

		public string EpmsiPassword { get; set; }
		#endregion

		#region Connection
		public void Connect(string _url, string _login, string _password, bool _useProxy, string _proxyHost, int _proxyPort, bool _useProxyAuthentication, string _proxyUser, string _proxyPassword)
		{
			Disconnect();
			WebProxy proxy = null;
			if (_useProxy)
			{
				// A host typed as a whole address keeps only its host name.
				proxy = new WebProxy(_proxyHost.Contains("://") ? new System.Uri(_proxyHost).Host : _proxyHost, _proxyPort);
				if (_useProxyAuthentication)
					proxy.Credentials = new NetworkCredential(_proxyUser, _proxyPassword);
			}
			OnProgression(BasketProgressionType.Progress, "Connection to " + _url, null);
			Transmitter = new EpmsiTransmitter(_url, _login, _password, proxy);
		}

		public void Connect(string _ip, int _port, string _login, string _password, bool _encrypt)
		{
			Disconnect();
			OnProgression(BasketProgressionType.Progress, "Connection to the relay " + _ip + ":" + _port, null);
			Transmitter = new EpopTransmitter(_ip, _port, _login, _password, _encrypt);
		}
		#endregion
	}
}
