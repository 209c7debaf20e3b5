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
		/// Throws the server's reason when it gave one, that is when it refused the request
		/// </summary>
		protected static void CheckAccepted(string _reason)
		{
			if (_reason != null)
				throw new BasketException(_reason);
		}

		/// <summary>
		/// Closes what the route holds open; nothing by default
		/// </summary>
		public virtual void Close()
		{
		}
	}
}
