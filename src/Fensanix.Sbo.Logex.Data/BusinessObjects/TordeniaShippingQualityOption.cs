/*
 * Declares the shipping quality option master-data table, a Code and a Name, whose user-defined
 * object enables the default form, Find and Delete.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_SQOP", "Shipping quality option.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_SQOP", "Shipping quality option.", CanCreateDefaultForm = true, CanFind = true, CanDelete = true)]
    public class TordeniaShippingQualityOption
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        /// <summary>
        /// The second argument gives this Name column the label Description rather than Name.
        /// </summary>
        [SboColumnDefinition("Name", "Description", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
    }
}
