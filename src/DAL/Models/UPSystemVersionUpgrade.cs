/*
 * Records one system's upgrade to a version number: whether it completed, when, a message, and the
 * system's code, name, URL and root directory.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UPSystemVersionUpgrade
    {
        public int VersionNo { get; set; }
        public bool CompletedState { get; set; }
        public DateTime OptionTime { get; set; }
        public string Message { get; set; }
        public string SystemCode { get; set; }
        public string SystemName { get; set; }
        public string SysURL { get; set; }
        public string RootDirectory { get; set; }
    }
}
