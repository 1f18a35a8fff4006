using System;
using System.Security.Cryptography;
using System.Text;

namespace ABTest.Encryptor
{
	/// <summary>
	/// DES (CBC, PKCS7) over UTF-8 text, carried as base64. The 8-byte key and IV are bytes 0-7
	/// and 8-15 of the SHA-256 of the key string, so any key string works and the same string
	/// decrypts what it encrypted.
	/// </summary>
	public static class DESEncryption
	{
		public static string Encrypt(string text, string key)
		{
			using (var des = Create(key))
			using (var enc = des.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		/// <summary>
		/// On failure (not base64, wrong key) plain is empty, which the content readers take as
		/// "no downloaded copy" and fall back to the bundled table.
		/// </summary>
		public static bool TryDecrypt(string cipher, string key, out string plain)
		{
			try
			{
				using (var des = Create(key))
				using (var dec = des.CreateDecryptor())
				{
					byte[] data = Convert.FromBase64String(cipher);
					plain = Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
					return true;
				}
			}
			catch (FormatException)
			{
			}
			catch (CryptographicException)
			{
			}

			plain = string.Empty;
			return false;
		}

		private static DES Create(string key)
		{
			byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key));
			var des = DES.Create();
			des.Key = new ArraySegment<byte>(hash, 0, 8).ToArray();
			des.IV = new ArraySegment<byte>(hash, 8, 8).ToArray();
			return des;
		}
	}
}
