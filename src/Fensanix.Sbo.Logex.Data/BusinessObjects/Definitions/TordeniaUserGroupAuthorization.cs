using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    /// <summary>
    /// TORDENIA User group authorization class.
    /// </summary>
    [SboUserDefinedObject("@TORDENIA_UGAU", "Link Usergroup To Authorization Table",
        CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition("@TORDENIA_UGAU", "Link Usergroup To Authorization Table", SboUserTableType.MasterData)]
    public class TordeniaUserGroupAuthorization
    {
        /// <summary>
        /// Gets or sets user group code.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets user group name.
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets user group code.
        /// </summary>
        [SboColumnDefinition("U_UserGroupCode", "UserGroupCode", SboFieldType.Alpha, 50, SboFieldSubType.None,
            LinkedTable = "@TORDENIA_USGR")]
        [SboUserDefinedObjectField(true, true)]
        public string UserGroup { get; set; }

        /// <summary>
        /// Gets or sets user authorization code.
        /// </summary>
        [SboColumnDefinition("U_UserAuthCode", "UserAuthorizationCode", SboFieldType.Alpha, 50, SboFieldSubType.None,
            LinkedTable = "@TORDENIA_UAUT")]
        [SboUserDefinedObjectField(true, true)]
        public string Authorization { get; set; }

        /// <summary>
        /// Gets or sets authorization value.
        /// </summary>
        [SboColumnDefinition("U_Value", "Value", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "E",
            SboBOColumnConverterType = typeof(TordeniaUserGroupAuthorizationValueConvertor))]
        [SboUserDefinedObjectField(true, true)]
        public TordeniaUserGroupAuthorizationCodes Value { get; set; }
    }
}
