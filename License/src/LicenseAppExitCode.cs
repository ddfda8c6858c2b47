/*
 * Exit codes for the license app: Failed is 0 and Success is 1.
 */
namespace License
{
    public enum LicenseAppExitCode
    {
        Failed = 0,
        Success = 1
    }
}
