/*
 * License kinds; Install asks before overwriting the two floating kinds.
 */
namespace License
{
    public enum LicenseType
    {
        Invalid,
        Permanent,
        Permanent_Floating,
        Eval,
        Time,
        Time_Floating
    }
}
