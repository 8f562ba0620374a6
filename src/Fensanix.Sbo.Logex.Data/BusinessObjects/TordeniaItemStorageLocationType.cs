/*
 * Maps the master-data user table @TORDENIA_ISLT for item storage location types and registers it
 * as a user-defined object with a default form but without the enhanced form.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Item storage location type
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_ISLT", "Item storage location type", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    [SboTableDefinition("@TORDENIA_ISLT", "Item storage location type", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaItemStorageLocationType
    {
        /// <summary>
        /// Primary key, read from the table's own Code column rather than a U_ user field.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Code { get; set; }

        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Name { get; set; }

        /// <summary>
        /// Canceled is kept as the raw alpha value from the built-in column, not converted to a
        /// bool, so callers compare against the stored text.
        /// </summary>
        [SboColumnDefinitionAttribute("Canceled", "Canceled", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Canceled { get; set; }
    }
}
