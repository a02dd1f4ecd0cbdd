/*
 * Holds one ConnectedSystem table row as ConnectedSystemProvider.Map reads it, plus lists of
 * organisations, positions, groups and users that AuthInfoProvider fills for one user's lookup.
 */
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class ConnectedSystem
    {
        public string SystemCode { get; set; }
        public string SystemChName { get; set; }
        public string ShortName { get; set; }
        public string SystemURL { get; set; }
        public bool Display { get; set; }
        public int OrderIndex { get; set; }
        public int SystemType { get; set; }
        public string RootDirectory { get; set; }
        /// <summary>
        /// Map leaves these four lists null.
        /// </summary>
        public List<Organization> Orgs { get; set; }
        public List<Position> Positions { get; set; }
        public List<Group> Groups { get; set; }
        public List<User> Users { get; set; }
    }
}
