/*
 * Exercises the sending of basket files to the servers that Host starts. It covers the direct and
 * relay routes, encryption, a local proxy with credentials, refused files and cancellation. Some
 * tests call ClientTransmitter.TransmitBasket or a Basket directly, and others go through the
 * hosted ClientInterface. Host.CloseProgression or a test timer reads the progression window's
 * messages and clicks its Cancel button. Delivery is checked with Host.Received, which compares
 * the copy in Host.Inbox byte for byte with the source.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quatevia.Network;
using Xunit;

namespace Quatevia.ePOP3.Interface.Client.Tests
{
	public class TransmissionTests
	{
		private readonly string folder = Host.NewFolder();

		[Fact]
		public void TestConnection_AnswersOnBothRoutes_AndRefusesAWrongPassword()
		{
			// Relay first, then direct. Each route gets its own host, because the route is part of
			// the saved settings.
			foreach (bool direct in new[] { false, true })
			{
				using (Host host = new Host(Host.Configuration(direct)))
				{
					ConfigurationInterface control = host.Find<ConfigurationInterface>("ConfigurationControl");
					control.TestConnection();
					// Only the control's configuration object changes, so the second call uses the
					// wrong password and must fail with the wrong-credentials message.
					control.Configuration.EpmsiPassword = "wrong";
					Assert.Equal("Identifiant ou mot de passe incorrect.", Assert.Throws<BasketException>(() => control.TestConnection()).Message);
				}
			}
		}

		[Fact]
		public void TestConnection_GoesThroughAProxyWithCredentials()
		{
			int port = Host.FreePort();
			string settings = Path.Combine(folder, "tinyproxy.conf");
			// .NET sends nothing for a loopback address through a proxy: the site gets a name that
			// only the proxy knows, and is its upstream
			File.WriteAllText(settings, "Port " + port + "\nListen 127.0.0.1\nAllow 127.0.0.1\nBasicAuth proxyuser proxypassword\nUpstream http 127.0.0.1:" + Host.HttpPort + "\n");
			EPOPClientConfiguration configuration = Host.Configuration(true);
			// A name under .invalid cannot resolve, so a successful test proves the request went
			// through the proxy.
			configuration.EpmsiURL = "http://epmsi.invalid/";
			// Started as a child process on the settings file above, and killed in finally
			// whatever the outcome.
			using (Process proxy = Process.Start(new ProcessStartInfo("tinyproxy", "-d -c " + settings) { UseShellExecute = false, RedirectStandardError = true }))
			using (Host host = new Host(configuration))
			{
				try
				{
					// Waits, for up to the 30 seconds of PumpUntil, until a TCP connection to the
					// proxy port succeeds, so the first test does not race the proxy's start.
					Host.PumpUntil(delegate
					{
						try
						{
							new System.Net.Sockets.TcpClient("127.0.0.1", port).Close();
							return true;
						}
						catch (System.Net.Sockets.SocketException)
						{
							return false;
						}
					});
					ConfigurationInterface control = host.Find<ConfigurationInterface>("ConfigurationControl");
					host.Find<CheckBox>("cbUseProxy").Checked = true;
					host.Find<CheckBox>("cbUseProxyPassword").Checked = true;
					// The host field first holds a full URL and then the bare address, and both
					// forms must work.
					host.Find<TextBox>("edProxyHostName").Text = "http://127.0.0.1:" + port + "/";
					host.Find<TextBox>("edProxyPort").Text = port.ToString();
					host.Find<TextBox>("edProxyUserName").Text = "proxyuser";
					host.Find<TextBox>("edProxyPassword").Text = "proxypassword";
					control.TestConnection();
					host.Find<TextBox>("edProxyHostName").Text = "127.0.0.1";
					control.TestConnection();
					host.Find<TextBox>("edProxyPassword").Text = "wrong";
					// A wrong proxy password surfaces as a WebException, not as a BasketException.
					Assert.Throws<System.Net.WebException>(() => control.TestConnection());
				}
				finally
				{
					proxy.Kill();
				}
			}
		}

		[Fact]
		public void Send_PutsTheFilesInTheInbox_DirectRelayAndEncrypted()
		{
			// Each pair is {direct, encrypt}: direct plain, relay plain, then relay encrypted.
			foreach (bool[] route in new[] { new[] { true, false }, new[] { false, false }, new[] { false, true } })
			{
				Basket basket = new Basket(folder);
				// Sizes of 1000, 50000 and 9 bytes; the last is the 8-byte header plus one byte.
				string[] pdfs = { Host.Pdf(folder, 1000), Host.Pdf(folder, 50000), Host.Pdf(folder, 9) };
				foreach (string pdf in pdfs)
					basket.AddFile(pdf);
				EPOPClientConfiguration configuration = Host.Configuration(route[0]);
				configuration.EncryptTransmission = route[1];
				List<string> messages = new List<string>();
				using (Host.CloseProgression(messages))
					Assert.True(ClientTransmitter.TransmitBasket(basket, configuration));
				Assert.All(pdfs, pdf => Assert.True(Host.Received(pdf)));
				Assert.All(pdfs, pdf => Assert.Contains("Sending " + Path.GetFileName(pdf), messages));
			}
		}

		[Fact]
		public void Send_ReportsARefusedFile_AndSendsTheOthers()
		{
			foreach (bool direct in new[] { false, true })
			{
				Basket basket = new Basket(folder);
				// A .pdf name over text content, placed between two real PDFs, shows whether
				// refusing one file stops the ones after it.
				string text = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".pdf");
				File.WriteAllText(text, "not a pdf");
				string[] pdfs = { Host.Pdf(folder, 10), Host.Pdf(folder, 10) };
				basket.AddFile(pdfs[0]);
				basket.AddFile(text);
				basket.AddFile(pdfs[1]);
				List<string> messages = new List<string>();
				using (Host.CloseProgression(messages))
					Assert.False(ClientTransmitter.TransmitBasket(basket, Host.Configuration(direct)));
				Assert.All(pdfs, pdf => Assert.True(Host.Received(pdf)));
				Assert.False(File.Exists(Path.Combine(Host.Inbox, Path.GetFileName(text))));
				// The refusal message, in French, names the file twice.
				Assert.Contains("Erreur : " + Path.GetFileName(text) + " : Le fichier " + Path.GetFileName(text) + " n'est pas un fichier PDF.", messages);
			}
		}

		[Fact]
		public void Send_RefusesAnEmptyBasket_AndShowsAConnectionFailure()
		{
			Basket basket = new Basket(folder);
			// Assert.Throws<Exception> requires the exact Exception type, not a subclass.
			Assert.Throws<Exception>(() => ClientTransmitter.TransmitBasket(basket, Host.Configuration(false)));
			basket.AddFile(Host.Pdf(folder, 10));
			EPOPClientConfiguration configuration = Host.Configuration(false);
			// A port that was just freed, so nothing listens there and the connection is refused;
			// that error must be the last progression message.
			configuration.EpopServerPort = Host.FreePort();
			List<string> messages = new List<string>();
			using (Host.CloseProgression(messages))
				Assert.False(ClientTransmitter.TransmitBasket(basket, configuration));
			Assert.Equal("Connection refused", messages.Last());
		}

		[Fact]
		public void Transmit_StopsBetweenFiles_OnceCancelled()
		{
			Basket basket = new Basket(folder);
			string[] pdfs = { Host.Pdf(folder, 10), Host.Pdf(folder, 10), Host.Pdf(folder, 10) };
			foreach (string pdf in pdfs)
				basket.AddFile(pdf);
			List<BasketProgressionType> types = new List<BasketProgressionType>();
			// The handler asks for cancellation at the first progression event. The first file
			// still arrives, the second does not, and the last event is a Warning.
			basket.Progression += delegate(object sender, BasketProgressionEventArgs e)
			{
				types.Add(e.MessageType);
				basket.CancelNeeded = true;
			};
			// Connects straight to the relay without the control, and Disconnect runs in finally.
			basket.Connect("127.0.0.1", Host.RelayPort, Host.User, Host.Password, false);
			try
			{
				Assert.False(basket.Transmit());
			}
			finally
			{
				basket.Disconnect();
			}
			Assert.True(Host.Received(pdfs[0]));
			Assert.False(Host.Received(pdfs[1]));
			Assert.Equal(BasketProgressionType.Warning, types.Last());
		}

		[Fact]
		public void TransmitByCall_ShowsItsProgression_AndStopsOnItsCancel()
		{
			using (Host host = new Host(Host.Configuration(false)))
			{
				// One hundred files of 20000 bytes make the transfer long enough for the cancel
				// timer to act before it ends.
				string[] pdfs = Enumerable.Range(0, 100).Select(i => Host.Pdf(folder, 20000)).ToArray();
				foreach (string pdf in pdfs)
					host.Client.AddToBasket(pdf);
				List<string> messages = new List<string>();
				// Every 10 ms it looks for the single progression window. Once that window lists a
				// message, the timer stops itself, copies the messages and clicks Cancel.
				Timer cancel = new Timer();
				cancel.Interval = 10;
				cancel.Tick += delegate
				{
					ClientProgressionForm progression = Application.OpenForms.OfType<ClientProgressionForm>().SingleOrDefault();
					if (progression != null && Host.Messages(progression).Any())
					{
						cancel.Stop();
						messages.AddRange(Host.Messages(progression));
						((Button)progression.Controls["btCancel"]).PerformClick();
					}
				};
				cancel.Start();
				Assert.False(host.Client.TransmitBasket());
				cancel.Dispose();
				Assert.StartsWith("Connection to the relay", messages[0]);
				// Between 0 and 99 of the 100 files arrived, so at least one was not sent.
				Assert.InRange(pdfs.Count(Host.Received), 0, pdfs.Length - 1);
				Assert.Empty(Application.OpenForms.OfType<ClientProgressionForm>());
				// The basket was not all sent, so closing asks first
				host.Form.Close();
				// The close must raise a message box, which Host's timer records in Dialogs.
				Host.PumpUntil(() => host.Dialogs.Count > 0);
			}
		}

		[Fact]
		public void SendButton_ClearsTheModifiedFlag_OnlyWhenTheBasketWasSent()
		{
			// The right password, then a wrong one. Only the right one delivers the file, and only
			// the wrong one leaves a message box on close.
			foreach (string password in new[] { Host.Password, "wrong" })
			{
				EPOPClientConfiguration configuration = Host.Configuration(false);
				configuration.EpmsiPassword = password;
				using (Host host = new Host(configuration))
				{
					string pdf = Host.Pdf(folder, 10);
					host.Client.AddToBasket(pdf);
					using (Host.CloseProgression(new List<string>()))
						host.Find<Button>("btSendToEPMSI").PerformClick();
					Assert.Equal(password == Host.Password, Host.Received(pdf));
					host.Form.Close();
					// Waits until the form closed without asking, or until a dialog was recorded.
					Host.PumpUntil(() => host.Form.IsDisposed || host.Dialogs.Count > 0);
					Assert.Equal(password == Host.Password ? 0 : 1, host.Dialogs.Count);
				}
			}
		}
	}
}
