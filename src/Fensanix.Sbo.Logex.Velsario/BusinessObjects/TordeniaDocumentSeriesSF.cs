/*
 * Maps one row of the document-series master-data user table, whose name and description come from
 * TordeniaDocumentSeriesSFTable. The class attributes describe both the table and the user-defined
 * object, with a default form. The setup program passes this type to the user-table provider and
 * then, in a later transaction, to the user-object provider. Each property takes its column name,
 * type, size and subtype from the constants class, is declared non-nullable, and is flagged as an
 * object field.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Velsario.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Velsario.BusinessObjects
{
    [SboUserDefinedObject(TordeniaDocumentSeriesSFTable.NAME, TordeniaDocumentSeriesSFTable.DESCR, CanCreateDefaultForm = true)]
    [SboTableDefinition(TordeniaDocumentSeriesSFTable.NAME, TordeniaDocumentSeriesSFTable.DESCR, SboUserTableType.MasterData)]
    public class TordeniaDocumentSeriesSF : SboUserTableMDGeneral
    {
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition(TordeniaDocumentSeriesSFTable.Columns.CardCode.NAME, TordeniaDocumentSeriesSFTable.Columns.CardCode.DESCR, TordeniaDocumentSeriesSFTable.Columns.CardCode.TYPE, TordeniaDocumentSeriesSFTable.Columns.CardCode.SIZE, TordeniaDocumentSeriesSFTable.Columns.CardCode.SUB_TYPE, CanBeNull = false)]
        public string CardCode
        { get; set; }

        /// <summary>
        /// The column is Numeric with size 11 and is held here as int.
        /// </summary>
        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition(TordeniaDocumentSeriesSFTable.Columns.Series.NAME, TordeniaDocumentSeriesSFTable.Columns.Series.DESCR, TordeniaDocumentSeriesSFTable.Columns.Series.TYPE, TordeniaDocumentSeriesSFTable.Columns.Series.SIZE, TordeniaDocumentSeriesSFTable.Columns.Series.SUB_TYPE, CanBeNull = false)]
        public int Series
        { get; set; }

        [SboUserDefinedObjectField(true)]
        [SboColumnDefinition(TordeniaDocumentSeriesSFTable.Columns.DocObjectCodeEx.NAME, TordeniaDocumentSeriesSFTable.Columns.DocObjectCodeEx.DESCR, TordeniaDocumentSeriesSFTable.Columns.DocObjectCodeEx.TYPE, TordeniaDocumentSeriesSFTable.Columns.DocObjectCodeEx.SIZE, TordeniaDocumentSeriesSFTable.Columns.DocObjectCodeEx.SUB_TYPE, CanBeNull = false)]
        public string DocObjectCodeEx
        { get; set; }
    
    }
}
