/*
 * Outcomes of a license operation. LicenseForm.PopupLicenseResultMessage turns each one into a
 * message, staying silent for Success and LicenseNotExist, and the install handler handles
 * LicenseConcurrentUseLimitExceeded separately.
 */
namespace License
{
    public enum LicenseResult
    {
        Success,
        ExpiredLicense,
        InvalidLicense,
        DecryptionFailed,
        NoInternetConnection,
        MultiAttemptsToEval,
        LicenseNotExist,
        LicenseFailedByException,
        LicenseFailedFromServer,
        SavingKeyFailed,
        LicenseTimeout,
        LicenseCancel,
        LicenseAppFailed,
        LicenseActivationLimitExceeded,
        LicenseConcurrentUseLimitExceeded,
        MismatchedComputerId,
        InvalidDeviceToken
    }
}
