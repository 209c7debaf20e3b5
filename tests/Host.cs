/*
 * What the tests share: the stand-in servers started once, a host window joined as the example
 * joins it, PDF files made for the tests, and a guard that closes and records any message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Interface.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quatevia.ePOP3.Interface.Client.Tests
{
	public sealed class Host : IDisposable
	{
		public const string User = "user";
		public const string Password = "password";
		public static readonly int HttpPort = FreePort();
		public static readonly int RelayPort = FreePort();
		public static readonly string Inbox = NewFolder();

		static Host()
		{
			Quatevia.StandIn.StandIn.Start(User, Password, HttpPort, RelayPort, Inbox);
		}

		public readonly Form Form = new Form();
		public readonly ClientInterface Client = new ClientInterface();
		public readonly List<string> Dialogs = new List<string>();
		private readonly Timer guard = new Timer();

		/// <summary>
		/// Writes the settings file that the control reads, or deletes it, then shows the control
		/// in a window
		/// </summary>
		public Host(EPOPClientConfiguration _configuration)
		{
			if (_configuration != null)
				_configuration.SaveToFile();
			else
				File.Delete(new EPOPClientConfiguration().FileName);
			Client.Dock = DockStyle.Fill;
			Form.Controls.Add(Client);
			guard.Interval = 100;
			guard.Tick += delegate
			{
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
				{
					Dialogs.Add(string.Join(" ", open.Controls.Cast<Control>().Select(c => c.Text)));
					open.Close();
				}
			};
			guard.Start();
			Form.Show();
			Application.DoEvents();
		}

		public T Find<T>(string _name) where T : Control
		{
			return (T)Form.Controls.Find(_name, true).Single();
		}

		public void Dispose()
		{
			guard.Dispose();
			Form.Dispose();
		}

		public static EPOPClientConfiguration Configuration(bool _directConnect)
		{
			EPOPClientConfiguration configuration = new EPOPClientConfiguration();
			configuration.DirectConnect = _directConnect;
			configuration.EpmsiURL = "http://127.0.0.1:" + HttpPort + "/";
			configuration.EpmsiUser = User;
			configuration.EpmsiPassword = Password;
			configuration.EpopServerIP = "127.0.0.1";
			configuration.EpopServerPort = RelayPort;
			return configuration;
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public static string NewFolder()
		{
			return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "client_tests_" + Guid.NewGuid().ToString("N"))).FullName;
		}

		/// <summary>
		/// A PDF of the given size, named uniquely so that it is found alone in the inbox
		/// </summary>
		public static string Pdf(string _folder, int _size)
		{
			byte[] content = new byte[_size];
			new Random().NextBytes(content);
			System.Text.Encoding.ASCII.GetBytes("%PDF-1.4").CopyTo(content, 0);
			string path = Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".pdf");
			File.WriteAllBytes(path, content);
			return path;
		}

		public static bool Received(string _path)
		{
			string copy = Path.Combine(Inbox, Path.GetFileName(_path));
			return File.Exists(copy) && File.ReadAllBytes(copy).SequenceEqual(File.ReadAllBytes(_path));
		}

		/// <summary>
		/// Closes each progression window once its transfer is terminated, keeping its messages
		/// </summary>
		public static Timer CloseProgression(List<string> _messages)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (ClientProgressionForm progression in Application.OpenForms.OfType<ClientProgressionForm>().Where(f => f.Visible && f.Terminated).ToArray())
				{
					_messages.AddRange(Messages(progression));
					((Button)progression.Controls["btCancel"]).PerformClick();
				}
			};
			timer.Start();
			return timer;
		}

		public static IEnumerable<string> Messages(ClientProgressionForm _progression)
		{
			return ((ListView)_progression.Controls["lvMessages"]).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text);
		}

		/// <summary>
		/// Pumps messages until the condition holds; used while a non-modal window is open
		/// </summary>
		public static void PumpUntil(Func<bool> _condition)
		{
			DateTime limit = DateTime.Now.AddSeconds(30);
			while (!_condition())
			{
				Assert.True(DateTime.Now < limit, "timed out");
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}
	}
}
