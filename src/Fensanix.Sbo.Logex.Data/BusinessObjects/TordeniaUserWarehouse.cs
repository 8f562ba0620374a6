/*
 * Maps a master-data user table that assigns warehouses to users, one pair per primary-key row,
 * and exposes it as a user-defined object without the enhanced form. Both user columns are string
 * properties whose setters check the value's length before storing it, against the same limit
 * their column definition declares.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_UWHS", "Fensanix User Warehouses.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_UWHS", "Fensanix User Warehouses.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaUserWarehouse
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        private string m_userCode;
        /// <summary>
        /// The limit of 25 passed to Validate.IsWithinLength matches the column's fieldSize, and
        /// the check runs before the assignment.
        /// </summary>
        [SboColumnDefinition("U_UserCode", "User code", SboFieldType.Alpha, fieldSize: 25, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string UserCode
        {
            get { return m_userCode; }
            set { Validate.IsWithinLength(value, "UserCode", 25); m_userCode = value; }
        }

        private string m_sboWhsCode;
        /// <summary>
        /// The warehouse code is limited to 8 characters. This matches the column size, and the
        /// setter checks the value before it is stored.
        /// </summary>
        [SboColumnDefinition("U_SboWhsCode", "SBO Warehouse", SboFieldType.Alpha, fieldSize: 8, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string SboWhsCode
        {
            get { return m_sboWhsCode; }
            set { Validate.IsWithinLength(value, "SboWhsCode", 8); m_sboWhsCode = value; }
        }
    }
}
