/*
 * Maps a master-data user table that assigns item groups to users, one pair per primary-key row,
 * and exposes it as a user-defined object without the enhanced form. The user code setter checks
 * the value's length before storing it.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_UITB", "Fensanix User Item Groups.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_UITB", "Fensanix User Item Groups.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaUserItemGroup
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        private string m_userCode;
        /// <summary>
        /// The setter calls Validate.IsWithinLength with 25, the same size the column declares,
        /// before assigning the value. If the column size changes, this limit has to change with
        /// it.
        /// </summary>
        [SboColumnDefinition("U_UserCode", "User code", SboFieldType.Alpha, fieldSize: 25, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string UserCode
        {
            get { return m_userCode; }
            set { Validate.IsWithinLength(value, "UserCode", 25); m_userCode = value; }
        }

        private int m_itemGroupCode;
        /// <summary>
        /// The item group is a numeric column of size 5, and its setter stores the value without
        /// any check.
        /// </summary>
        [SboColumnDefinition("U_ItemGroupCode", "Item group", SboFieldType.Numeric, fieldSize: 5, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public int ItemGroupCode
        {
            get { return m_itemGroupCode; }
            set { m_itemGroupCode = value; }
        }
    }
}
