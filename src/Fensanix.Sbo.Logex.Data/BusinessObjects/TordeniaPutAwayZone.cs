/*
 * Maps the master-data user table @TORDENIA_PAZO for put-away zones and registers it as a
 * user-defined object with a default form, no enhanced form, and cancelling allowed.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Put away zone
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_PAZO", "Put away zone", CanCreateDefaultForm = true, EnableEnhancedForm = false, CanCancel = true)]
    [SboTableDefinition("@TORDENIA_PAZO", "Put away zone", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaPutAwayZone
    {

        /// <summary>
        /// Primary key in the table's own Code column, not a U_ user field.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Code { get; set; }

        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Name { get; set; }

        /// <summary>
        /// The object allows cancelling through CanCancel. This property exposes the stored
        /// Canceled flag as raw alpha text rather than a bool.
        /// </summary>
        [SboColumnDefinitionAttribute("Canceled", "Canceled", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Canceled { get; set; }        
    }
}
