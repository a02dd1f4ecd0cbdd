using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UPSystemUpgrade
    {
        public int VersionNo { get; set; }
        public int UpTimeID { get; set; }
        public int TaskType { get; set; }
        public bool IsOpen { get; set; }
        /// <summary>
        /// Whether the upgrade has been carried out.
        /// </summary>
        public bool Flness { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
