/*
 * Maps one row of the pick list robot requirements master data table onto a class whose attributes
 * carry the table and column definitions. The class-level attributes give the table name,
 * description and master data type. They also register the table as a user-defined object with a
 * default form and find enabled, and with the enhanced form disabled. Each property gives its
 * column name, type and size, and every property is marked with SboUserDefinedObjectField(true).
 * Code is flagged as the primary key rather than a user field.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions
{
    /// <summary>
    /// The table name and description are written as literals rather than as references to
    /// TordeniaPickListRobotRequirementsTable.NAME and DESCR, so the two must be kept equal by
    /// hand.
    /// </summary>
    [SboTableDefinition("@TORDENIA_PAR_PRRQ", "Fensanix pick list robot - requirements.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_PAR_PRRQ", "Fensanix pick list robot - requirements.", CanCreateDefaultForm = true, CanFind = true, EnableEnhancedForm = false)]
    public class TordeniaPickListRobotRequirements
    {
        /// <summary>
        /// Weekday flags are one-character text columns mapped to bool through SboBooleanConvertor.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Friday", "Friday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType=typeof(SboBooleanConvertor))]
        public bool Friday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Monday", "Monday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Monday { get; set; }
        /// <summary>
        /// Store warehouse code, up to 50 characters.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_TordeniaWhsCode", "PDMX Warehouse (store)", SboFieldType.Alpha, 50, SboFieldSubType.None)]
        public string TordeniaWhsCode { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Saturday", "Saturday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Saturday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Sunday", "Sunday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Sunday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Thursday", "Thursday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Thursday { get; set; }
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Tuesday", "Tuesday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Tuesday { get; set; }
        /// <summary>
        /// Like the other weekday properties, this one has no initializer beyond bool's default of
        /// false, so a newly constructed object starts with every day unset.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("U_Wednesday", "Wednesday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Wednesday { get; set; }

        /// <summary>
        /// The table's primary key is the standard Code column, not a user field, so it has no U_
        /// prefix.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        public string Code { get; set; }
    }
}
