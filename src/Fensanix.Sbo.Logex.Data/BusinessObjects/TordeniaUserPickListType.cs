namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Business Object for Fensanix user picklist types.
    /// </summary>
    [SboTableDefinition("@TORDENIA_UPLT", "Fensanix User PickList types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_UPLT", "Fensanix User PickList types.", CanCreateDefaultForm = true)]
    public class TordeniaUserPickListType
    {
        #region fields

        /// <summary>
        /// Both values are checked against their column widths in the setters below: 25 for the
        /// user code and 50 for the picklist type.
        /// </summary>
        private string m_userCode, m_pickListType;
        #endregion

        #region properties
        /// <summary>
        /// The code of the row.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        /// <summary>
        /// The user code.
        /// </summary>
        [SboColumnDefinition("U_UserCode", "User code", SboFieldType.Alpha, 25)]
        [SboUserDefinedObjectField(true, true)] 
        public string UserCode 
        {
            get
            {
                return m_userCode;
            }
            set
            {
                // Rejects values longer than the 25 characters of U_UserCode, so an overlong code
                // fails here before it reaches the database.
                Validate.IsWithinLength(value, "UserCode", 25);
                m_userCode = value;
            }
        }

        /// <summary>
        /// The picklist type.
        /// </summary>
        [SboColumnDefinition("U_PickListType", "PickList type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_PLTY")]
        [SboUserDefinedObjectField(true, true)] 
        public string PickListType 
        {
            get
            {
                return m_pickListType;
            }
            set
            {
                // The limit of 50 matches the width of U_PickListType and of the linked @TORDENIA_PLTY
                // code it refers to.
                Validate.IsWithinLength(value, "PickListType", 50);
                m_pickListType = value;
            }
        }
        #endregion
    }
}
