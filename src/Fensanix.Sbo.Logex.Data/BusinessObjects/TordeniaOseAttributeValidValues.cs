/*
 * Declares a master-data user table and user-defined object, with a default form, that lists
 * allowed values for location attributes. Each row has a primary-key Code, a Name, the attribute
 * type it belongs to and a value of up to 254 characters. The class has no base type and no logic.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_OAVV", "Valid Values for Fensanix Location Attributes", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_OAVV", "Valid Values for Fensanix Location Attributes", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    public class TordeniaOseAttributeValidValues
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        [SboColumnDefinition("U_OseAttributeType", "OSE attribute type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_OSAT" )]
        [SboUserDefinedObjectField(true)]
        public string OseAttributeType { get; set; }

        [SboColumnDefinition("U_Value", "Value", SboFieldType.Alpha, 254, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string Value { get; set; }
    }
}
