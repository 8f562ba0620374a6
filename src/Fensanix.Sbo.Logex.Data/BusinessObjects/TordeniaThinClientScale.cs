/*
 * Maps a master-data user table, derived from SboUserTableMDGeneral, with one row for each pairing
 * of a thin client with a scale definition. ParentCode holds the thin client's code, and
 * ScaleDefCode points at a row in the scale definition table. The object allows deletion so that a
 * pairing can be removed.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Defines the weighing scales enabled for a specific thin client
    /// </summary>
    [SboTableDefinition("@TORDENIA_TCSC", "Defines the weighing scales available to a specific thin-client", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_TCSC", "Defines the weighing scales available to a specific thin-client", CanCreateDefaultForm = true, CanDelete = true)]
    public class TordeniaThinClientScale : SboUserTableMDGeneral
    {
        /// <summary>
        /// Name is a built-in column of up to 100 characters. Its object-field attribute passes
        /// false, unlike the two user fields below.
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, fieldSize: 100, fieldSubType: SboFieldSubType.None, IsUserField = false)]
        [SboUserDefinedObjectField(false)]
        public string Name { get; set; }

        /// <summary>
        /// This holds the owning thin client's code as a 50-character user field. No linked table
        /// is declared for it.
        /// </summary>
        [SboColumnDefinition("U_ParentCode", "Thin Client code", SboFieldType.Alpha, fieldSize: 50, fieldSubType: SboFieldSubType.None, IsUserField = true)]
        [SboUserDefinedObjectField(true)]
        public string ParentCode { get; set; }

        [SboColumnDefinition("U_ScaleDefCode", "Scale Def. code", SboFieldType.Alpha, fieldSize: 50, fieldSubType: SboFieldSubType.None, IsUserField = true, LinkedTable = "@TORDENIA_SCLD")]
        [SboUserDefinedObjectField(true)]
        public string ScaleDefCode { get; set; }
    }
}
