/*
 * Declares the master-data table of allowed values for batch attributes. Each row has its own Code
 * and Name, names its attribute type in BatchAttributeType and keeps the allowed text in Value.
 * BatchAttributeType is not a key column, so several rows can share one type and give it a list of
 * choices.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TordeniaBatchAttributeValidValues class.
    /// </summary>
    [SboTableDefinition("@TORDENIA_BAVV", "Fensanix batch attribute valid values.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_BAVV", "Fensanix batch attribute valid values.", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaBatchAttributeValidValues
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey=true)]
        [SboUserDefinedObjectField(true)]
        public String Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        [SboColumnDefinition("U_BatchAttributeType", "Batch attribute type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BATT")]
        [SboUserDefinedObjectField(true)]
        public String BatchAttributeType { get; set; }

        [SboColumnDefinition("U_Value", "Value", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public String Value { get; set; }
    }
}
