// Stand-in for the licence server client (it always refuses): the message texts the server answers with.
namespace Melraria
{
	public static class LicenseResultMessage
	{
		public const string Success = "License is valid";
		public const string ExceedConcurrentUseLimit = "Exceeded maximum number of concurrent users";
		public const string ExpiredLicense = "License has expired";
		public const string ErrorConnectingServer = "Error connecting to the license server";
		public const string LicenseDataNotFound = "License data not found";
		public const string MultipleEvaluation = "Evaluation license already used";
		public const string timeout = "License server timed out";
		public const string InvalidKey = "Invalid license key";
		public const string ExceedActivationLimit = "Exceeded maximum number of activations";
		public const string ErrorWritingKey = "Error writing license key";
		public const string MismatchedComputerId = "Mismatched computer ID";
		public const string InvalidDeviceToken = "Invalid device token";
	}
}
