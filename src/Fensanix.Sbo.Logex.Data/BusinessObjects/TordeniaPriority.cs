using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Tordenia priority class.
    /// 
    /// </summary>
    [SboTableDefinition("@TORDENIA_PRIO", "Tordenia priority", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_PRIO", "Tordenia priority", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPriority
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [SboColumnDefinitionAttribute("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        [SboColumnDefinitionAttribute("U_TORDENIA_SEQU", "Sequence", SboFieldType.Numeric, IsMandatory = true)]
        [SboUserDefinedObjectField(true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets if this item is default.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_IDEF", "Is default?", SboFieldType.Alpha, 1, SboFieldSubType.None, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        [SboUserDefinedObjectField(true)]
        public bool IsDefault { get; set; }
    }
}
