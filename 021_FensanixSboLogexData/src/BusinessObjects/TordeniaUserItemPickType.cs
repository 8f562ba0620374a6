using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_UIPT", "Fensanix User Item pick types.", SboUserTableType.DocHeader)]
    [SboUserDefinedObject("@TORDENIA_UIPT", "Fensanix User Item pick types.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaUserItemPickType
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        private string m_userCode;
        [SboColumnDefinition("U_UserCode", "User code", SboFieldType.Alpha, size: 25, subType: SboFieldSubType.NONE)]
        [SboUserDefinedObjectField(true, true)]
        public string UserCode
        {
            get { return m_userCode; }
            set { Validate.IsWithinLength(value, "UserCode", 25); m_userCode = value; }
        }

        private string m_itemPickType;
        [SboColumnDefinition("U_ItemPickType", "Item Pick type", SboFieldType.Alpha, size: 50, subType: SboFieldSubType.NONE, LinkedTable = "@TORDENIA_IPIT")]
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
        [SboColumnDefinition("U_ItmPickTypeProp", "ItemPickType Property", SboFieldType.Alpha, size: 1, subType: SboFieldSubType.NONE, SboBOColumnConverterType = typeof(TordeniaItemPickTypePropertyConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaItemPickTypeProperty ItemPickTypeProperty
        {
            get { return m_itemPickTypeProperty; }
            set { m_itemPickTypeProperty = value; }
        }
    }
}
