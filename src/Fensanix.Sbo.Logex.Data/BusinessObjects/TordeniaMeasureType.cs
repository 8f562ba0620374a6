/*
 * Declares the Fensanix measure-type master table and its user-defined object, with Code and Name
 * as system columns and a default form enabled.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

    /// <summary>
    /// Master table whose Code column is flagged as the locatable key of the user-defined object.
    /// </summary>
    [SboTableDefinition("@TORDENIA_PMTY"
                        , "Fensanix measure types."
                        , SboUserTableType.MasterData
                        )]
    [SboUserDefinedObject("@TORDENIA_PMTY"
                            , "Fensanix measure types."
                            , CanCreateDefaultForm = true)]
    public class TordeniaMeasureType
    {
        [SboColumnDefinition("Code", "Measure type code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// Only the first flag is set, so Name appears on the default form but not in the find
        /// form, where Code alone is shown.
        /// </summary>
        [SboColumnDefinition("Name", "Measure type description", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }
    }
}
