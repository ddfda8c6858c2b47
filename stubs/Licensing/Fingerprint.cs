// Stand-in for the licence server client (it always refuses): this machine's fingerprint.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Melraria
{
	public class Fingerprint
	{
		public string Value()
		{
			return Value_v3();
		}

		public static string Value_v3()
		{
			using (var sha = SHA256.Create())
			{
				var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + Environment.UserName));
				return BitConverter.ToString(hash, 0, 16).Replace("-", "");
			}
		}
	}
}
