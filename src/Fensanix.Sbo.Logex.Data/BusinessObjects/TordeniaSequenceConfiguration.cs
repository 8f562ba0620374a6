/*
 * Maps the master-data user table @TORDENIA_SECO and registers it as a findable user-defined
 * object with a default form. Each row holds a document type, a branch ID and an integer sequence
 * code alongside the standard Code and Name.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Sequence configuration
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_SECO", "Sequence configuration", CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition("@TORDENIA_SECO", "Sequence configuration", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaSequenceConfiguration
    {
        /// <summary>
        /// Primary key in the table's own Code column, not a U_ user field.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Code { get; set; }

        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Name { get; set; }

        /// <summary>
        /// Alpha user field U_DocumentType, limited to 20 characters by its column definition, so
        /// longer values exceed the defined size.
        /// </summary>
        [SboColumnDefinitionAttribute("U_DocumentType", "Document Type", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 20, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string DocumentType { get; set; }

        /// <summary>
        /// Branch and sequence code are integer Numeric user fields. Changing their column names in
        /// these attributes would point the mapping at different database fields.
        /// </summary>
        [SboColumnDefinitionAttribute("U_BranchID", "Branch ID", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public int BranchID { get; set; }

        [SboColumnDefinitionAttribute("U_SequenceCode", "Sequence Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public int SequenceCode { get; set; }
    }
}
