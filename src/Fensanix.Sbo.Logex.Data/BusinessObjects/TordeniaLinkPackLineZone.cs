/*
 * Declares the master-data user table @TORDENIA_LPLZ, in which each row pairs a pack line code
 * with a zone code under its own Code key. Both link columns are mandatory user fields of up to 50
 * characters. Neither names a linked table, so in this declaration they are plain text, and
 * nothing here checks that a matching pack line or zone exists.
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
    /// Links a pack line to a zone; both codes are required on every row.
    /// </summary>
    [SboTableDefinition("@TORDENIA_LPLZ", "Link PackLine To Zone Table", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_LPLZ", "Link PackLine To Zone Table", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaLinkPackLineZone
    {
        /// <summary>
        /// Code is the row's own key and is separate from the pack line and zone codes. The same
        /// pack line can therefore appear on several rows with different zones, since no uniqueness
        /// on the pair is declared.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        [SboColumnDefinition("U_PackLineCode", "Code of the packline", SboFieldType.Alpha, 50, SboFieldSubType.None, IsUserField = true, IsMandatory = true)]
        [SboUserDefinedObjectField(true)]
        public string PackLineCode { get; set; }

        /// <summary>
        /// The ZoneCode column is exposed through the property named Zone.
        /// </summary>
        [SboColumnDefinition("U_ZoneCode", "Code of the zone", SboFieldType.Alpha, 50, SboFieldSubType.None, IsUserField = true, IsMandatory = true)]
        [SboUserDefinedObjectField(true)]
        public string Zone { get; set; }
    }
}
