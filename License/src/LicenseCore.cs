/*
 * Tracks the application's license state, trying the unified licensing service first and a legacy
 * scheme second. Load falls back to legacy only when the unified check finds no license data, and
 * InstallLicense falls back only when the unified result is InvalidLicense. Legacy activation
 * posts a form to an activation server, then Save stores mLicense as JSON, AES-encrypted with the
 * machine fingerprint, in the registry. Legacy loading reads that value, or a file named after the
 * fingerprint, and DecryptLicense checks its dates. mLicense, mStatus and mIsNetwork are shared by
 * every path and read by Licensed, IsNetwork, LType and the LicenseInfo text. AddToLog needs the
 * list that only Load creates, so Load should run before the install methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Melraria;

namespace License
{
	public class LicenseCore
	{
		/// <summary>
		/// Compared exactly, case included, with the server's "error" field.
		/// </summary>
		public const string LICENSE_SERVER_EXCEED_ACTIVATIONS = "Exceeded maximum number of activations";

		public const string LICENSE_SERVER_INVALID_LICENSE_KEY = "Invalid License Key";

		/// <summary>
		/// Its Value() is both the AES secret and the legacy file name, so a stored license can
		/// only be read where this value is the same.
		/// </summary>
		private static readonly Fingerprint fp = new Fingerprint();

		/// <summary>
		/// InstallLicense_Legacy indexes this by the numeric value of LicenseType to choose the
		/// product_id it sends, so the order here must follow the enum.
		/// </summary>
		private readonly string[] TypeHeader = new string[4]
		{
			"",
			"JALLAREN",
			"X3DE",
			"X3DT"
		};

		/// <summary>
		/// Ends in a backslash so the fingerprint can be appended directly as a file name.
		/// </summary>
		public string mConfigPath;

		private const string mRegistryKey = "Software\\Melraria\\Xtract3D\\";

		public LicenseInfo mLicense;

		private bool mStatus;

		private bool mIsNetwork;

		/// <summary>
		/// Static, so every instance shares one log list; Load replaces it.
		/// </summary>
		public static List<string> mLogs { get; set; }

		public List<string> Logs => mLogs;

		public static void AddToLog(string message)
		{
			mLogs.Add(message);
		}

		public LicenseCore()
		{
			// Composed as CommonApplicationData plus "\Publisher\Software\", both names taken from
			// the settings.
			mConfigPath =
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
				$"\\{License.Properties.Settings.Default.Publisher_Name}\\{License.Properties.Settings.Default.Software_Name}\\";
			mLicense = new LicenseInfo
			{
				mLicenseType = LicenseType.Invalid
			};
			mStatus = false;
			// Runs before any other UnifiedLicense call this class makes.
			UnifiedLicense.Init(UnifiedLicense.Software.Xtract3DCore);
		}

		public bool CheckWebConnection()
		{
			try
			{
				var httpWebRequest =
					(HttpWebRequest)WebRequest.Create(new Uri("https://www.activation-server.example/"));
				// 5000 ms; a timeout, or an error status that makes GetResponse throw, ends in the
				// catch and gives false.
				httpWebRequest.Timeout = 5000;
				httpWebRequest.Method = "POST";
				httpWebRequest.ContentType = "application/x-www-form-urlencoded";
				var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
				var isOk = httpWebResponse.StatusCode == HttpStatusCode.OK;
				httpWebResponse.Close();
				return isOk;
			}
			catch
			{
				return false;
			}
		}

		public LicenseResult InstallLicense(string aEmail, string aLicense)
		{
			var licenseResult = InstallLicense_Unified(aEmail, aLicense);
			// Only InvalidLicense retries through the legacy path; any other unified failure, such
			// as NoInternetConnection, is returned as it is.
			switch (licenseResult)
			{
				case LicenseResult.Success:
					return LicenseResult.Success;
				case LicenseResult.InvalidLicense:
					return InstallLicense_Legacy(aEmail, aLicense);
			}

			return licenseResult;
		}

		public LicenseResult InstallLicense_Unified(string aEmail, string aLicense)
		{
			var licenseResultMessage = UnifiedLicense.ActivateInstallationID(aLicense, aEmail);
			// mIsNetwork is only ever set to true, here and in Load_Unified, and is never cleared.
			if (UnifiedLicense.features[7])
			{
				mIsNetwork = true;
			}

			AddToLog("Activating Installation: " + licenseResultMessage);
			// A concurrent-use overrun still fills mLicense and sets mStatus, but the returned
			// result is LicenseConcurrentUseLimitExceeded.
			if (licenseResultMessage.Equals(LicenseResultMessage.Success) ||
			    licenseResultMessage.Equals(LicenseResultMessage.ExceedConcurrentUseLimit))
			{
				// An expiry of DateTime.MinValue means the license has no end date, so it is
				// Permanent.
				var flag = UnifiedLicense.expiryDate != DateTime.MinValue;
				var isNetwork = UnifiedLicense.features[7];

				mLicense.mEmail = aEmail;
				mLicense.mFeatures = 0;
				mLicense.mExpired = false;
				mLicense.mFingerPrint = Melraria.Fingerprint.Value_v3();
				mLicense.mLicenseEnd = UnifiedLicense.expiryDate;
				mLicense.mLicenseType = flag ? LicenseType.Time : LicenseType.Permanent;

				mLicense.mToken = UnifiedLicense.token;
				mStatus = true;
				if (isNetwork)
				{
					mLicense.mLicenseType = mLicense.mLicenseType == LicenseType.Time
						? LicenseType.Time_Floating
						: LicenseType.Permanent_Floating;
				}

				// Checked after the floating conversion, so a demo license always ends as Eval.
				if (UnifiedLicense.purpose.Equals("demo"))
				{
					mLicense.mLicenseType = LicenseType.Eval;
				}
			}
			else
			{
				mLicense.mLicenseType = LicenseType.Invalid;
				// Only an expired failure is marked expired; every other failure just becomes
				// Invalid.
				mLicense.mExpired = licenseResultMessage.Equals(LicenseResultMessage.ExpiredLicense);
			}

			return MessageToResultConversion(licenseResultMessage);
		}


		public LicenseResult InstallLicense_Legacy(string aEmail, string aLicense)
		{
			AddToLog("(Install) Try Legacy");
			if (!CheckWebConnection())
			{
				return LicenseResult.NoInternetConnection;
			}

			var webRequest = WebRequest.Create("https://www.activation-server.example/");
			webRequest.Method = "POST";
			// Runs after the connection check, so an offline machine gets NoInternetConnection
			// even for a malformed key.
			var typeToActivate = ParseLicenseType(aLicense);
			if (typeToActivate == LicenseType.Invalid)
			{
				return LicenseResult.InvalidLicense;
			}

			// mUsedEval comes from the license already held in mLicense.
			if (mLicense.mUsedEval && typeToActivate == LicenseType.Eval)
			{
				return LicenseResult.MultiAttemptsToEval;
			}

			// Body reads as
			// "wc-api=software-api&request=activation&email=E&license_key=K&product_id=P".
			var s = ActivateRequest(aEmail, aLicense, TypeHeader[(int)typeToActivate]);
			var bytes = Encoding.UTF8.GetBytes(s);
			webRequest.ContentType = "application/x-www-form-urlencoded";
			webRequest.ContentLength = bytes.Length;
			try
			{
				var requestStream = webRequest.GetRequestStream();
				requestStream.Write(bytes, 0, bytes.Length);
				requestStream.Close();
				var response = webRequest.GetResponse();
				var responseStream = response.GetResponseStream();
				var streamReader = new StreamReader(responseStream);
				var str = streamReader.ReadToEnd();
				streamReader.Close();
				responseStream.Close();
				response.Close();
				var jobject = JObject.Parse(str);
				var text = (string)jobject["error"];
				// The cast throws if "activated" is missing, which ends in
				// LicenseFailedByException.
				var flag = (bool)jobject["activated"];
				var text2 = (string)jobject["message"];
				if (flag)
				{
					mLicense.mEmail = aEmail;
					mLicense.mFingerPrint = fp.Value();
					mLicense.mLicenseKey = aLicense;
					mLicense.mLicenseDate = DateTime.Now;
					mLicense.mLicenseType = typeToActivate;
					mLicense.mFeatures = 0;
					mLicense.mExpired = false;
					mLicense.mUsedEval = false;
					if (typeToActivate == LicenseType.Eval)
					{
						mLicense.mUsedEval = true;
					}

					// Days taken from the key; a Permanent key gives 0, so its end date is the
					// moment of activation.
					var num = ParseLicenseLength(aLicense);
					mLicense.mLicenseEnd = DateTime.Now.AddDays(num);
					var licenseResult = Save();
					if (licenseResult == LicenseResult.Success)
					{
						// The unified record is dropped only after the legacy record has been
						// written.
						UnifiedLicense.Remove();
					}

					return licenseResult;
				}

				if (LICENSE_SERVER_EXCEED_ACTIVATIONS.Equals(text))
				{
					return LicenseResult.LicenseActivationLimitExceeded;
				}

				if (LICENSE_SERVER_INVALID_LICENSE_KEY.Equals(text))
				{
					return LicenseResult.InvalidLicense;
				}

				return LicenseResult.LicenseFailedFromServer;
			}
			catch
			{
				// Catches network, JSON parsing and cast failures alike.
				return LicenseResult.LicenseFailedByException;
			}
		}

		public LicenseResult UninstallLicense()
		{
			if (mIsNetwork)
			{
				// A floating seat is released before the local record is removed.
				UnifiedLicense.ReleaseDevice();
			}

			UnifiedLicense.Remove();
			return LicenseResult.Success;
		}

		private LicenseResult DecryptLicense(string aLicense)
		{
			// Decryption and deserialization errors are not caught here and propagate out through
			// Load.
			var json = Crypto.DecryptStringAES(aLicense, fp.Value());
			mLicense = JsonConvert.DeserializeObject<LicenseInfo>(json);
			// Permanent returns before any expiry or date check.
			if (mLicense.mLicenseType == LicenseType.Permanent)
			{
				mStatus = true;
				return LicenseResult.Success;
			}

			if (mLicense.mExpired)
			{
				return LicenseResult.ExpiredLicense;
			}

			if (mLicense.mLicenseType == LicenseType.Eval ||
			    mLicense.mLicenseType == LicenseType.Time)
			{
				var now = DateTime.Now;
				// If the end date has passed, the license is marked expired and saved, so later
				// loads stop at the mExpired check above.
				if (now > mLicense.mLicenseEnd)
				{
					mLicense.mExpired = true;
					Save();
					return LicenseResult.ExpiredLicense;
				}

				// A start date later than now, as after the clock is set back, also counts as
				// expired.
				if (mLicense.mLicenseDate > now || mLicense.mExpired)
				{
					return LicenseResult.ExpiredLicense;
				}

				// Exactly equal to the end date falls through to InvalidLicense, as do floating
				// types.
				if (now < mLicense.mLicenseEnd)
				{
					mStatus = true;
					return LicenseResult.Success;
				}
			}

			return LicenseResult.InvalidLicense;
		}

		public LicenseResult Load()
		{
			var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			const string xtract3DFolderPath = @"/Melraria/Xtract3D";

			if (!Directory.Exists(appDataPath + xtract3DFolderPath))
			{
				// Create Melraria folder
				Directory.CreateDirectory(appDataPath + xtract3DFolderPath.Substring(0, xtract3DFolderPath.LastIndexOf('/')));
				// Create Xtract3D folder
				Directory.CreateDirectory(appDataPath + xtract3DFolderPath);
			}

			// The log restarts with every Load.
			mLogs = new List<string>();
			var result = Load_Unified();
			// The legacy store is read only when the unified check reports no license data.
			if (result != LicenseResult.LicenseNotExist)
			{
				return result;
			}

			return Load_Legacy();
		}

		public LicenseResult Load_Unified()
		{
			mStatus = false;
			var message = UnifiedLicense.CheckInstallationLicense();

			AddToLog("(Load) Check License: " + message);
			if (UnifiedLicense.features[7])
			{
				mIsNetwork = true;
			}

			// A connection error or an expired license still copies the unified data into
			// mLicense, but only Success and ExceedConcurrentUseLimit set mStatus, and only
			// Success sets mIsActive.
			if (message.Equals(LicenseResultMessage.Success) ||
			    message.Equals(LicenseResultMessage.ExceedConcurrentUseLimit) ||
			    message.Equals(LicenseResultMessage.ErrorConnectingServer) ||
			    message.Equals(LicenseResultMessage.ExpiredLicense))
			{
				mLicense.mEmail = UnifiedLicense.name;
				mLicense.mLicenseKey = UnifiedLicense.key;
				mLicense.mFeatures = 0;
				mLicense.mExpired = message.Equals(LicenseResultMessage.ExpiredLicense);
				mLicense.mLicenseEnd = UnifiedLicense.expiryDate;
				mLicense.mToken = UnifiedLicense.token;
				mLicense.mLicenseType = UnifiedLicense.expiryDate != DateTime.MinValue
					? LicenseType.Time
					: LicenseType.Permanent;

				mLicense.mIsActive = message.Equals(LicenseResultMessage.Success);
				mStatus = message.Equals(LicenseResultMessage.Success) ||
				          message.Equals(LicenseResultMessage.ExceedConcurrentUseLimit);
				if (mIsNetwork)
				{
					mLicense.mLicenseType = mLicense.mLicenseType == LicenseType.Time
						? LicenseType.Time_Floating
						: LicenseType.Permanent_Floating;
				}

				if (UnifiedLicense.purpose.Equals("demo"))
				{
					mLicense.mLicenseType = LicenseType.Eval;
				}

				// Applied last, so it overrides both the floating and the demo type.
				if (message.Equals(LicenseResultMessage.ExpiredLicense))
				{
					mLicense.mLicenseType = LicenseType.Invalid;
				}
			}
			else
			{
				mLicense.mLicenseType = LicenseType.Invalid;
			}

			return MessageToResultConversion(message);
		}

		public LicenseResult Load_Legacy()
		{
			AddToLog("(Load) Try Legacy");
			var path = mConfigPath + fp.Value();
			mStatus = false;
			using (var registryKey = Registry.LocalMachine.OpenSubKey("Software\\Melraria\\Xtract3D\\"))
			{
				// A registry value takes precedence over the file.
				if (registryKey != null && registryKey.GetValue("key") != null)
				{
					var aLicense = (string)registryKey.GetValue("key");
					return DecryptLicense(aLicense);
				}

				if (File.Exists(path))
				{
					var aLicense2 = File.ReadAllText(mConfigPath + fp.Value());
					return DecryptLicense(aLicense2);
				}

				return LicenseResult.LicenseNotExist;
			}
		}

		public LicenseResult Save()
		{
			// Serialization and encryption sit outside the try, so their exceptions propagate
			// instead of giving SavingKeyFailed.
			var value = Crypto.EncryptStringAES(JsonConvert.SerializeObject(mLicense), fp.Value());
			try
			{
				using (Registry.LocalMachine.OpenSubKey("Software\\Melraria\\Xtract3D\\", true))
				{
					// CreateSubKey opens or creates a writable key; any failure writing under
					// LocalMachine returns SavingKeyFailed.
					Registry.LocalMachine.CreateSubKey("Software\\Melraria\\Xtract3D\\").SetValue("key", value);
				}
			}
			catch
			{
				return LicenseResult.SavingKeyFailed;
			}

			return LicenseResult.Success;
		}

		public string LicenseInfo
		{
			get
			{
				// Checks run in order: unlicensed, expired Eval or Time, licensed text, then
				// floating text while not licensed. An expired Time license gives "Expired" plus
				// its end date.
				if (!Licensed && mLicense.mLicenseType == LicenseType.Invalid)
				{
					return "Unlicensed";
				}

				if (mLicense.mLicenseType == LicenseType.Eval ||
				    mLicense.mLicenseType == LicenseType.Time)
				{
					if (mLicense.mExpired)
					{
						return "Expired " + mLicense.mLicenseEnd.ToShortDateString();
					}
				}

				if (Licensed)
				{
					var text = "Licensed: ";
					if (mLicense.mLicenseType == LicenseType.Permanent)
					{
						text += "Permanent";
					}
					else if (mLicense.mLicenseType == LicenseType.Permanent_Floating)
					{
						text += "Permanent(Floating)";
					}
					else if (mLicense.mLicenseType == LicenseType.Eval)
					{
						text += "Eval";
					}
					else if (mLicense.mLicenseType == LicenseType.Time)
					{
						text += "Timed";
					}
					else if (mLicense.mLicenseType == LicenseType.Time_Floating)
					{
						text += "Timed(Floating)";
					}

					if (mLicense.mLicenseType == LicenseType.Eval ||
					    mLicense.mLicenseType == LicenseType.Time ||
					    mLicense.mLicenseType == LicenseType.Time_Floating)
					{
						text = text + " " + mLicense.mLicenseEnd.ToShortDateString();
					}

					return text;
				}

				// Reached only when not Licensed; a floating license whose check failed, e.g. on a
				// server connection error, still shows its type.
				if (mLicense.mLicenseType == LicenseType.Permanent_Floating ||
				    mLicense.mLicenseType == LicenseType.Time_Floating)
				{
					var text2 = "Licensed: ";
					if (mLicense.mLicenseType == LicenseType.Permanent_Floating)
					{
						text2 += "Permanent(Floating)";
					}
					else if (mLicense.mLicenseType == LicenseType.Time_Floating)
					{
						text2 += "Timed(Floating)";
					}

					if (mLicense.mLicenseType == LicenseType.Time_Floating)
					{
						text2 = text2 + " " + mLicense.mLicenseEnd.ToShortDateString();
					}

					return text2;
				}

				// For example an Eval or Time type that is neither licensed nor expired.
				return "Unknown";
			}
		}

		public bool Licensed => mStatus;

		public bool IsNetwork => mIsNetwork;

		/// <summary>
		/// mLicense can be replaced by deserialization in DecryptLicense.
		/// </summary>
		public LicenseType LType => mLicense == null ? LicenseType.Invalid : mLicense.mLicenseType;

		private int ParseLicenseLength(string aLicense)
		{
			var licenseType = ParseLicenseType(aLicense);
			if (licenseType == LicenseType.Eval || licenseType == LicenseType.Time)
			{
				// Skips the first five characters and reads up to the next dash: "X3DT-30-REST"
				// gives "30-REST", dash at 2, result 30. A missing dash or non-numeric text
				// throws.
				var text = aLicense.Substring(5);
				var num = text.IndexOf('-');
				return int.Parse(text.Remove(num));
			}

			return 0;
		}

		private LicenseType ParseLicenseType(string aLicense)
		{
			// Keys must start with "X3" before any header is compared.
			if (!aLicense.StartsWith("X3"))
			{
				return LicenseType.Invalid;
			}

			if (aLicense.StartsWith(TypeHeader[1]))
			{
				return LicenseType.Permanent;
			}

			if (aLicense.StartsWith(TypeHeader[3]))
			{
				return LicenseType.Eval;
			}

			if (aLicense.StartsWith(TypeHeader[4]))
			{
				return LicenseType.Time;
			}

			return LicenseType.Invalid;
		}

		private string BaseRequest(string aRequest)
		{
			return "wc-api=software-api&request=" + aRequest;
		}

		private string ActivateRequest(string aEmail, string aLicenseKey, string aProductId)
		{
			return BaseRequest("activation") + "&email=" + aEmail + "&license_key=" + aLicenseKey + "&product_id=" +
			       aProductId;
		}

		/// <summary>
		/// Compares against the LicenseResultMessage values in turn; any message not listed gives
		/// LicenseFailedByException.
		/// </summary>
		private LicenseResult MessageToResultConversion(string message)
		{
			if (message.Equals(LicenseResultMessage.Success))
			{
				return LicenseResult.Success;
			}

			if (message.Equals(LicenseResultMessage.ExceedConcurrentUseLimit))
			{
				return LicenseResult.LicenseConcurrentUseLimitExceeded;
			}

			if (message.Equals(LicenseResultMessage.ExpiredLicense))
			{
				return LicenseResult.ExpiredLicense;
			}

			if (message.Equals(LicenseResultMessage.ErrorConnectingServer))
			{
				return LicenseResult.NoInternetConnection;
			}

			if (message.Equals(LicenseResultMessage.LicenseDataNotFound))
			{
				return LicenseResult.LicenseNotExist;
			}

			if (message.Equals(LicenseResultMessage.MultipleEvaluation))
			{
				return LicenseResult.MultiAttemptsToEval;
			}

			if (message.Equals(LicenseResultMessage.timeout))
			{
				return LicenseResult.LicenseTimeout;
			}

			if (message.Equals(LicenseResultMessage.InvalidKey))
			{
				return LicenseResult.InvalidLicense;
			}

			if (message.Equals(LicenseResultMessage.ExceedActivationLimit))
			{
				return LicenseResult.LicenseActivationLimitExceeded;
			}

			if (message.Equals(LicenseResultMessage.ErrorWritingKey))
			{
				return LicenseResult.SavingKeyFailed;
			}

			if (message.Equals(LicenseResultMessage.MismatchedComputerId))
			{
				return LicenseResult.MismatchedComputerId;
			}

			if (message.Equals(LicenseResultMessage.InvalidDeviceToken))
			{
				return LicenseResult.InvalidDeviceToken;
			}

			return LicenseResult.LicenseFailedByException;
		}
	}
}
