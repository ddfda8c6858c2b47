/*
 * Holds the license record that LicenseCore fills, serializes to JSON with Json.NET and stores
 * encrypted.
 */
using System;

namespace License
{
	public class LicenseInfo
	{
		public string mToken;

		public string mFingerPrint;

		public string mEmail = "";

		public string mLicenseKey;

		public DateTime mLicenseDate;

		public DateTime mLicenseEnd;

		public LicenseType mLicenseType;

		public int mFeatures;

		public bool mExpired;

		public bool mUsedEval;

		public bool mIsActive;
	}
}
