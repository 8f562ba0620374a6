/*
 * Describes a user by ID, code, superuser flag and group IDs.
 */
using System.Collections.Generic;

namespace Fensanix.Foundation.Data.Sbo.DataObjects
{
    public class UserInfo
    {
        public int UserID { get; set; }
        public string UserCode { get; set; }
        public bool IsSuperUser { get; set; }
        public List<int> UserGroupIDs { get; set; }

        /// <summary>
        /// The group list starts empty, so it is never null after construction.
        /// </summary>
        public UserInfo()
        {
            UserGroupIDs = new List<int>();
        }
    }
}
