using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects{
    /// <summary>
    /// Class representing an instance of @TORDENIA_ALLE table - Fensanix allergen types.
    /// </summary>
    [SboTableDefinitionAttribute("@TORDENIA_ALLE", "Fensanix allergen types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_ALLE", "Fensanix allergen types.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaAllergenType
    {
        /// <summary>
        /// Code
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Code { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String Name { get; set; }

    }
}
