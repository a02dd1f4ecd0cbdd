/*
 * Add inserts one ActivityLog row, passing each property as a named parameter to Execute.
 */
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class ActivityLogProvider : ProviderBase
    {
        public void Add(ActivityLog info)
        {
            // Id is taken from the model, not generated by this insert.
            Execute("INSERT INTO [ActivityLog] ([Id], [LogTime], [UserID], [LogType], [Message], [LoginIP]) VALUES (@Id, @LogTime, @UserID, @LogType, @Message, @LoginIP)",
                "@Id", info.Id, "@LogTime", info.LogTime, "@UserID", info.UserID, "@LogType", info.LogType, "@Message", info.Message, "@LoginIP", info.LoginIP);
        }
    }
}
