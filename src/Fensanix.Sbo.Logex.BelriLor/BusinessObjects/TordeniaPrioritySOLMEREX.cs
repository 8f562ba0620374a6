/*
 * Adds two user fields to the priority master-data table @TORDENIA_PRIO: a flag for using the
 * priority on the pick-list robot for back orders, and an Easy WMS priority number.
 */
using System;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;

    /// <summary>
    /// This table name matches the LinkedTable of the Priority column on the pick-list type, so
    /// that column refers to rows of this table. EasyWMSPriority is a plain Int32 property that
    /// holds any assigned int as is, and its default of 5 comes from the column definition.
    /// </summary>
    [SboTableDefinition(
       "@TORDENIA_PRIO",
       "Tordenia priority",
       SboUserTableType.MasterData
   )]
    [SboUserDefinedObject("@TORDENIA_PRIO", "Tordenia priority", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaPrioritySOLMEREX : TordeniaPriority
    {
        /// <summary>
        /// Gets or sets the value of the  UseOnPickListRobotForBackOrder property.
        /// </summary>
        [SboColumnDefinition(
    "U_TORDENIA_SOLMEREX_URBO",
    "Use on pick list robot for back order",
    SboFieldType.Alpha,
    1,
    SboBOColumnConverterType = typeof(SboBooleanConvertor)
    )]
        [SboUserDefinedObjectField]
        public Boolean UseOnPickListRobotForBackOrder { get; set; }

        /// <summary>
    /// Gets or sets the value of the  Easy WMS Priority property.
    /// </summary>
    [SboColumnDefinition(
"U_TORDENIA_SOLMEREX_WMS",
"Easy WMS priority. From 0-10, 0 being the highest priority, default 5.",
SboFieldType.Numeric,
2,
SboFieldSubType.None,
IsMandatory = true,
DefaultValue = "5"
)]
    [SboUserDefinedObjectField]
    public Int32 EasyWMSPriority { get; set; }
    }
}
