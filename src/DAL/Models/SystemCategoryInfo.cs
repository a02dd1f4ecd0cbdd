/*
 * A category node: ParentSystemCategoryId points upward and ChildList holds nested categories, so
 * a tree can be built.
 */
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class SystemCategoryInfo
    {
        public int SystemCategoryId { get; set; }
        public string SystemCategoryName { get; set; }
        public int ParentSystemCategoryId { get; set; }
        public List<SystemCategoryInfo> ChildList { get; set; }
    }
}
