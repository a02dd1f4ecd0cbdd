/*
 * Numbers four log event kinds explicitly from 1, so none equals 0.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public enum LogType
    {
        LoginSucceeded = 1,
        LoginFailed = 2,
        PasswordModified = 3,
        PasswordResetted = 4
    }
}
