using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.IxneTor.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.IxneTor.BusinessObjects
{
    /// <summary>
    /// Class representing the TORDENIA_EVBERA_PLLC user table.
    /// </summary>
    [SboTableDefinition(TordeniaLinkPicklistLineHeatCodesTable.NAME, TordeniaLinkPicklistLineHeatCodesTable.DESCR,SboUserTableType.MasterData)]
    [SboUserDefinedObject(TordeniaLinkPicklistLineHeatCodesTable.NAME, TordeniaLinkPicklistLineHeatCodesTable.DESCR, CanCreateDefaultForm = true, CanDelete = true)]
    public class TordeniaLinkPicklistLineHeatCodes : SboUserTableMDGeneral
    {
        /// <summary>
        /// Gets or sets the primary key.
        /// </summary>
        /// <value>
        /// The primary key.
        /// </value>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public string Code { get; set; }

        /// <summary>Gets or sets the picklist document entry.</summary>
        /// <value>The picklist document entry.</value>
        [SboColumnDefinition(TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistDocEntry.NAME,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistDocEntry.DESCR,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistDocEntry.TYPE,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistDocEntry.SIZE,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistDocEntry.SUB_TYPE)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public int PicklistDocEntry { get; set; }

        /// <summary>Gets or sets the picklist line number.</summary>
        /// <value>The picklist line number.</value>
        [SboColumnDefinition(TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistLineNum.NAME,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistLineNum.DESCR,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistLineNum.TYPE,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistLineNum.SIZE,
            TordeniaLinkPicklistLineHeatCodesTable.Columns.PicklistLineNum.SUB_TYPE)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public int LineNum { get; set; }

        /// <summary>
        /// Gets or sets the heat code.
        /// </summary>
        /// <value>
        /// The heat code.
        /// </value>
        [SboColumnDefinition(TordeniaLinkPicklistLineHeatCodesTable.Columns.HeatCode.NAME, TordeniaLinkPicklistLineHeatCodesTable.Columns.HeatCode.DESCR, TordeniaLinkPicklistLineHeatCodesTable.Columns.HeatCode.TYPE, TordeniaLinkPicklistLineHeatCodesTable.Columns.HeatCode.SIZE, TordeniaLinkPicklistLineHeatCodesTable.Columns.HeatCode.SUB_TYPE)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public string HeatCode { get; set; }

        /// <summary>
        /// Gets or sets Supervisor envolved.
        /// </summary>
        /// <value>
        /// The super visor.
        /// </value>
        [SboColumnDefinition(TordeniaLinkPicklistLineHeatCodesTable.Columns.SuperVisor.NAME, TordeniaLinkPicklistLineHeatCodesTable.Columns.SuperVisor.DESCR, TordeniaLinkPicklistLineHeatCodesTable.Columns.SuperVisor.TYPE, TordeniaLinkPicklistLineHeatCodesTable.Columns.SuperVisor.SIZE, TordeniaLinkPicklistLineHeatCodesTable.Columns.SuperVisor.SUB_TYPE)]
        [SboUserDefinedObjectField(showInDefaultForm: true, showInFindForm: true)]
        public int SuperVisor { get; set; }
    }
}
