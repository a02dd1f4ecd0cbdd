using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UpAttachment
    {
        public Guid ID { get; set; }
    }
}
