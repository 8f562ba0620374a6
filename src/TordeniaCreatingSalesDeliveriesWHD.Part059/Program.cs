/*
 * Creates sales delivery notes from the rows of the TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA
 * view. CreateSalesDeliveries reads the whole view once and copies it into a DataSet. It collects
 * the distinct DocEntry values and item codes, and loads item information for those codes into a
 * cache. It then builds one delivery note per DocEntry from that entry's rows, adds each row as a
 * DocumentLineInfo through DocumentInfoHelper, and adjusts catch-weight prices with
 * SetCatchWeightPrice. Each note is saved in its own transaction; a failed save is logged and the
 * run moves on to the next DocEntry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Collections;
using System.Transactions;



namespace TordeniaCreatingSalesDeliveriesWHD
{
    class Program
    {
        
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); 
        private static string CONNECTION_STRING = "Server=sap-host.example;CompanyDB=SBODemo_US_193;UseTrusted=False;DbUserName=sa;DbPassword=<db-password>;UserName=manager;Password=<password>;Pooling=True;MinPoolSize=2;MaxPoolSize=10;ServerType=MSSQL2017;DBCultureInfo=en-US;LicenseServer=localhost:30000";

        /// <summary>
        /// ViewName matches the TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA.sql view script that the
        /// setup program runs.
        /// </summary>
        private static class Definitions
        {
            public const string ViewName = "TORDENIA_WHD_CREATING_SALES_DELIVERY_DATA";
            public const string ShipTo_Preficx = "ShipTo";
            public const string BillTo_Prefix = "BillTo";
        }


        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine(s_log.ToString());
                // The connection string is printed with every value after "Password=" masked,
                // ignoring case; because "DbPassword=" also contains "Password=", both credentials
                // show as "*****".
                Console.WriteLine(Regex.Replace(CONNECTION_STRING, "(Password=)[^;]*", "$1*****", RegexOptions.IgnoreCase));
                CreateSalesDeliveries();

            }
            catch (Exception exc)
            {
                // Errors are logged and printed, and the console then waits for Enter so the
                // message stays visible.
                s_log.Error("", exc);
                Console.WriteLine(exc);
                Console.ReadLine();
            }

        }

        private static void CreateSalesDeliveries()
        {
            using (SboConnection conn = new SboConnection(CONNECTION_STRING))
            {
                DataSet dataSet = null;
                List<int> items = new List<int>();
                TordeniaSalesDeliveryNoteProvider tordeniaSalesDeliveryNoteProvider = new TordeniaSalesDeliveryNoteProvider(conn);
                TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(conn);

                // These three caches start as null and are passed by ref to
                // DocumentInfoHelper.AddDocumentLineInfoToBO for every line of every document, so
                // whatever it stores in them is reused for the whole run.
                TordeniaDictionary<string, TordeniaSalesDeliveryNoteLine> lookForLine = null;

                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> warehouseDimensionDictionary = null;
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> batchAttributesCache = null;
                TordeniaDictionary<string, TordeniaItemInfo> itemInfoCache = new TordeniaDictionary<string, TordeniaItemInfo>();

                conn.Open();
                Console.Write("Connection is open");

                // The view is expected to return one row per line to deliver, with the columns
                // read below (DocEntry, ItemCode, BaseType, Quantity, NumPerMsr, Price, U_TORDENIA_ICAW
                // and so on).
                var query = string.Format(@"SELECT * FROM {0}", Definitions.ViewName);
                using (var names = SboRecordsetHelper.RunQuery(s_log, query, conn))
                {
                    var itemCodes = new Collection<string>();

                    // The DataSet and the DocEntry list are built only when the view returned
                    // rows; with an empty view, items stays empty and no document is created.
                    if (!names.EoF)
                    {
                        dataSet = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, names);
                        // Distinct keeps the order in which DocEntry values are first seen, so
                        // documents are created in the order the view returns them.
                        items = dataSet.Tables[0].Rows.OfType<System.Data.DataRow>().Select(r => r.Field<int>("DocEntry")).Distinct().ToList();
                    }
                    while (!names.EoF)
                    {
                        String itemCode = Convert.ToString(names["ItemCode"]);
                        // Each item code enters the list once, so the cache lookup below gets
                        // distinct codes.
                        if (!itemCodes.Contains(itemCode))
                        {
                            itemCodes.Add(itemCode);
                        }

                        names.MoveNext();
                    }
                    // Item information for all collected codes is loaded in one call;
                    // SetCatchWeightPrice later indexes this cache by each line's ItemCode.
                    itemInfoCache = tordeniaItemAllConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);
                }

                Console.Write("lines:" + items.Count());
                foreach (int item in items)
                {
                    // results is never empty, because item came from the DocEntry column of this
                    // same table.
                    DataRow[] results = dataSet.Tables[0].Select(string.Format("{0} = '{1}' ", "DocEntry", item));

                    using (var warehouseDocument = tordeniaSalesDeliveryNoteProvider.GetNewBO())
                    {
                        TordeniaDictionary<DocumentLineRef, double> documentLinesRelatedQuantity = new TordeniaDictionary<DocumentLineRef, double>();
                        // Header fields come only from the first row of the group; differing
                        // values on later rows with the same DocEntry are ignored.
                        warehouseDocument.DocDueDate = Convert.ToDateTime(results[0]["DocDueDate"]);
                        warehouseDocument.NumAtCard = Convert.ToString(results[0]["NumAtCard"]);
                        warehouseDocument.CardCode = Convert.ToString(results[0]["CardCode"]);
                        warehouseDocument.CardName = Convert.ToString(results[0]["CardName"]);
                        warehouseDocument.ShipToCode = Convert.ToString(results[0]["ShipToCode"]);
                        warehouseDocument.PayToCode = Convert.ToString(results[0]["PayToCode"]);

                        foreach (System.Data.DataRow itemLine in results)
                        {
                            var documentInfo = new DocumentLineInfo();

                            // A missing BaseType converts to -1, and BaseEntry and BaseLine are
                            // read only when the type is not NoLink.
                            documentInfo.BaseType = (SboLinkDocumentType)SystemInt32Convertor.ObjectToInt(itemLine["BaseType"], -1, -1);
                            if (documentInfo.BaseType != SboLinkDocumentType.NoLink)
                            {
                                documentInfo.BaseEntry = Convertor.ConvertToInt32Nullable(itemLine["BaseEntry"]);
                                documentInfo.BaseLine = Convertor.ConvertToInt32Nullable(itemLine["BaseLine"]);
                            }
                            // LineNum is also taken from BaseLine, falling back to -1.
                            documentInfo.LineNum = SystemInt32Convertor.ObjectToInt(itemLine["BaseLine"], -1, -1);

                            documentInfo.ItemCode = Convert.ToString(itemLine["ItemCode"]);
                            documentInfo.ItemDescription = Convert.ToString(itemLine["Dscription"]);
                            documentInfo.WarehouseCode = Convert.ToString(itemLine["WhsCode"]);
                            documentInfo.StorageLocationCode = Convert.ToString(itemLine["U_TORDENIA_LOCO"]);
                            // An empty or null best-before value leaves the date null. Any other
                            // value must be an eight-digit year-month-day string; otherwise
                            // ParseExact throws, and since this is outside the save's try block,
                            // the exception leaves CreateSalesDeliveries.
                            if (itemLine["U_TORDENIA_BBDT"] == null || itemLine["U_TORDENIA_BBDT"] == DBNull.Value || string.IsNullOrEmpty(itemLine["U_TORDENIA_BBDT"].ToString()))
                            {
                                documentInfo.BestBeforeDate = null;
                            }
                            else
                            {
                                documentInfo.BestBeforeDate = DateTime.ParseExact(itemLine["U_TORDENIA_BBDT"].ToString(), "yyyyMMdd", null);
                            }
                            documentInfo.BatchNumber1 = Convert.ToString(itemLine["U_TORDENIA_BATC"]);
                            documentInfo.BatchNumber2 = Convert.ToString(itemLine["U_TORDENIA_BAT2"]);
                            documentInfo.QualityStatusCode = Convert.ToString(itemLine["U_TORDENIA_QYSC"]);
                            documentInfo.LogisticUnitIdentKey = Convertor.ConvertToInt32Nullable(itemLine["U_TORDENIA_LUID"]);
                            documentInfo.SSCC = Convert.ToString(itemLine["U_TORDENIA_SSCC"]);

                            documentInfo.Uom = Convert.ToString(itemLine["UomCode"]);
                            documentInfo.Quantity = Convert.ToDouble(itemLine["Quantity"]);
                            documentInfo.QuantityPerUom = Convert.ToDouble(itemLine["NumPerMsr"]);
                            documentInfo.UnitPrice = Convert.ToDouble(itemLine["Price"]);

                            // Only catch-weight lines (U_TORDENIA_ICAW = "Y") carry a delivered weight
                            // and a second unit of measure.
                            if (Convert.ToString(itemLine["U_TORDENIA_ICAW"]) == "Y")
                            {
                                documentInfo.QuantityUom2 = Convert.ToDouble(itemLine["WeightToDeliver"]);
                                documentInfo.Uom2 = Convert.ToString(itemLine["U_TORDENIA_UOM2"]);
                            }

                            // A missing base entry or base line becomes -1 in the key; for
                            // repeated keys only the first QuantityPerUom is kept.
                            var key = new DocumentLineRef(((int)documentInfo.BaseType).ToString(), documentInfo.BaseEntry ?? -1, documentInfo.BaseLine ?? -1);
                            if (!documentLinesRelatedQuantity.ContainsKey(key))
                            {
                                documentLinesRelatedQuantity.Add(key, documentInfo.QuantityPerUom);
                            }
                            

                            var resultLine = DocumentInfoHelper.AddDocumentLineInfoToBO(documentInfo, warehouseDocument, tordeniaSalesDeliveryNoteProvider, itemInfoCache, ref warehouseDimensionDictionary, ref batchAttributesCache, ref lookForLine);

                            // The row price is divided by NumPerMsr to give a price per base unit,
                            // e.g. Price 12 with NumPerMsr 6 passes 2.
                            SetCatchWeightPrice(resultLine, documentInfo.UnitPrice / documentInfo.QuantityPerUom, itemInfoCache[resultLine.ItemCode]);

                        }

                        try
                        {

                            using (var txScope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                // The connection was opened before this scope existed, so it is
                                // enlisted in the scope's transaction explicitly before AddBO.
                                conn.EnlistTransaction(Transaction.Current);
                                var docEntry = Convert.ToInt32(tordeniaSalesDeliveryNoteProvider.AddBO(warehouseDocument, itemInfoCache, false));
                                // If AddBO throws, Complete is skipped and disposing the scope
                                // rolls the document back; the catch below logs the error and the
                                // loop continues with the next DocEntry.
                                txScope.Complete();
                            }

                        }
                        catch (Exception exc)
                        {
                            s_log.Error("", exc);
                            Console.WriteLine(exc);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Recomputes UnitPrice only for lines based on sales orders that belong to catch-weight
        /// items priced by piece and carry delivered weights; every other line keeps its UnitPrice
        /// unchanged.
        /// </summary>
        protected static void SetCatchWeightPrice( TordeniaSalesDeliveryNoteLine line, double? unitPrice, TordeniaItemInfo itemInfo)
        {
            if (unitPrice != null && itemInfo.IsCatchWeightItem && 
                itemInfo.CatchWeightPriceCalculationForSales == TordeniaCatchWeightPriceCalculation.PriceByPiece &&
                !String.IsNullOrEmpty(line.TordeniaQuantityUOM2) &&
                line.BaseType == SboLinkDocumentType.SalesOrder)
            {
                // TordeniaQuantityUOM2 holds pipe-separated weights, parsed with invariant culture, so
                // "1.9|2.1" sums to 4.0.
                var quantities = line.TordeniaQuantityUOM2.Split(new char[] { '|' });
                double sum = 0;
                foreach (var qty in quantities)
                {
                    sum += Convert.ToDouble(qty, CultureInfo.InvariantCulture);
                }
                // Price per piece weight times the delivered weight, spread over the line
                // quantity: unitPrice 2, DefaultWeightForPiece 0.5, weights summing to 4.0 and
                // Quantity 2 give 2 / 0.5 * 4 / 2 = 8.
                line.UnitPrice = (double)unitPrice / itemInfo.DefaultWeightForPiece * sum / line.Quantity;
            }
        }
    }

   
}
