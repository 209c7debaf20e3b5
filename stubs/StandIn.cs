/*
 * Stand-in for the two servers that the client talks to and that can't be had here: the EPMSI
 * site (HTTP) and the relay server (TCP, the protocol of EpopTransmitter). Both check the login,
 * store each file they receive in the inbox and refuse, with a reason, a file that is not a PDF.
 * The relay decrypts the files of a client that asked for encryption. Bound to 127.0.0.1. The site
 * also takes requests as an upstream of a proxy gets them, with the whole URL: .NET sends nothing
 * for a loopback address through a proxy, so the proxy route is tried with a name that only the
 * proxy knows, handed to this site as its upstream.
 * Usage: mono StandIn.exe user password httpPort relayPort inbox
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Quatevia.StandIn
{
	public static class StandIn
	{
		private const string LoginRefused = "Identifiant ou mot de passe incorrect.";

		public static void Main(string[] args)
		{
			Start(args[0], args[1], int.Parse(args[2]), int.Parse(args[3]), args[4]);
			Console.WriteLine("EPMSI site on http://127.0.0.1:{0}/, relay on 127.0.0.1:{1}, inbox {2}", args[2], args[3], args[4]);
			Thread.Sleep(Timeout.Infinite);
		}

		public static void Start(string _user, string _password, int _httpPort, int _relayPort, string _inbox)
		{
			Directory.CreateDirectory(_inbox);
			Listen(_httpPort, delegate(TcpClient _client) { ServeSite(_client, _user, _password, _inbox); });
			Listen(_relayPort, delegate(TcpClient _client) { ServeRelay(_client, _user, _password, _inbox); });
		}

		/// <summary>
		/// Serves each connection made on the port on a thread of its own
		/// </summary>
		private static void Listen(int _port, Action<TcpClient> _serve)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, _port);
			listener.Start();
			Run(delegate
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Run(delegate { _serve(client); });
				}
			});
		}

		private static void Run(ThreadStart _work)
		{
			Thread thread = new Thread(_work);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Null when the file is stored in the inbox, else the reason of the refusal
		/// </summary>
		private static string Store(string _inbox, string _name, byte[] _content)
		{
			if (_content.Length < 4 || Encoding.ASCII.GetString(_content, 0, 4) != "%PDF")
				return "Le fichier " + _name + " n'est pas un fichier PDF.";
			File.WriteAllBytes(Path.Combine(_inbox, Path.GetFileName(_name)), _content);
			Console.WriteLine("Received {0} ({1} bytes)", _name, _content.Length);
			return null;
		}

		/// <summary>
		/// One HTTP request a connection. The target may be a path or a whole URL, as an upstream
		/// of a proxy gets it.
		/// </summary>
		private static void ServeSite(TcpClient _client, string _user, string _password, string _inbox)
		{
			using (_client)
			{
				Stream stream = _client.GetStream();
				Uri target = new Uri(new Uri("http://127.0.0.1/"), ReadLine(stream).Split(' ')[1]);
				string authorization = null;
				int length = 0;
				bool expectContinue = false;
				for (string line = ReadLine(stream); line != string.Empty; line = ReadLine(stream))
				{
					string[] header = line.Split(new char[] { ':' }, 2);
					if (header[0].Trim().Equals("Authorization", StringComparison.OrdinalIgnoreCase))
						authorization = header[1].Trim();
					else if (header[0].Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
						length = int.Parse(header[1]);
					else if (header[0].Trim().Equals("Expect", StringComparison.OrdinalIgnoreCase))
						expectContinue = true;
				}
				if (expectContinue)
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
				byte[] content = new BinaryReader(stream).ReadBytes(length);
				string action = null, name = null;
				foreach (string parameter in target.Query.TrimStart('?').Split('&'))
				{
					string[] pair = parameter.Split(new char[] { '=' }, 2);
					if (pair[0] == "action")
						action = Uri.UnescapeDataString(pair[1]);
					else if (pair[0] == "name")
						name = Uri.UnescapeDataString(pair[1]);
				}

				string reason = null;
				string status = "200 OK";
				if (authorization != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password)))
				{
					status = "401 Unauthorized";
					reason = LoginRefused;
				}
				else if (action == "comments")
					Console.WriteLine("Comments: {0}", Encoding.UTF8.GetString(content));
				else if (action == "file")
				{
					reason = Store(_inbox, name, content);
					status = reason == null ? status : "400 Bad Request";
				}
				else if (action != "test")
				{
					status = "400 Bad Request";
					reason = "Action inconnue.";
				}
				byte[] answer = Encoding.UTF8.GetBytes(reason ?? "OK");
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
					+ answer.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(answer, 0, answer.Length);
			}
		}

		private static string ReadLine(Stream _stream)
		{
			StringBuilder line = new StringBuilder();
			for (int c = _stream.ReadByte(); c != '\n' && c != -1; c = _stream.ReadByte())
				if (c != '\r')
					line.Append((char)c);
			return line.ToString();
		}

		private static void ServeRelay(TcpClient _client, string _user, string _password, string _inbox)
		{
			using (_client)
			{
				BinaryReader reader = new BinaryReader(_client.GetStream(), Encoding.UTF8);
				BinaryWriter writer = new BinaryWriter(_client.GetStream(), Encoding.UTF8);
				if (reader.ReadString() != "LOGIN")
					return;
				bool accepted = reader.ReadString() == _user & reader.ReadString() == _password;
				bool encrypted = reader.ReadBoolean();
				Answer(writer, accepted ? null : LoginRefused);
				for (string command = accepted ? reader.ReadString() : "QUIT"; command != "QUIT"; command = reader.ReadString())
				{
					if (command == "TEST")
						Answer(writer, null);
					else if (command == "COMMENTS")
					{
						Console.WriteLine("Comments: {0}", reader.ReadString());
						Answer(writer, null);
					}
					else if (command == "FILE")
					{
						string name = reader.ReadString();
						byte[] content = reader.ReadBytes(reader.ReadInt32());
						try
						{
							Answer(writer, Store(_inbox, name, encrypted ? Decrypt(content, _password) : content));
						}
						catch (CryptographicException)
						{
							Answer(writer, "Le fichier " + name + " n'a pas pu être déchiffré.");
						}
					}
					else
						Answer(writer, "Commande inconnue.");
				}
			}
		}

		private static void Answer(BinaryWriter _writer, string _reason)
		{
			_writer.Write(_reason == null);
			_writer.Write(_reason ?? string.Empty);
			_writer.Flush();
		}

		/// <summary>
		/// A salt of 16 bytes, then AES with the key and IV derived from the password and the salt
		/// </summary>
		private static byte[] Decrypt(byte[] _content, string _password)
		{
			byte[] salt = new byte[16];
			Array.Copy(_content, salt, salt.Length);
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(_password, salt, 10000))
			using (Aes aes = Aes.Create())
			using (MemoryStream output = new MemoryStream())
			{
				using (CryptoStream crypto = new CryptoStream(output, aes.CreateDecryptor(key.GetBytes(32), key.GetBytes(16)), CryptoStreamMode.Write))
					crypto.Write(_content, salt.Length, _content.Length - salt.Length);
				return output.ToArray();
			}
		}
	}
}
