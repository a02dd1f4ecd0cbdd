using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class LogProvider : ProviderBase
    {
        public List<Log> GetAll()
        {
            throw new NotImplementedException();
        }

        public void Add(Log info)
        {
            throw new NotImplementedException();
        }

        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            throw new NotImplementedException();
        }

        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, string byUserID, int fromItem, int toItem, out int itemCount)
        {
            throw new NotImplementedException();
        }
    }
}
