/*
 * Declares the table and user-defined object that pair a production line with a logistic carrier
 * item, with a default form and find enabled. All names, descriptions, types and sizes come from
 * constants in TordeniaLinkLogisticCarrierProdLineDefMilarex, so changing a column means editing
 * that definition class rather than this file. Code and Name are the table's built-in columns,
 * marked as not user fields. The two remaining properties are nullable user fields whose size is
 * taken from the definition class.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects
{
    /// <summary>
    /// Each property maps by its attribute to the column of the same NAME in the definition class,
    /// not by property name.
    /// </summary>
    [SboUserDefinedObject(TordeniaLinkLogisticCarrierProdLineDefMilarex.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.DESCR, CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition(TordeniaLinkLogisticCarrierProdLineDefMilarex.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.DESCR, SboUserTableType.NoObject)]
    public class TordeniaLinkLogisticCarrierProductionLineMilarex
    {
        /// <summary>
        /// Required built-in key column. It is the only property here that passes a second true to
        /// SboUserDefinedObjectField, which is the same pattern the live loading table uses for its
        /// Code.
        /// </summary>
        [SboColumnDefinition(TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Code.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Code.DESCR, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Code.TYPE, CanBeNull = false, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        /// <summary>
        /// Required built-in column with IsUserField false, so it keeps the plain column name that
        /// the definition class supplies.
        /// </summary>
        [SboColumnDefinition(TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Name.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Name.DESCR, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.Name.TYPE, CanBeNull = false, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Stores the production line code despite the property name.
        /// </summary>
        [SboColumnDefinition(TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.ProductionLineCode.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.ProductionLineCode.DESCR,
                          TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.ProductionLineCode.TYPE, CanBeNull = true, FieldSize = TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.ProductionLineCode.SIZE)]
        [SboUserDefinedObjectField(true)]
        public string SboWarehouseCode { get; set; }

        /// <summary>
        /// Stores the logistic carrier item code despite the property name.
        /// </summary>
        [SboColumnDefinition(TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.LogisticCarrierCode.NAME, TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.LogisticCarrierCode.DESCR, 
                          TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.LogisticCarrierCode.TYPE, CanBeNull = true, FieldSize = TordeniaLinkLogisticCarrierProdLineDefMilarex.Columns.LogisticCarrierCode.SIZE)]
        [SboUserDefinedObjectField(true)]
        public string DockCode { get; set; }
    }
}
