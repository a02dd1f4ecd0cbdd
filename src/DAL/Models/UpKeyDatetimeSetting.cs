/*
 * A switchable setting for a running date with an HourStart to HourEnd window, recording when and
 * by whom it was created.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UpKeyDatetimeSetting
    {
        public int ID { get; set; }
        public bool IsOpen { get; set; }
        public DateTime RunningDate { get; set; }
        public int HourStart { get; set; }
        public int HourEnd { get; set; }
        public DateTime CreateTime { get; set; }
        public string CreateUserID { get; set; }
        public string CreateUserName { get; set; }
    }
}
