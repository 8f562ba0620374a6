/*
 * Maps a user code to an item pick type and a pick type property, kept as rows of the
 * @TORDENIA_UIPT master data table and exposed as a user-defined object with a default form and
 * the enhanced form off. Both string setters check length before storing, while the enum property
 * relies on its convertor.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_UIPT", "Fensanix User Item pick types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_UIPT", "Fensanix User Item pick types.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaUserItemPickType
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        private string m_userCode;
        [SboColumnDefinition("U_UserCode", "User code", SboFieldType.Alpha, fieldSize: 25, fieldSubType: SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string UserCode
        {
            get { return m_userCode; }
            // Rejects values over 25 characters through Validate.IsWithinLength, the same as the
            // column size, so an overlong code fails here rather than on write; keep both numbers
            // in step.
            set { Validate.IsWithinLength(value, "UserCode", 25); m_userCode = value; }
        }

        private string m_itemPickType;
        [SboColumnDefinition("U_ItemPickType", "Item Pick type", SboFieldType.Alpha, fieldSize: 50, fieldSubType: SboFieldSubType.None, LinkedTable = "@TORDENIA_IPIT")]
        [SboUserDefinedObjectField(true, true)]
        public string ItemPickType
        {
            get { return m_itemPickType; }
            set { Validate.IsWithinLength(value, "ItemPickType", 50); m_itemPickType = value; }
        }

        private TordeniaItemPickTypeProperty m_itemPickTypeProperty;
        /// <summary>
        /// One character column mapped to the enum by TordeniaItemPickTypePropertyConvertor.
        /// </summary>
        [SboColumnDefinition("U_ItmPickTypeProp", "ItemPickType Property", SboFieldType.Alpha, fieldSize: 1, fieldSubType: SboFieldSubType.None, SboBOColumnConverterType = typeof(TordeniaItemPickTypePropertyConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaItemPickTypeProperty ItemPickTypeProperty
        {
            get { return m_itemPickTypeProperty; }
            // No validation here; the value's stored form depends only on the convertor.
            set { m_itemPickTypeProperty = value; }
        }
    }
}
