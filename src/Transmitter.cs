/*
 * Route by which a connected basket reaches its server.
 */
namespace Quatevia.Network
{
	public abstract class Transmitter
	{
		/// <summary>
		/// Throws with the reason when the server does not answer or refuses the login
		/// </summary>
		public abstract void TestURL();

		public abstract void SendComments(string _comments);

		/// <summary>
		/// Returns null when the server accepts the file, else the reason it gives
		/// </summary>
		public abstract string SendFile(string _fileName, byte[] _content);

		/// <summary>
		/// Closes what the route holds open; nothing by default
		/// </summary>
		public virtual void Close()
		{
		}
	}
}
