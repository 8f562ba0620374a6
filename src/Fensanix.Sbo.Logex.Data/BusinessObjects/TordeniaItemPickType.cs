/*
 * Maps item pick types to a master-data user table and a matching user-defined object; each row
 * holds only a Code key and a Name, both built-in columns rather than user fields.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_IPIT", "Fensanix Item Pick types.", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_IPIT", "Fensanix Item Pick types.", CanCreateDefaultForm = true)]
    public class TordeniaItemPickType
    {
        /// <summary>
        /// Code is the primary key, so each pick type needs a distinct one.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true)]
        [SboUserDefinedObjectField(true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
    }
}
