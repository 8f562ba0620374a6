/*
 * Declares the live loading type table and its user-defined object only through attributes.
 * Program.cs passes this type to the updater for both, and TordeniaItemMilarex links its item
 * field to the same table name.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects
{
    /// <summary>
    /// Live loading type master data; item field U_TORDENIA_KF_LLTY is linked to this table.
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_KF_LLTY", "Live loading types", CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition("@TORDENIA_KF_LLTY", "Live loading types", SboUserTableType.NoObject)]
    public class TordeniaLiveLoadingMilarex
    {
        /// <summary>
        /// Code and Name are marked IsUserField = false and cannot be null; Code is the only
        /// property given a second true flag in SboUserDefinedObjectField.
        /// </summary>
        [SboColumnDefinition("Code", "Live loading code", SboFieldType.Alpha, CanBeNull = false, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Live loading name", SboFieldType.Alpha, CanBeNull = false, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// The bool is stored in a one-character alpha column through SboBooleanConvertor and
        /// cannot be null.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_KF_3PL", "Is 3PL", SboFieldType.Alpha, SboBOColumnConverterType = typeof(SboBooleanConvertor),
                         CanBeNull = false, FieldSize = 1)]
        [SboUserDefinedObjectField(true)]
        public bool Is3PL { get; set; }

        /// <summary>
        /// The warehouse code may be null and is capped at 8 characters, while the dock code below
        /// allows 50.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_KF_WHSC", "Sbo warehouse code",
                          SboFieldType.Alpha, CanBeNull = true, FieldSize = 8)]
        [SboUserDefinedObjectField(true)]
        public string SboWarehouseCode { get; set; }

        [SboColumnDefinition("U_TORDENIA_KF_DC", "Dock code",
                          SboFieldType.Alpha, CanBeNull = true, FieldSize = 50)]
        [SboUserDefinedObjectField(true)]
        public string DockCode { get; set; }

    }
}
