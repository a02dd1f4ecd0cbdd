/*
 * Holds a text Content with a long ID and its CreateTime.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class SystemSetting
    {
        public long ID { get; set; }
        public string Content { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
