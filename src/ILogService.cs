/*
 * Contract exposing a single read that returns every Log record.
 */
using ZALNERA.SSO.Management.DAL.Models;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface ILogService
    {
        IEnumerable<Log> GetLogs();
    }
}
