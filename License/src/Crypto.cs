/*
 * Encrypts and decrypts strings with AES-256 in CBC mode with PKCS7 padding, giving and taking
 * Base64 text. Both methods derive the key and IV from the shared secret with PBKDF2
 * (Rfc2898DeriveBytes) over one fixed salt. The same secret therefore always gives the same key
 * and IV, and that is what lets text from EncryptStringAES be read back by DecryptStringAES. The
 * methods keep no state between calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace License
{
	public class Crypto
	{
		/// <summary>
		/// Shared by both methods; changing it makes every string encrypted earlier impossible to
		/// decrypt.
		/// </summary>
		private static readonly byte[] _salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");

		public static string EncryptStringAES(string plainText, string sharedSecret)
		{
			// An empty string is rejected like null, and both cases throw ArgumentNullException.
			if (string.IsNullOrEmpty(plainText))
			{
				throw new ArgumentNullException("plainText");
			}
			if (string.IsNullOrEmpty(sharedSecret))
			{
				throw new ArgumentNullException("sharedSecret");
			}
			string value = null;
			RijndaelManaged rijndaelManaged = null;
			try
			{
				Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(sharedSecret, Crypto._salt);
				rijndaelManaged = new RijndaelManaged();
				rijndaelManaged.KeySize = 256;
				rijndaelManaged.BlockSize = 128;
				rijndaelManaged.Padding = PaddingMode.PKCS7;
				rijndaelManaged.Mode = CipherMode.CBC;
				// GetBytes continues one derived stream, so the key takes the first 32 bytes
				// (256/8) and the IV the next 16 (128/8); both methods must request them in this
				// order.
				rijndaelManaged.Key = rfc2898DeriveBytes.GetBytes(rijndaelManaged.KeySize / 8);
				rijndaelManaged.IV = rfc2898DeriveBytes.GetBytes(rijndaelManaged.BlockSize / 8);
				ICryptoTransform transform = rijndaelManaged.CreateEncryptor(rijndaelManaged.Key, rijndaelManaged.IV);
				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
					{
						using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
						{
							streamWriter.Write(plainText);
						}
					}
					// Read only after the CryptoStream is disposed, because disposing writes the
					// final padded block; MemoryStream.ToArray still works on the closed stream.
					value = Convert.ToBase64String(memoryStream.ToArray());
				}
			}
			finally
			{
				if (rijndaelManaged != null)
				{
					// Runs even when encryption throws, releasing the algorithm object and its key
					// material.
					rijndaelManaged.Clear();
				}
			}
			return value;
		}
		public static string DecryptStringAES(string cipherText, string sharedSecret)
		{
			if (string.IsNullOrEmpty(cipherText))
			{
				throw new ArgumentNullException("cipherText");
			}
			if (string.IsNullOrEmpty(sharedSecret))
			{
				throw new ArgumentNullException("sharedSecret");
			}
			RijndaelManaged rijndaelManaged = null;
			try
			{
				Rfc2898DeriveBytes rfc2898DeriveBytes = new Rfc2898DeriveBytes(sharedSecret, Crypto._salt);
				rijndaelManaged = new RijndaelManaged();
				rijndaelManaged.KeySize = 256;
				rijndaelManaged.BlockSize = 128;
				rijndaelManaged.Padding = PaddingMode.PKCS7;
				rijndaelManaged.Mode = CipherMode.CBC;
				rijndaelManaged.Key = rfc2898DeriveBytes.GetBytes(rijndaelManaged.KeySize / 8);
				rijndaelManaged.IV = rfc2898DeriveBytes.GetBytes(rijndaelManaged.BlockSize / 8);
				ICryptoTransform transform = rijndaelManaged.CreateDecryptor(rijndaelManaged.Key, rijndaelManaged.IV);
				// Invalid Base64 throws FormatException here; a wrong secret usually surfaces as a
				// CryptographicException from the padding check while reading.
				using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(cipherText)))
				{
					using (CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Read))
					{
						using (StreamReader streamReader = new StreamReader(stream2))
						{
							// Returning from inside the usings still runs the finally block that
							// clears the algorithm.
							return streamReader.ReadToEnd();
						}
					}
				}
			}
			finally
			{
				if (rijndaelManaged != null)
				{
					rijndaelManaged.Clear();
				}
			}
		}
	}
}
