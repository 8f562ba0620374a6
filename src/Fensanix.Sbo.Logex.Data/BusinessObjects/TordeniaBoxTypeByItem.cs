/*
 * Maps an item to a box type for the automation system as a master-data user table, declared
 * entirely through attributes on its properties. Each property's column attribute gives the stored
 * column name, field type and size, and find support is enabled on the object. BoxType holds the
 * Code of a row in @TORDENIA_BTWA, which ties each item row to a box type there.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using SboFieldType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType;
using SboFieldSubType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Per item, the box type to use, with quantity, divider type and compartment number.
    /// </summary>
    [SboTableDefinition("@TORDENIA_BTIT", "Box type by item for WAS", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_BTIT", "Box type by item for WAS", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaBoxTypeByItem
    {
        /// <summary>
        /// Code is the primary key and a system column rather than a user field, which is why it
        /// has no U_ prefix, unlike the fields below.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Name { get; set; }

        [SboColumnDefinition("U_BoxType", "BoxType", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BTWA")]
        [SboUserDefinedObjectField(true, true)]
        public string BoxType { get; set; }

        /// <summary>
        /// No linked table is declared for ItemCode, so nothing in this declaration ties it to an
        /// item record.
        /// </summary>
        [SboColumnDefinition("U_ItemCode", "Item Code", SboFieldType.Alpha, 50, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true, true)]
        public string ItemCode { get; set; }

        /// <summary>
        /// Quantity is a float measurement field, so fractional amounts are kept.
        /// </summary>
        [SboColumnDefinition("U_Quantity", "Quantity", SboFieldType.Float, 0, SboFieldSubType.Measurement)]
        [SboUserDefinedObjectField(true)]
        public double Quantity { get; set; }

        /// <summary>
        /// Free text, up to 30 characters.
        /// </summary>
        [SboColumnDefinition("U_DividerType", "DividerType", SboFieldType.Alpha, 30, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true)]
        public string DividerType { get; set; }

        [SboColumnDefinition("U_CompartmentNr", "CompartmentNr", SboFieldType.Numeric, 0, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true)]
        public int CompartmentNr { get; set; }
    }
}
