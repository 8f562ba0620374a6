/*
 * Maps a master-data user table, exposed as a user-defined object, to a plain class that says on
 * which weekdays cycle counting may run alongside one kind of other operation. Each weekday flag
 * is stored in its own one-character alpha column, and the operation type is also stored in a
 * one-character column. Each of these columns names a converter type on its attribute, which the
 * attribute-driven data layer uses between the stored character and the bool or enum property. The
 * class holds no logic, so the attributes alone define the table schema and the object's fields.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The table and the object use the same name, and a default form is created for the object
    /// with the enhanced form turned off.
    /// </summary>
    [SboTableDefinition("@TORDENIA_COOF", "Fensanix Cycle count - other operations filter.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_COOF", "Fensanix Cycle count - other operations filter.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaCycleCountDuringOtherOperationsByDayFilter
    {
        /// <summary>
        /// Code is a built-in column rather than a user field, and it is the primary key that
        /// identifies one filter row.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        /// <summary>
        /// Each weekday column is one alpha character wide and is read into a bool through
        /// SboBooleanConvertor; the same layout is repeated for all seven days.
        /// </summary>
        [SboColumnDefinition("U_Monday", "Monday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Monday { get; set; }

        [SboColumnDefinition("U_Tuesday", "Tuesday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Tuesday { get; set; }
        [SboColumnDefinition("U_Wednesday", "Wednesday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Wednesday { get; set; }

        [SboColumnDefinition("U_Thursday", "Thursday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Thursday { get; set; }

        [SboColumnDefinition("U_Friday", "Friday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Friday { get; set; }

        [SboColumnDefinition("U_Saturday", "Saturday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Saturday { get; set; }

        [SboColumnDefinition("U_Sunday", "Sunday", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool Sunday { get; set; }

        /// <summary>
        /// The operation type column is a single alpha character that
        /// TordeniaOtherOperationForCycleCountTypeConvertor maps to the enum. It is the only field
        /// in this class that passes a second true argument to SboUserDefinedObjectField.
        /// </summary>
        [SboColumnDefinition("U_OtherOperationType", "OtherOperationTypeForCycleCount", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(TordeniaOtherOperationForCycleCountTypeConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaOtherOperationForCycleCountType OtherOperationForCycleCountType { get; set; }
    }
}
