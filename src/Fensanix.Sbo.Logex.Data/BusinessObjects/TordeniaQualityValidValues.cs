using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;


namespace Fensanix.Sbo.Logex.Data.BusinessObjects{
    /// <summary>
    /// Class representing an instance of @TORDENIA_QUVV table - Fensanix quality valid values.
    /// </summary>
    [SboTableDefinitionAttribute("@TORDENIA_QUVV", "Fensanix quality valid values.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_QUVV", "Fensanix quality valid values.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaQualityValidValues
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

        /// <summary>
        /// Quality type
        /// </summary>
        [SboColumnDefinition("U_QualityType", "Quality type", SboFieldType.Alpha, 50, LinkedTable = "@TORDENIA_QUTY")]
        [SboUserDefinedObjectField(showInDefaultForm: true)]
        public String QualityType { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [SboColumnDefinition("U_Value", "Value", SboFieldType.Alpha, 254)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public String Value { get; set; }

        /// <summary>
        /// Sequence
        /// </summary>
        [SboColumnDefinition("U_Sequence", "Sequence", SboFieldType.Numeric, 11)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public int Sequence { get; set; }

    }
}
