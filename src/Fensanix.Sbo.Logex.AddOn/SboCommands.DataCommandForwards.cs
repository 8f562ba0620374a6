/*
 * Each method passes its arguments, in the same order and without checks, to the same-named method
 * of Fensanix.Sbo.Logex.Data.SboCommands and returns that result unchanged. Most take a DbTool, a
 * TordeniaDbConnection or a CultureInfo and hand it on as it came, so the SQL text is built
 * entirely in the Data layer.
 */
using System.Collections.Generic;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.AddOn
{
    public static partial class SboCommands
    {
        /// <summary>
        /// These members only forward to the Data project's commands, keeping this class as the
        /// single entry point for the add-on.
        /// </summary>
        internal static string GetDocumentLineInfoForSelectStock(int docEntry, int? lineNum, string lineTableName, CultureInfo cultureInfo)
        {
            // The full namespace is required here, because a bare SboCommands inside this partial
            // class binds to the class itself, and the call would then recurse forever.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetDocumentLineInfoForSelectStock(docEntry, lineNum, lineTableName, cultureInfo);
        }

        internal static DbQueryBuilder GetBaseDocTypeEntryLineNumOfDocumentLine(DbTool dbTool, string documentLineTableName, int docEntry, int lineNum)
        {
            // Unlike the other forwards, this returns the Data layer's DbQueryBuilder object
            // rather than its finished text.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetBaseDocTypeEntryLineNumOfDocumentLine(dbTool, documentLineTableName, docEntry, lineNum);
        }

        internal static string GetQueryGetInventoryForKey(IList<int> inventoryKeyList, DbTool dbTool)
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetInventoryForKey(inventoryKeyList, dbTool);
        }

        internal static string GetAllSerialNumbersInStock(string itemCode, int? luid, int? itri, string tordeniaWhsCode, TordeniaDbConnection conn)
        {
            // This takes a TordeniaDbConnection rather than a DbTool, and the nullable luid and
            // itri go through as given, including null.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetAllSerialNumbersInStock(itemCode, luid, itri, tordeniaWhsCode, conn);
        }

        internal static string GetQuerySelectProductionOrder()
        {
            // There are no arguments, so the returned text depends only on the Data method.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQuerySelectProductionOrder();
        }

        internal static string GetQueryGetOpenSalesOrderLine(int salesOrderDocEntry, string itemCode, string cardCode, DbTool dbTool)
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetOpenSalesOrderLine(salesOrderDocEntry, itemCode, cardCode, dbTool);
        }

        internal static string GetQueryGetOpenSalesInvoiceLine(int salesInvoiceDocEntry, string itemCode, string cardCode, DbTool dbTool)
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetOpenSalesInvoiceLine(salesInvoiceDocEntry, itemCode, cardCode, dbTool);
        }

        internal static string GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(int inventoryTransferRequestDocEntry, DbTool dbTool)
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(inventoryTransferRequestDocEntry, dbTool);
        }

        internal static string GetQueryGetBusinessPartner(string cardCode, CultureInfo cultureDatabase)
        {
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetBusinessPartner(cardCode, cultureDatabase);
        }

        internal static string GetQueryGetAllDestinationsForPickList(string warehouseCode, IList<string> sboWarehouses, DbTool dbTool)
        {
            // The sboWarehouses list is handed on as is, so any empty or null handling rests with
            // the Data method.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllDestinationsForPickList(warehouseCode, sboWarehouses, dbTool);
        }

        internal static string GetFreeStockFromViewForMove(string itemCode, string warehouseCode, string storageLocationCode, int? luid, int? itriKey, string qualityStatusCode, DbTool dbTool)
        {
            // The arguments luid and itriKey are both int?, so swapping them here would still
            // compile but would filter on the wrong keys.
            return Fensanix.Sbo.Logex.Data.SboCommands.GetFreeStockFromViewForMove(itemCode, warehouseCode, storageLocationCode, luid, itriKey, qualityStatusCode, dbTool);
        }
    }
}
