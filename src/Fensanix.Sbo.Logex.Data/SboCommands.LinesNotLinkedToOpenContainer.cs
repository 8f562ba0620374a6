/*
 * Builds SQL text that lists order lines or routes not yet tied to an open container, and returns
 * it for the caller to run. GetAllLinesNotLinkedToOpenContainer is the entry point: it chooses a
 * builder by base type and forwards its arguments. Order lines go through
 * GetAllSAPDocumentsLinesNotLinkedToOpenContainer, and routes go through GetAllRoutesForContainer.
 * A private helper appends total and open measure columns to a grouped query held in a
 * DbQueryBuilder.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using Fensanix.Sbo.Logex.Shared;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data {
    public static partial class SboCommands
    {
         /// <summary>
         /// Returns only the SQL string and does not execute it. baseType is passed to the line
         /// builder unchanged. The route branch uses only docEntries and dbTool, so reserve invoice
         /// entries and the current container have no effect there.
         /// </summary>
         public static string GetAllLinesNotLinkedToOpenContainer(Collection<int> docEntries, Collection<int> reserveInvoiceDocEntries, Nullable<int> currentContainerDocEntry, string baseType, DbTool dbTool) 
         { 
            // baseType selects the query shape. "22" and "17" share the document line query,
            // "TORDENIA_RTHE" lists routes, and any other value returns null, so callers must handle a
            // null query.
            switch (baseType)
            {
                case SboObjectTypes.PurchaseOrder:
                case SboObjectTypes.SalesOrder:
                {
                    // dbTool.CultureInfo is read here, so on this path dbTool must be non-null
                    // before the builder runs. The culture is passed alongside dbTool itself.
                    return GetAllSAPDocumentsLinesNotLinkedToOpenContainer(docEntries, reserveInvoiceDocEntries, currentContainerDocEntry, baseType, dbTool.CultureInfo, dbTool);
                }
                case "TORDENIA_RTHE":
                {
                    // Routes are selected by docEntries alone.
                    return GetAllRoutesForContainer(docEntries, dbTool);
                }
            default:
                return null;
            }
        }

        /// <summary>
        /// Appends the total and open measure columns to a grouped SELECT that must already join
        /// the line table, OLGT, OWGT and TORDENIA_COLI. The TORDENIA_COLI quantity is wrapped in IFNULL so a
        /// line not yet packed in any container subtracts 0 and is not dropped as NULL.
        /// </summary>
        private static void GetQuantityMeasureCalculationForAllSAPDocumentsLinesNotLinkedToOpenContainer(DbQueryBuilder qryBuilder, string documentLineTableName)
        {
            // GENERAL
            qryBuilder.AppendFormat(", SUM( {0} ) - {2} AS {1}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("TotalQuantity"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // Uses the same expression as TotalQuantity, so both columns carry the same value. For
            // example, a summed OpenQty of 6 with 2 already packed gives 4 in each column.
            qryBuilder.AppendFormat(", SUM( {0} ) - {2} AS {1}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("TotalOpenQuantity"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // The size factor is cubed and then scaled by 1E-9. A line with Volume 2 and SizeInMM
            // 10 gives 2 * 1000 * 1E-9 = 2E-6. This total is not reduced by packed quantity.
            qryBuilder.AppendFormat(", SUM( {0} * {1} * {1} * {1} * 1E-9) AS {2}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Volume"),
                                    SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"),
                                    SqlCommandHelper.EscapeColumnName("TotalVolume"));
            // Uses the same product without the scaling, so the line above gives 2000.
            qryBuilder.AppendFormat(", SUM( {0} * {1} * {1} * {1} ) AS {2}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Volume"),
                                    SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"),
                                    SqlCommandHelper.EscapeColumnName("TotalVolumeInMM"));
            // Weight1 3 with WightInMG 1000 gives 3 * 1000 * 1E-6 = 0.003.
            qryBuilder.AppendFormat(", SUM( {0} * {1} * 1E-6) AS {2}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Weight1"),
                                    SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                                    SqlCommandHelper.EscapeColumnName("TotalWeight"));
            // Uses the same product without scaling, so that line gives 3000.
            qryBuilder.AppendFormat(", SUM( {0} * {1} ) AS {2}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Weight1"),
                                    SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                                    SqlCommandHelper.EscapeColumnName("TotalWeightInMG"));
            // TotalPrice is the plain sum of LineTotal and is not reduced by what is already
            // packed.
            qryBuilder.AppendFormat(", SUM( {0} ) AS {1}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "LineTotal"),
                                    SqlCommandHelper.EscapeColumnName("TotalPrice"));
            // Scales the total volume by the share still unpacked, which is (summed OpenQty minus
            // the packed quantity) divided by summed Quantity. For example, Quantity 10, OpenQty 6
            // and packed 2 with a total volume of 0.5 give 0.5 * 4 / 10 = 0.2. The CASE returns 0
            // when summed Quantity is 0, so the query never divides by zero.
            qryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2} * 1E-9) * (SUM( {3} ) - {5})/SUM( {0} ) END AS {4}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Volume"),
                                    SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("OpenVolume"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // Applies the same proration to the 1E-6 scaled weight. A total of 0.003 with Quantity
            // 10, OpenQty 6 and packed 2 gives 0.0012.
            qryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * 1E-6) *  (SUM( {3} ) - {5})/SUM( {0} ) END AS {4}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Weight1"),
                                    SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("OpenWeight"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // Prorates the line total the same way. A LineTotal of 100 with Quantity 10, OpenQty 6
            // and packed 2 gives 100 * 4 / 10 = 40.
            qryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} ) *  (SUM( {2} ) - {4})/SUM( {0} ) END AS {3}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "LineTotal"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("OpenPrice"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // Applies the same share to the unscaled weight, so 3000 becomes 1200 in that example.
            qryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} ) *  (SUM( {3} ) - {5})/SUM( {0} ) END AS {4}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Weight1"),
                                    SqlCommandHelper.EscapeTableColumnName("OWGT", "WightInMG"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("OpenWeightInMG"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
            // Applies the same share to the unscaled volume, so 2000 becomes 800 with Quantity 10,
            // OpenQty 6 and packed 2. A summed Quantity of 0 again yields 0.
            qryBuilder.AppendFormat(", CASE WHEN SUM( {0} ) = 0 THEN 0 ELSE SUM( {1} * {2} * {2} * {2} ) * (SUM( {3} ) - {5})/SUM( {0} ) END AS {4}",
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Quantity"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "Volume"),
                                    SqlCommandHelper.EscapeTableColumnName("OLGT", "SizeInMM"),
                                    SqlCommandHelper.EscapeTableColumnName(documentLineTableName, "OpenQty"),
                                    SqlCommandHelper.EscapeColumnName("OpenVolumeInMM"),
                                    qryBuilder.IFNULL + "(" + SqlCommandHelper.EscapeTableColumnName("TORDENIA_COLI", "OpenQuantity") + ", 0)");
        }
    }
}
