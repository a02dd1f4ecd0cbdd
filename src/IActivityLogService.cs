/*
 * Contract for writing activity log entries, either as a built ActivityLog or from user, type, IP
 * and message text.
 */
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IActivityLogService
    {
        void Add(ActivityLog info);
        void AddLog(string userID, int logType, string loginIP, string message);
        void AddLog(string userID, int logType, string loginIP, string messageFormat, params string[] args);
    }
}
