/*
 * Imports picking confirmations from semicolon-separated CSV files into pick lists.
 * ImportSalesOrder checks that the file exists and hands it to ImportPicklist. ImportPicklist
 * loads the rows into a table of strings and runs one query for all their document and line pairs.
 * Then, per document entry the query returned, it readies that pick list and picks each CSV line
 * against it. Each line's SSCC is resolved to a logistic unit, and its line number is replaced by
 * the one the database reports before the pick is booked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Providers;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.Galdebex.Extensions.Interfacing
{
    /// <summary>
    /// Picking-file importer; export is not supported.
    /// </summary>
    public class SboSalesOrderInterface : ISboSalesOrderInterface
    {
        #region static definitions

        /// <summary>
        /// CSV_FIELD_SEPARATOR is what ImportPicklist splits each line on.
        /// </summary>
        private static class Definitions
        {
            public const string DATE_FORMAT = "yyyyMMdd";

            public const char CSV_FIELD_SEPARATOR = ';';

            public const char CSV_FIELD_CONTAINER = '"';
        }

        #endregion

        #region private fields

        /// <summary>
        /// Logger handed to the error factories and to every query helper call.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region public methods
        public string[] GetFiles(string inputPath)
        {
            // Only files named PICKING*.csv in the given folder are returned, not those in
            // subfolders.
            return Directory.GetFiles(inputPath, "PICKING*.csv");
        }
        public int ImportSalesOrder(string filePath, SboConnection conn)
        {
            // A missing file stops the import with a FensanixException before anything is read.
            if (!new FileInfo(filePath).Exists)
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }
            else
            {
                return ImportPicklist(filePath, conn);
            }
        }

        public bool Export(SboSalesOrderData data, out byte[] fileBytes, out string fileName, TordeniaDbConnection conn)
        {
            // Every call throws, so callers must not use this interface for export.
            throw new NotSupportedException();
        }

        #endregion

        #region private methods

        //
        //  Picking list initialize from file
        //
        public int ImportPicklist(string filePath, TordeniaDbConnection dbConn)
        {
            TordeniaPickListProvider pickListProvider = new TordeniaPickListProvider(dbConn);
            TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(dbConn);
            // Parameters of the ISBOSRDR group are loaded once per import.
            var paramValues = parameterValueProvider.GetParameterValuesAsDictionary("ISBOSRDR", true, true, true);
            // PAR_DSLL supplies the location code set on every picked item of this file.
            string locationCode = TordeniaParameterValueProvider.GetParameterValue<string>(paramValues, "PAR_DSLL", "");
            DataTable csvData = new DataTable();
            // Starts at -1 because the loop pre-increments, so the first line read is index 0.
            int currline = -1;
            string[] csvRows = System.IO.File.ReadAllLines(filePath);
            var pickingHeaders = new[] { "DocEntry", "LineNum", "Quantity", "U_TORDENIA_SSCC" };
            foreach (var pickingHeader in pickingHeaders)
            {
                var dynamicColumn = new DataColumn(pickingHeader, typeof(string));
                csvData.Columns.Add(dynamicColumn);
            }

            // Each non-blank line becomes one DataRow; its fields fill the columns in order
            // DocEntry, LineNum, Quantity, U_TORDENIA_SSCC. A row with more than four fields makes
            // DataRowCollection.Add throw, and fewer leaves the trailing columns null.
            while (++currline < csvRows.Length)
            {
                if (!string.IsNullOrEmpty(csvRows[currline].Trim()))
                {

                    var dataRow = csvRows[currline].Split(Definitions.CSV_FIELD_SEPARATOR);
                    if (dataRow.Length == 0)
                    {
                        throw new Exception($"Line {currline + 1}: doesn't have any value)");
                    }
                    else if (dataRow.Length >= 1)
                    {
                        csvData.Rows.Add(dataRow);
                    }
                }
            }
            // A file whose lines are all blank ends here with an exception, before any query runs.
            if (csvData.Rows.Count == 0)
            {
                throw new Exception("File is empty !");
            }
            else
            {
                // A list rather than a dictionary, so repeated DocEntry and LineNum pairs are kept
                // as given.
                List<KeyValuePair<string, string>> uniqueIDLines = new List<KeyValuePair<string, string>>();
                foreach (DataRow columns in csvData.Rows)
                {
                    uniqueIDLines.Add(new KeyValuePair<string, string>(Convert.ToString(columns["DocEntry"].ToString()), Convert.ToString(columns["LineNum"].ToString())));

                }
                // One query covers every line of the file, so there is a single round trip for the
                // line details.
                string query = SboCommands.GetAllInfoDocumentsLines(uniqueIDLines, dbConn.DbTool.CultureInfo, dbConn.DbTool);
                DataSet dsPickList;

                // The recordset is disposed as soon as it has been copied into the DataSet.
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
                {
                    dsPickList = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset);
                }

                // Only document entries returned by the query are walked, so CSV rows whose
                // DocEntry is not in the result are never picked.
                foreach (var plDocEntry in dsPickList.Tables[0].AsEnumerable().Select(s => s.Field<int>("DocEntry")).Distinct().ToList())
                {
                    // Each pick list is readied once, before any of its lines are picked.
                    pickListProvider.MakePicklistReadyFromDocEntry(plDocEntry);

                    // The CSV columns are strings, so the filter compares text: DocEntry 1200
                    // matches "1200" but not "01200".
                    foreach (DataRow item in csvData.Select($"DocEntry='{plDocEntry}'"))
                    {

                        // These objects are built fresh for each CSV row, so no state carries from
                        // one row to the next.
                        TordeniaLogisticUnitIDProvider logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(dbConn);
                        PickingItemInfo pickItem = new PickingItemInfo();
                        List<PickingItemInfo> pickItems = new List<PickingItemInfo>();
                        Collection<string> pickedSerialNumbers = new Collection<string>();
                        string batchNumber = null;
                        bool pickFullUsedUnit = false;
                        int? logisticUnitID = null;
                        int? existingMasterLUID = null;
                        // First throws InvalidOperationException when the query returned no row
                        // for this document and line.
                        var row = dsPickList.Tables[0].Select($"DocEntry='{plDocEntry}' and LineNum='{item["LineNum"]}'").First();

                        pickItem.PickListDocEntry = Convert.ToInt32(plDocEntry);
                        pickItem.PickListLineID = Convert.ToInt32(item["LineNum"]);

                        var sscc = item["U_TORDENIA_SSCC"].ToString();
                        // A result of 0 sends the SSCC to GetCreateLUID; any other value is
                        // checked for master links.
                        int LUID = logisticUnitIDProvider.GetLUIDBySSCC(sscc, true);

                        if (LUID == 0)
                        {
                            logisticUnitID = logisticUnitIDProvider.GetCreateLUID(sscc);
                        }
                        else
                        {
                            //let's get wether the queried LUID is a master or slave
                            Collection<TordeniaLinkMasterLUID> masterLinks = new TordeniaLinkMasterLUIDProvider(dbConn).GetLink(LUID);
                            // Only one of existingMasterLUID and logisticUnitID ends up set for a
                            // known unit; the other stays null.
                            if (masterLinks.Count > 0)
                            {
                                //the LUID is a master
                                existingMasterLUID = LUID;
                            }
                            else
                            {
                                //the LUID is a slave
                                logisticUnitID = LUID;
                            }
                        }

                        // Validation - read data from values in provider
                        TordeniaItemInfo itemInfo = new TordeniaItemAllConnectionsProvider(dbConn).GetCachedItemInfo(Convert.ToString(row["ItemCode"]));
                        // An item code unknown to the item provider aborts the import; rows picked
                        // before it stay picked.
                        if (itemInfo == null)
                        {
                            throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, Convert.ToString(row["ItemCode"])));
                        }

                        pickItem.Uom = Convert.ToString(row["Uom"]);
                        pickItem.InventoryUom = itemInfo.InventoryUom;
                        pickItem.Quantity = Convert.ToDouble(item["Quantity"]);
                        pickItem.LocationCode = locationCode;
                        pickItem.ItemCode = itemInfo.ItemCode;
                        pickItem.QuantityPerUom = Convert.ToDouble(row["QuantityPerUom"]);
                        pickItem.QualityStatusCode = Convert.ToString(row["QualityStatusCode"]);
                        pickItem.PickListDueDate = Convert.ToDateTime(row["DueDate"]);
                        pickItem.DestinationStorLocCode = Convert.ToString(row["DestStorLocCode"]);
                        pickItem.LogisticUnitIdentKey = Convertor.ConvertToInt32Nullable(row["LogUnitIdentKey"]);
                        pickItem.TotalQuantityToPick = Convert.ToDouble(row["Quantity"]);
                        // ItemTransactionalInfoKey is filled only for batch-managed items and
                        // keeps its default otherwise.
                        if (itemInfo.HasBatchnumber)
                        {
                            pickItem.ItemTransactionalInfoKey = Convertor.ConvertToInt32Nullable(row["ItemTransactionalInfoKey"]);

                        }
                        // The list holds just this row's item, so the renumbering below touches
                        // only it.
                        pickItems.Add(pickItem);

                        //get the actual pick list line
                        int actualPickListLine = this.GetActualPickListLine(pickItem, dbConn);

                        // If the stored line is 3 and the database reports 4, the item is
                        // renumbered to 4 before PickItem runs.
                        if (pickItem.PickListLineID != actualPickListLine)
                        {
                            AdjustPickListLineNum(pickItems, pickItem.PickListDocEntry, pickItem.PickListLineID, actualPickListLine);
                        }
                        // Batch number, serial numbers and pickFullUsedUnit are passed as null,
                        // empty and false. IsFullPallet and IsFullMasterSSCC are read from
                        // pickItem, which this method never sets.
                        pickListProvider.PickItem(pickItem, pickItem.PickListDocEntry, logisticUnitID, pickItem.DestinationStorLocCode, batchNumber, pickItem.IsFullPallet, false, pickedSerialNumbers, pickItem.IsFullMasterSSCC, existingMasterLUID, pickFullUsedUnit);


                    }
                }

                // Every successful run returns 0; failures surface only as exceptions.
                return 0;
            }



        }

        /// <summary>
        /// Rewrites the line ID of every item that matches both the document entry and the original
        /// line number.
        /// </summary>
        private static void AdjustPickListLineNum(List<PickingItemInfo> pickItems, int pickListDocEntry, int originalPickListLineNum, int newPickListLineNum)
        {
            foreach (PickingItemInfo pickItem in pickItems.Where(w => w.PickListDocEntry == pickListDocEntry && w.PickListLineID == originalPickListLineNum))
            {
                pickItem.PickListLineID = newPickListLineNum;
            }
        }

        /// <summary>
        /// Falls back to the line ID already on the item when the query returns no record.
        /// </summary>
        private int GetActualPickListLine(PickingItemInfo pickItem, TordeniaDbConnection dbConn)
        {
            string query = Data.SboCommands.GetActualPickListLineNum(pickItem.PickListDocEntry, pickItem.PickListLineID, dbConn.DbTool);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, dbConn))
            {
                if (!recordset.EoF)
                {
                    // Only the first record is read, even if the query returns more than one.
                    return recordset.GetTypedValue<int>("LineNum");
                }
            }

            return pickItem.PickListLineID;
        }

        #endregion

    }


}
