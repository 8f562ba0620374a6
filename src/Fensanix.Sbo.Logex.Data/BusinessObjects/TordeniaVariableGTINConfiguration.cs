/*
 * Defines the master data user table @TORDENIA_VGTC and registers it as a user-defined object with
 * a default form but no enhanced form. The column attributes on each property give the stored
 * name, type and size that the attribute-driven framework uses to map the table. Each row pairs a
 * prefix with the position, length and decimal scale of a variable numeric part, plus a value
 * purpose taken from another user table.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Fensanix variable GTIN configuration
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_VGTC", "Fensanix variable GTIN configuration", CanCreateDefaultForm = true, EnableEnhancedForm = false)]
    [SboTableDefinition("@TORDENIA_VGTC", "Fensanix variable GTIN configuration", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaVariableGTINConfiguration
    {

        /// <summary>
        /// Code is the built-in key column, so it has no U_ prefix and must be unique per
        /// configuration row.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Code { get; set; }

        /// <summary>
        /// Name is a built-in column rather than a user field, so it carries no U_ prefix and no
        /// explicit size.
        /// </summary>
        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = false)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public string Name { get; set; }


        /// <summary>
        /// Prefix holds up to 14 characters.
        /// </summary>
        [SboColumnDefinitionAttribute("U_Prefix", "Prefix", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 14, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Prefix { get; set; }

        /// <summary>
        /// Start index and length choose the variable part of the code; for example start 8, length
        /// 5 takes five characters from the eighth.
        /// </summary>
        [SboColumnDefinitionAttribute("U_StartIndex", "Start Index Variable Part", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 11, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public int StartIndexVariablePart { get; set; }

        /// <summary>
        /// Length is an integer column, so an unset value reads back as zero characters rather than
        /// null.
        /// </summary>
        [SboColumnDefinitionAttribute("U_Length", "Length Variable Part", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 11, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public int LengthVariablePart { get; set; }

        /// <summary>
        /// Number of decimals places the decimal point in the variable part; for example digits
        /// 01250 with 2 decimals give 12.50.
        /// </summary>
        [SboColumnDefinitionAttribute("U_Decimals", "# Decimals", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 11, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public int NumberOfDecimals { get; set; }

        [SboColumnDefinitionAttribute("U_ValuePurpose", "Value purpose (AI)", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, 50, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None, LinkedTable = "@TORDENIA_APID")]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string ValuePurpose { get; set; }
    }
}
