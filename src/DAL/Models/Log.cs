/*
 * Holds one log entry with user, time, SystemCode, LoginIP, AuthNum, AuthToke, AuthMAC, an integer
 * LogType and a message.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Log
    {
        public Guid LogID { get; set; }
        public string UserID { get; set; }
        public DateTime LogTime { get; set; }
        public string SystemCode { get; set; }
        public string LoginIP { get; set; }
        public string AuthNum { get; set; }
        public string AuthToke { get; set; }
        public string AuthMAC { get; set; }
        public int LogType { get; set; }
        public string Message { get; set; }
    }
}
