/*
 * Declares the master-data table of box types for WAS, with Code as the primary key, a Name and a
 * mandatory compartment count. Unlike some sibling tables, its user-defined object also enables
 * Find.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using SboFieldType = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_BTWA", "Box type for WAS", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_BTWA", "Box type for WAS", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaBoxTypeWarehouseAutomation
    {
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// IsMandatory makes the compartment count required. The property is an int, so it holds 0
        /// until it is set and can never be null.
        /// </summary>
        [SboColumnDefinition("U_Compartments", "# Compartments", SboFieldType.Numeric, IsMandatory = true)]
        [SboUserDefinedObjectField(true)]
        public int NumberOfCompartments { get; set; }
    }
}
