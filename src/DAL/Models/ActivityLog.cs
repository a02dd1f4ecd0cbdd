/*
 * Holds one activity log entry; ActivityLogProvider.Add writes all six properties into same-named
 * ActivityLog columns.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class ActivityLog
    {
        public Guid Id { get; set; }
        public DateTime LogTime { get; set; }
        public string UserID { get; set; }
        public int LogType { get; set; }
        public string Message { get; set; }
        public string LoginIP { get; set; }
    }
}
