// Stand-in for the licence server client: it always refuses. Nothing is ever installed, activated or registered.
using System;
using Newtonsoft.Json.Linq;

namespace Melraria
{
	public static class UnifiedLicense
	{
		public enum Software { Xtract3DCore }

		public static bool[] features = new bool[8];
		public static DateTime expiryDate = DateTime.MinValue;
		public static string token = "";
		public static string name = "";
		public static string key = "";
		public static string purpose = "";

		// No licence is ever loaded: the fields keep their initial values.
		public static void Init(Software software)
		{
		}

		public static string CheckInstallationLicense()
		{
			return LicenseResultMessage.LicenseDataNotFound;
		}

		public static string ActivateInstallationID(string licenseKey, string email)
		{
			return LicenseResultMessage.InvalidKey;
		}

		public static JObject RegisterDevice()
		{
			return new JObject { ["valid"] = false, ["error"] = "No network license is installed on this device" };
		}

		public static JObject ReleaseDevice()
		{
			return new JObject { ["valid"] = false, ["error"] = "This device holds no network license seat" };
		}

		// There is no device portal: nothing is opened.
		public static void GoToDevicePortal()
		{
		}

		// Nothing is ever installed, so there is nothing to remove.
		public static void Remove()
		{
		}
	}
}
