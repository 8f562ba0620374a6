/*
 * Maps a master-data user table of authorization definitions, keyed by code with a name, to a
 * findable user-defined object. CanDelete is false, and both columns are marked as not updatable.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_UAUT", "User Authorization Definitions Table", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_UAUT", "User Authorization Definitions Table", CanCreateDefaultForm = true, CanFind = true, CanDelete = false)]
    public class TordeniaUserAuthorization
    {
        /// <summary>
        /// CanBeUpdated is false on Code and on Name, so both keep the values they were given when
        /// the row was created.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false, IsPrimaryKey = true, CanBeUpdated=false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set;}

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false, CanBeUpdated = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Name { get; set;}
    }
}
