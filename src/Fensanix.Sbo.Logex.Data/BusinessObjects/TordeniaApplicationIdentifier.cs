using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects{
    /// <summary>
    /// Class representing an instance of @TORDENIA_APID table - Fensanix application identifiers.
    /// </summary>
    [SboTableDefinitionAttribute("@TORDENIA_APID", "Fensanix application identifiers.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_APID", "Fensanix application identifiers.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaApplicationIdentifier
    {
        /// <summary>
        /// Code
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Name { get; set; }

    }
}
