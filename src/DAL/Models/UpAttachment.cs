/*
 * An attachment's file name and target path under a Guid ID, with an IsDeleted flag.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UpAttachment
    {
        public Guid ID { get; set; }
        public string FileName { get; set; }
        public string TargetPath { get; set; }
        public bool IsDeleted { get; set; }
    }
}
