using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    ///     All the table- and column names to the production order master data
    /// </summary>
    public class TordeniaProductionOrderTable
    {
        #region Public Constants

        /// <summary>
        ///     Table name
        /// </summary>
        public const string NAME = "OWOR";


        /// <summary>
        ///     All the column names to the production order master data
        /// </summary>
        public class Columns
        {
            /// <summary>
            ///     Production Order Number
            /// </summary>
            public class DocEntry
            {
                /// <summary>Column name</summary>
                public const string NAME = "DocEntry";
            }


            /// <summary>
            /// 36 characters, the same size as BatchNumber2. Keep both sizes equal so either batch
            /// value fits in the other field. The purchase delivery line stores batches under
            /// different names (U_TORDENIA_BATC and U_TORDENIA_BAT2), so these names are not shared with that
            /// table.
            /// </summary>
            public static class BatchNumber
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BTCH";

                /// <summary>Column description</summary>
                public const string DESCR = "Batch Number";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 36;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            /// Second batch value for the order, with the same type and size as BatchNumber; change
            /// the two together.
            /// </summary>
            public static class BatchNumber2
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BTC2";

                /// <summary>Column description</summary>
                public const string DESCR = "Batch Number 2";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 36;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            /// Date column with no SIZE or SUB_TYPE constant. Code that reads those members for
            /// every column cannot handle this class the same way. The purchase delivery line uses
            /// the same field name U_TORDENIA_BBDT.
            /// </summary>
            public static class BestBeforeDate
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_BBDT";

                /// <summary>Column description</summary>
                public const string DESCR = "Best before date";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Date;

                #endregion
            }


            /// <summary>
            ///     Partner Code
            /// </summary>
            public static class CardCode
            {
                /// <summary>Column name</summary>
                public const string NAME = "CardCode";
            }


            /// <summary>
            ///     Comments
            /// </summary>
            public static class Comments
            {
                /// <summary>Column name</summary>
                public const string NAME = "Comments";
            }


            /// <summary>
            ///     Completed Quantity
            /// </summary>
            public static class CompletedQuantity
            {
                /// <summary>Column name</summary>
                public const string NAME = "CmpltQty";
            }


            /// <summary>
            /// Numeric column with no SIZE or SUB_TYPE. It is the only one besides NrOfProdBatches
            /// and ProdBatchSize that also defines a LONG_DESCR.
            /// </summary>
            public static class CurrentProductionBatch
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_CUPB";

                /// <summary>Column description</summary>
                public const string DESCR = "Current Prod. batch";

                /// <summary>Column long description</summary>
                public const string LONG_DESCR = "The current production batch";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                #endregion
            }


            /// <summary>
            ///     Production Order Number
            /// </summary>
            public static class DocNum
            {
                /// <summary>Column name</summary>
                public const string NAME = "DocNum";
            }


            /// <summary>
            ///     Due Date
            /// </summary>
            public static class DueDate
            {
                /// <summary>Column name</summary>
                public const string NAME = "DueDate";
            }


            /// <summary>
            ///     Item No.
            /// </summary>
            public static class ItemCode
            {
                /// <summary>Column name</summary>
                public const string NAME = "ItemCode";
            }


            /// <summary>
            /// Numeric with a size of 3. This is the only numeric column in this table that defines
            /// a size; the other numeric columns leave it out.
            /// </summary>
            public static class NrOfProdBatches
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_NRPB";

                /// <summary>Column description</summary>
                public const string DESCR = "Prod. batches";

                /// <summary>Column long description</summary>
                public const string LONG_DESCR = "The number of production batches";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                /// <summary>Column size</summary>
                public const int SIZE = 3;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            /// Column of the order table itself, not a user field, so only its name is defined
            /// here.
            /// </summary>
            public static class OriginAbs
            {
                /// <summary>Column name</summary>
                public const string NAME = "OriginAbs";
            }


            /// <summary>
            ///     Sales Order Number
            /// </summary>
            public static class OriginNum
            {
                /// <summary>Column name</summary>
                public const string NAME = "OriginNum";
            }


            /// <summary>
            ///     Production Order Origin
            /// </summary>
            public static class OriginType
            {
                /// <summary>Column name</summary>
                public const string NAME = "OriginType";
            }


            /// <summary>
            /// Numeric link to the parent order, stored next to ParentProductionOrderDocNum
            /// (U_TORDENIA_PPRN). Write both when setting a parent so the two values describe the same
            /// order.
            /// </summary>
            public static class ParentProductionOrder
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PPRD";

                /// <summary>Column description</summary>
                public const string DESCR = "Parent Production Order";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                #endregion
            }


            /// <summary>
            /// Holds the parent's document number, while U_TORDENIA_PPRD holds the parent itself. Both
            /// are numeric and have no size.
            /// </summary>
            public static class ParentProductionOrderDocNum
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PPRN";

                /// <summary>Column description</summary>
                public const string DESCR = "Parent Production Order DocNum";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                #endregion
            }


            /// <summary>
            /// Same field name and linked table as PickListType on the business partner table, but
            /// with a different description ("Tordenia pick list type").
            /// </summary>
            public static class PickListType
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PLTY";

                /// <summary>Column description</summary>
                public const string DESCR = "Tordenia pick list type";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 50;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Table name, to which the column is linked</summary>
                public const string LINKED_TABLE = "@TORDENIA_PLTY";

                #endregion
            }


            /// <summary>
            ///     Planned Quantity
            /// </summary>
            public static class PlannedQuantity
            {
                /// <summary>Column name</summary>
                public const string NAME = "PlannedQty";
            }


            /// <summary>
            /// Float column with a quantity subtype and a size of 0. For this type, the size is
            /// left at 0 and the subtype carries the meaning.
            /// </summary>
            public static class ProdBatchSize
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PBSZ";

                /// <summary>Column description</summary>
                public const string DESCR = "Prod. batch size";

                /// <summary>Column long description</summary>
                public const string LONG_DESCR = "The size of a production batch";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Float;

                /// <summary>Column size</summary>
                public const int SIZE = 0;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;

                #endregion
            }


            /// <summary>
            /// Alpha column of 50 characters with no default value. An order can exist with this
            /// field left empty.
            /// </summary>
            public static class ProductionLineCode
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PLCD";

                /// <summary>Column description</summary>
                public const string DESCR = "Prod. Line Code";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 50;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            /// Numeric key with no size or subtype constants.
            /// </summary>
            public static class ProductionOrderStepListKey
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PSLK";

                /// <summary>Column description</summary>
                public const string DESCR = "Production Order Step list key";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                #endregion
            }


            /// <summary>
            /// Numeric run value with no size or subtype constants. It is a separate field from
            /// CurrentProductionBatch (U_TORDENIA_CUPB).
            /// </summary>
            public static class ProductionRun
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PRUN";

                /// <summary>Column description</summary>
                public const string DESCR = "Production run";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Numeric;

                #endregion
            }


            /// <summary>
            /// One-character status that defaults to "P". Every value written to this field must be
            /// a single character.
            /// </summary>
            public static class ProductionStatus
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_PRST";

                /// <summary>Column description</summary>
                public const string DESCR = "Prod. Status";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "P";

                #endregion
            }


            /// <summary>
            /// Same field name U_TORDENIA_QYSC as QualityStatusCode on the purchase delivery line. A
            /// code stored there has to fit the 8 characters defined here.
            /// </summary>
            public static class QualityStatusCode
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_QYSC";

                /// <summary>Column description</summary>
                public const string DESCR = "Quality status code";

                /// <summary>Column long description</summary>
                public const string LONG_DESCR = "Quality status code";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 8;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            /// Float quantity with a size of 0 and a quantity subtype, defined the same way as
            /// ProdBatchSize.
            /// </summary>
            public static class QuantityPicked
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_QTYP";

                /// <summary>Column description</summary>
                public const string DESCR = "Quantity Picked";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Float;

                /// <summary>Column size</summary>
                public const int SIZE = 0;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;

                #endregion
            }


            /// <summary>
            ///     Rejected Quantity
            /// </summary>
            public static class RejectedQuantity
            {
                /// <summary>Column name</summary>
                public const string NAME = "RjctQty";
            }


            /// <summary>
            /// One-character flag with a default of "N". The size of 1 limits it to
            /// single-character codes.
            /// </summary>
            public static class SerialNumberManagementMethod
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_SNMM";

                /// <summary>Column description</summary>
                public const string DESCR = "Serial number management method";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 1;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>Constant containing the 'default value' of the record</summary>
                public const string DEFAULT_VALUE = "N";

                #endregion
            }


            /// <summary>
            /// Alpha code of up to 50 characters with no default value.
            /// </summary>
            public static class SerialNumberPoolCode
            {
                #region Public Constants

                /// <summary>Column name</summary>
                public const string NAME = "U_TORDENIA_SNPC";

                /// <summary>Column description</summary>
                public const string DESCR = "Serial number pool code";

                /// <summary>Column type</summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>Column size</summary>
                public const int SIZE = 50;

                /// <summary>Column subtype</summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                #endregion
            }


            /// <summary>
            ///     Production Order status
            /// </summary>
            public static class Status
            {
                /// <summary>Column name</summary>
                public const string NAME = "Status";
            }


            /// <summary>
            ///     Production Order Type
            /// </summary>
            public static class Type
            {
                /// <summary>Column name</summary>
                public const string NAME = "Type";
            }


            /// <summary>
            ///     Warehouse
            /// </summary>
            public static class Warehouse
            {
                /// <summary>Column name</summary>
                public const string NAME = "Warehouse";
            }
        }

        /// <summary>
        ///     All the view column names to the production order
        /// </summary>
        public static class ViewColumns
        {
            /// <summary>
            /// The alias joins the table name and the column name with an underscore: "OWOR" + "_"
            /// + "DocEntry" gives "OWOR_DocEntry". Renaming NAME or Columns.DocEntry.NAME does not
            /// update this literal.
            /// </summary>
            public static class ProductionDocEntry
            {
                #region Public Constants

                /// <summary>Column alias</summary>
                public const string NAME = "OWOR_DocEntry";

                #endregion
            }
        }
        #endregion
    }
}
