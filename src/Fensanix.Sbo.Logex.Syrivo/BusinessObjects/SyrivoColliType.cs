namespace Fensanix.Sbo.Logex.Syrivo.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Syrivo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Syrivo Colli type object
    /// </summary>
    [SboTableDefinition(SyrivoColliTypeTable.NAME,  SyrivoColliTypeTable.DESCR, SboUserTableType.MasterData)]
    [SboUserDefinedObject(SyrivoColliTypeTable.NAME, SyrivoColliTypeTable.DESCR, CanCreateDefaultForm = true, CanFind = true)]
    public class SyrivoColliType
    {
        /// <summary>
        /// Gets or sets Code
        /// </summary>
        [SboColumnDefinition(SyrivoColliTypeTable.Columns.Code.NAME, SyrivoColliTypeTable.Columns.Code.DESCR, SyrivoColliTypeTable.Columns.Code.TYPE, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        [SboColumnDefinition(SyrivoColliTypeTable.Columns.Name.NAME, SyrivoColliTypeTable.Columns.Name.DESCR, SyrivoColliTypeTable.Columns.Name.TYPE, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
    }
}
