/*
 * Maps the master-data user table @TORDENIA_CSST for container shipping statuses and registers it
 * as a user-defined object with a default form and find enabled. Each row pairs a Code and Name
 * with an integer sequence.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Container shipping status
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_CSST", "Container shipping status", CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition("@TORDENIA_CSST", "Container shipping status", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaContainerShippingStatus
    {
        /// <summary>
        /// Primary key, read from the table's own Code column rather than a U_ user field.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Code { get; set; }

        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Name { get; set; }

        /// <summary>
        /// Stored in the user field U_Sequence. The attribute sets that column, not the property
        /// name, so renaming the property leaves the stored data in place.
        /// </summary>
        [SboColumnDefinitionAttribute("U_Sequence", "Sequence", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public int Sequence { get; set; }
    }
}
