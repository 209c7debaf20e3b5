/*
 * Checks how the configuration screen inside the hosted control moves values between the saved
 * settings file and its fields: loading, saving on close, per-field validation, and the boxes that
 * show or enable groups of fields. Each Host writes the given configuration before the window
 * opens, or deletes the file when given null, so what the screen shows depends on that step.
 * Host.Find looks fields up by name and needs exactly one match in the form. A validation failure
 * is identified by the InputControl of the InputControlException, which names the field at fault.
 */
using System.IO;
using System.Windows.Forms;
using Quatevia.Windows.Forms;
using Xunit;

namespace Quatevia.ePOP3.Interface.Client.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void SettingsFile_IsShownOnLoad_AndWrittenOnClose()
		{
			// Relay mode on the loopback relay, with encryption, so the three checks below reflect
			// the saved file.
			EPOPClientConfiguration configuration = Host.Configuration(false);
			configuration.EncryptTransmission = true;
			using (Host host = new Host(configuration))
			{
				Assert.True(host.Find<RadioButton>("rbUseEpopServer").Checked);
				Assert.Equal("127.0.0.1", host.Find<TextBox>("edIPAdress").Text);
				Assert.True(host.Find<CheckBox>("cbEncryptData").Checked);
				// The port changes only on screen and reaches the file through the close below,
				// which must show no message box.
				host.Find<TextBox>("edPort").Text = "4000";
				host.Form.Close();
				Assert.Empty(host.Dialogs);
			}
			// A configuration loaded fresh from disk shows what the close wrote: the edited port,
			// the kept encryption and the user from Host.Configuration.
			EPOPClientConfiguration saved = new EPOPClientConfiguration();
			saved.LoadFromFile();
			Assert.Equal(4000, saved.EpopServerPort);
			Assert.True(saved.EncryptTransmission);
			Assert.Equal(Host.User, saved.EpmsiUser);

			// A first start, without settings file, shows the defaults
			using (Host host = new Host(null))
			{
				// The file was deleted by the null host, so both fields are empty.
				Assert.Equal("", host.Find<TextBox>("edIPAdress").Text);
				Assert.Equal("", host.Find<TextBox>("edPort").Text);
			}
		}

		[Fact]
		public void ScreenChecks_RefuseBadValues_OnTheFieldAtFault()
		{
			using (Host host = new Host(Host.Configuration(false)))
			{
				ConfigurationInterface control = host.Find<ConfigurationInterface>("ConfigurationControl");
				TextBox ip = host.Find<TextBox>("edIPAdress");
				TextBox port = host.Find<TextBox>("edPort");
				// A host name in place of an address is rejected on edIPAdress by the strict call,
				// while the call without the flag stores it as typed.
				ip.Text = "relay.example";
				Assert.Same(ip, Assert.Throws<InputControlException>(() => control.ConfigurationFromScreen(true)).InputControl);
				control.ConfigurationFromScreen();
				Assert.Equal("relay.example", control.Configuration.EpopServerIP);

				ip.Text = "127.0.0.1";
				// An empty relay port is blamed on edPort.
				port.Text = "";
				Assert.Same(port, Assert.Throws<InputControlException>(() => control.ConfigurationFromScreen(true)).InputControl);
				// The test button shows a balloon on the field, not a message box
				host.Find<Button>("btTestConnection").PerformClick();
				// Dialogs collects the text of each message box that Host's timer closes, and it
				// must still be empty here.
				Assert.Empty(host.Dialogs);

				// In direct mode with the proxy box checked, the empty proxy host is rejected
				// first, then the empty proxy port, one field at a time.
				host.Find<RadioButton>("rbDirectConnect").Checked = true;
				host.Find<CheckBox>("cbUseProxy").Checked = true;
				TextBox proxyHost = host.Find<TextBox>("edProxyHostName");
				TextBox proxyPort = host.Find<TextBox>("edProxyPort");
				Assert.Same(proxyHost, Assert.Throws<InputControlException>(() => control.ConfigurationFromScreen(true)).InputControl);
				proxyHost.Text = "127.0.0.1";
				Assert.Same(proxyPort, Assert.Throws<InputControlException>(() => control.ConfigurationFromScreen(true)).InputControl);
				proxyPort.Text = "3128";
				// With both fields filled, the strict check passes and the port is parsed as 3128.
				control.ConfigurationFromScreen(true);
				Assert.True(control.Configuration.DirectConnect);
				Assert.Equal(3128, control.Configuration.ProxyPort);

				// In relay mode the hidden proxy port is not checked, and an empty one is kept as 0
				host.Find<RadioButton>("rbUseEpopServer").Checked = true;
				// A valid relay port, so that only the proxy port could fail.
				port.Text = "3358";
				proxyPort.Text = "";
				control.ConfigurationFromScreen(true);
				Assert.False(control.Configuration.DirectConnect);
				Assert.Equal(0, control.Configuration.ProxyPort);
			}
		}

		[Fact]
		public void ModeAndProxyBoxes_SwitchTheirFields_AndDefaultFillsThePort()
		{
			using (Host host = new Host(Host.Configuration(false)))
			{
				// Direct mode shows its own panel and hides the relay one. Each box unlocks the
				// next level: cbUseProxy enables the proxy host, and cbUseProxyPassword enables
				// the user name.
				host.Find<RadioButton>("rbDirectConnect").Checked = true;
				Assert.True(host.Find<Panel>("pnDirectConnect").Visible);
				Assert.False(host.Find<Panel>("pnUseEpopServer").Visible);
				Assert.False(host.Find<TextBox>("edProxyHostName").Enabled);
				host.Find<CheckBox>("cbUseProxy").Checked = true;
				Assert.True(host.Find<TextBox>("edProxyHostName").Enabled);
				Assert.False(host.Find<TextBox>("edProxyUserName").Enabled);
				host.Find<CheckBox>("cbUseProxyPassword").Checked = true;
				Assert.True(host.Find<TextBox>("edProxyUserName").Enabled);

				host.Find<RadioButton>("rbUseEpopServer").Checked = true;
				Assert.True(host.Find<Panel>("pnUseEpopServer").Visible);
				host.Find<TextBox>("edPort").Text = "";
				// The default button fills the emptied port with 3358.
				host.Find<Button>("btSetDefaultPort").PerformClick();
				Assert.Equal("3358", host.Find<TextBox>("edPort").Text);
			}
		}

		[Fact]
		public void ProxyImport_FillsTheProxyFields_FromTheSystem()
		{
			// Direct mode, where the proxy fields apply.
			using (Host host = new Host(Host.Configuration(true)))
			{
				Button import = host.Find<Button>("btImportProxyParams");
				try
				{
					// The import reads the system proxy. http_proxy is set for the first click and
					// cleared in finally, so later tests see no proxy even when an assertion
					// fails.
					System.Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:3128/");
					import.PerformClick();
					Assert.True(host.Find<CheckBox>("cbUseProxy").Checked);
					Assert.Equal("127.0.0.1", host.Find<TextBox>("edProxyHostName").Text);
					Assert.Equal("3128", host.Find<TextBox>("edProxyPort").Text);
				}
				finally
				{
					System.Environment.SetEnvironmentVariable("http_proxy", null);
				}
				import.PerformClick();
				// A second import with no proxy set unchecks the box and empties the host field.
				Assert.False(host.Find<CheckBox>("cbUseProxy").Checked);
				Assert.Equal("", host.Find<TextBox>("edProxyHostName").Text);
			}
		}
	}
}
