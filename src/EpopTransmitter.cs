/*
 * Route through the relay server: a TCP connection on which each request is a command name and
 * its values, answered by a success flag and a reason. With encryption, the files' bytes travel
 * encrypted with a key derived from the password.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using Quatevia.Network;
using Quatevia.Tools;

namespace Quatevia.ePOP3
{
	public class EpopTransmitter : Transmitter
	{
		#region Fields
		private TcpClient client;
		private BinaryReader reader;
		private BinaryWriter writer;
		private string password;
		private bool encrypt;
		#endregion

		public EpopTransmitter(string _ip, int _port, string _login, string _password, bool _encrypt)
		{
			client = new TcpClient(_ip, _port);
			reader = new BinaryReader(client.GetStream(), Encoding.UTF8);
			writer = new BinaryWriter(client.GetStream(), Encoding.UTF8);
			password = _password;
			encrypt = _encrypt;

			writer.Write("LOGIN");
			writer.Write(_login ?? string.Empty);
			writer.Write(_password ?? string.Empty);
			writer.Write(_encrypt);
			string reason = Answer();
			if (reason != null)
			{
				Close();
				throw new BasketException(reason);
			}
		}

		#region Methods
		public override void TestURL()
		{
			writer.Write("TEST");
			CheckAccepted(Answer());
		}

		public override void SendComments(string _comments)
		{
			writer.Write("COMMENTS");
			writer.Write(_comments);
			CheckAccepted(Answer());
		}

		public override string SendFile(string _fileName, byte[] _content)
		{
			if (encrypt)
				_content = Cipher.Encrypt(_content, password);
			writer.Write("FILE");
			writer.Write(_fileName);
			writer.Write(_content.Length);
			writer.Write(_content);
			return Answer();
		}

		public override void Close()
		{
			try
			{
				writer.Write("QUIT");
				writer.Flush();
			}
			catch (IOException)
			{
			}
			client.Close();
		}

		/// <summary>
		/// Null when the relay accepted the request, else its reason
		/// </summary>
		private string Answer()
		{
			writer.Flush();
			bool accepted = reader.ReadBoolean();
			string reason = reader.ReadString();
			return accepted ? null : reason;
		}
		#endregion
	}
}
