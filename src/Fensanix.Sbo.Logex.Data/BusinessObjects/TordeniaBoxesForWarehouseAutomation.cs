/*
 * Declares the master-data user table @TORDENIA_BFWA, in which each row is one box keyed by Code
 * and linked to a box type in @TORDENIA_BTWA. The class holds no logic: its column and
 * user-defined-object attributes describe the stored columns, and find support is enabled on the
 * object.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Assigns a box, by Code, to a box type for the automation system.
    /// </summary>
    [SboTableDefinition("@TORDENIA_BFWA", "Box for WAS", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_BFWA", "Box for WAS", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaBoxesForWarehouseAutomation
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        [SboColumnDefinition("U_BoxType", "BoxType", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_BTWA")]
        [SboUserDefinedObjectField(true)]
        public string BoxType { get; set; }
    }
}
