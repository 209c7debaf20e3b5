/*
 * Encryption of data with a key derived from a password: a random salt, then the AES encrypted
 * bytes, whose key and IV come from the password and that salt.
 */
using System.IO;
using System.Security.Cryptography;

namespace Quatevia.Tools
{
	public static class Cipher
	{
		private const int SaltSize = 16;
		private const int Iterations = 10000;

		public static byte[] Encrypt(byte[] _data, string _password)
		{
			byte[] salt = new byte[SaltSize];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
				random.GetBytes(salt);
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(_password, salt, Iterations))
			using (Aes aes = Aes.Create())
			using (MemoryStream output = new MemoryStream())
			{
				output.Write(salt, 0, salt.Length);
				using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(key.GetBytes(32), key.GetBytes(16)), CryptoStreamMode.Write))
					crypto.Write(_data, 0, _data.Length);
				return output.ToArray();
			}
		}
	}
}
