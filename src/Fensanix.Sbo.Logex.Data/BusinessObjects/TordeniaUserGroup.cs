/*
 * Maps a master-data user table of user groups, each with a code and a name, to a user-defined
 * object that has a default form and can be searched.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_USGR", "User group for TORDENIA", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_USGR", "User group for TORDENIA", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaUserGroup
    {
        /// <summary>
        /// Code is the built-in primary key. Its object-field attribute passes a second true
        /// argument, while Name passes only one.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField=false, IsPrimaryKey=true)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }
        
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
    }
}
