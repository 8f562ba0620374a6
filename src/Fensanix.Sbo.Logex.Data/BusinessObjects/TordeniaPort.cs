/*
 * Maps the master-data user table @TORDENIA_PORT and registers it as a findable user-defined
 * object with a default form. Each port carries a normal and an express lead time, both in whole
 * days.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Port
    /// 
    /// Code    Name    Normal lead time (in days)  Express lead time (in days)
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_PORT", "Port", CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition("@TORDENIA_PORT", "Port", Foundation.Data.Sbo.BusinessObjects.Definitions.SboUserTableType.MasterData)]
    public class TordeniaPort
    {
        /// <summary>
        /// Primary key, mapped to the table's own Code column rather than a U_ user field.
        /// </summary>
        [SboColumnDefinitionAttribute("Code", "Code", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Code { get; set; }

        [SboColumnDefinitionAttribute("Name", "Name", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectFieldAttribute(true, true)]
        public string Name { get; set; }

        /// <summary>
        /// The stored column is U_NormLeadTimeInDays. The attribute sets it, not the property name,
        /// so renaming the property leaves the stored data in place.
        /// </summary>
        [SboColumnDefinitionAttribute("U_NormLeadTimeInDays", "Normal Lead time (in days)", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public int NormalLeadTimeInDays { get; set; }

        /// <summary>
        /// Same mapping rule as the normal lead time, with the column U_ExprLeadTimeInDays.
        /// </summary>
        [SboColumnDefinitionAttribute("U_ExprLeadTimeInDays", "Express Lead time (in days)", Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Numeric, 0, Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None)]
        [SboUserDefinedObjectFieldAttribute(true)]
        public int ExpressLeadTimeInDays { get; set; }
    }
}
