using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions
{
    [SboTableDefinition("@TORDENIA_PAR_PRRQ", "Fensanix pick list robot - requirements.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_PAR_PRRQ", "Fensanix pick list robot - requirements.", CanCreateDefaultForm = true, CanFind = true, EnableEnhancedForm = false)]
    public class TordeniaPickListRobotRequirements
    {
        /// <summary>
        /// Weekday flags are one-character text columns mapped to bool through SboBooleanConvertor.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Friday", "Friday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType=typeof(SboBooleanConvertor))]
        public bool Friday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Monday", "Monday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Monday { get; set; }
        /// <summary>
        /// Store warehouse code, up to 50 characters.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_TordeniaWhsCode", "PDMX Warehouse (store)", SboFieldType.RB_TEXT, 50, SboFieldSubType.NONE)]
        public string TordeniaWhsCode { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Saturday", "Saturday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Saturday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Sunday", "Sunday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Sunday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Thursday", "Thursday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Thursday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Tuesday", "Tuesday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Tuesday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Wednesday", "Wednesday", SboFieldType.RB_TEXT, 1, SboFieldSubType.NONE, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Wednesday { get; set; }

        /// <summary>
        /// The table's primary key is the standard Code column, not a user field, so it has no U_
        /// prefix.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("Code", "Code", SboFieldType.RB_TEXT, IsUserField = false, IsPrimaryKey = true)]
        public string Code { get; set; }
    }
}
