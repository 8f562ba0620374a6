/*
 * Imports IXVIVAN advance shipping notice CSV files into ASN booking records.
 * ImportAdvanceShippingNotice checks that the file exists and hands it to the CSV reader, which
 * takes the first non-blank line as the header, maps each later row to an info object by fixed
 * column position and passes the whole list to MakeASNBookingFromInfoList. That method, inside one
 * transaction scope, walks the rows in file order, tracking the current pallet, master unit and
 * SSCC from the first letter of the colli number, checks batch data per row, resolves or creates
 * item transactional info keys and adds one booking per row with an item code. Row order therefore
 * matters: child and continuation rows depend on the pallet rows above them.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.IXVIVAN.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.IXVIVAN.DataObjects;
using Fensanix.Sbo.Logex.IXVIVAN.Providers;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Transactions;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.IXVIVAN.Extensions.Interfacing
{
    public class TordeniaAdvanceShippingNoticeInterfaceIXVIVAN : ITordeniaAdvanceShippingNoticeInterface
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "IXVIVAN_ASN";
        }

        public static class Defs
        {
            //Thhe valid seperator for incoming file fields
            public const char FIELDSEPERATOR = ';';

            public const string DateTimeFormat = "yyyyMMdd";

            public static Encoding IXVIVANFileEncoding = Encoding.UTF8;

            /// <summary>
            /// Zero-based column indexes into a row split on FIELDSEPERATOR. Columns are found by
            /// position only; header names are never looked up, and column 3 (description) is not
            /// read. Index 8 is the highest read, so rows need at least nine fields.
            /// </summary>
            public static class Positions
            {
                /// <summary>
                /// INVOICE NUMBER
                /// </summary>
                public const int INVOCE_NUMBER_COL_NAME = 0;
                /// <summary>
                /// MODEL_LOT
                /// </summary>
                public const int MODEL_LOT_COL_NAME = 1;
                /// <summary>
                /// ITEM DESCRIPTION
                /// </summary>
                public const int ITEM_DESCRIPTION_COL_NAME = 3;
                /// <summary>
                /// ITEM CODE (NUMBER)
                /// </summary>
                public const int ITEM_CODE_NUM_COL_NAME = 2;
                /// <summary>
                /// QUANTITY COLLUMN NAME
                /// </summary>
                public const int QUANTITY_COL_NAME = 4;
                /// <summary>
                /// UNIT PICE COLLUMN NAME
                /// </summary>
                public const int UNIT_PRICE_COL_NAME = 5;
                /// <summary>
                /// SUPPLIER CODE COLLUMN NAME
                /// </summary>
                public const int SUPPLIER_CODE_COL_NAME = 6;
                /// <summary>
                /// COLLI NUMBER COLL NAME
                /// </summary>
                public const int COLLI_NUMBER_COL_NAME = 7;
                /// <summary>
                /// CONTAINER NUMBER COL NAME
                /// </summary>
                public const int CONTAINER_NUMBER_COL_NAME = 8;
            }

        }

        /// <summary>
        /// Lists only .csv files directly in inputPath; subdirectories are not searched, and a
        /// missing directory makes Directory.GetFiles throw.
        /// </summary>
        public string[] GetFiles(string inputPath)
        {
            List<string> fileList = new List<string>();
            fileList.AddRange(Directory.GetFiles(inputPath, "*.csv"));

            return fileList.ToArray();
        }

        /// <summary>
        /// Import the Advance shipping notice. Just imports the info from the source, it doesn't create documents. 
        /// If the UOM(s) do not match the conversion is made automatically
        /// </summary>
        /// <param name="filePath">The path to the file to import</param>
        /// <returns>A list of created documents</returns>
        public List<DocumentRef> ImportAdvanceShippingNotice(string filePath, TordeniaDbConnection conn)
        {
            List<DocumentRef> retval = null;
            // Missing files are rejected with a logged FensanixException before any parsing.
            if (!File.Exists(filePath))
            {
                throw new FensanixException(FensanixErrors.FileNotFound(s_log, filePath));
            }

            // Any failure in parsing or booking is logged here and rethrown to the caller.
            try
            {
                retval = ImportAdvanceShippingNoticeCSV(filePath, conn);
            }
            catch (Exception ex1)
            {
                s_log.Error(ex1);
                throw ex1;
            }
            return retval;
        }

        private List<DocumentRef> ImportAdvanceShippingNoticeCSV(string filePath, TordeniaDbConnection conn)
        {
            try
            {
                // Maps each header name to its column index; only its Count is used later, to
                // check each row's width. Dictionary.Add throws on a repeated header name, which
                // ends the import.
                Dictionary<string, int> fields = new Dictionary<string, int>();

                //Read all lines from the file and loop thru them.
                string[] dataItems = null;
                // The whole file is read into memory at once, using the default encoding detection
                // of File.ReadAllLines rather than IXVIVANFileEncoding.
                string[] allLines = File.ReadAllLines(filePath);
                int lineCounter = -1;
                while (++lineCounter < allLines.Length)
                {
                    if (!string.IsNullOrEmpty(allLines[lineCounter].Trim()))
                    {
                        // Whatever this split yields, the header fields end up as the plain split
                        // on FIELDSEPERATOR two lines below, so quotes around names are handled
                        // only by the trim that follows.
                        dataItems = allLines[lineCounter].Split(new string[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                        if (dataItems.Length < 1)
                            break;
                        dataItems = allLines[lineCounter].Split(Defs.FIELDSEPERATOR);
                        break;
                    }
                }

                // Still null only when every line is blank or the file has no lines.
                if (dataItems == null)
                {
                    throw new Exception("File is empty !");
                }

                for (int rh = 0; rh < dataItems.Length; rh++)
                {
                    // Strips surrounding spaces, tabs and single or double quotes, so a header of
                    // "INVOICE";"ITEM" gives the keys INVOICE and ITEM.
                    dataItems[rh] = dataItems[rh].Trim(new char[] { ' ', '\t', '"', '\'' });
                    fields.Add(dataItems[rh], rh);
                }

                List<TordeniaAdvanceShippingNoticeInfoIXVIVAN> asnInfoList = new List<TordeniaAdvanceShippingNoticeInfoIXVIVAN>();
                int rowCounter = 0;
                // Resumes right after the header line; blank lines are skipped but still advance
                // lineCounter, so the line number in errors stays the 1-based line in the file.
                while (++lineCounter < allLines.Length)
                {
                    rowCounter++;
                    try
                    {
                        TordeniaAdvanceShippingNoticeInfoIXVIVAN tordeniaASNInfo = new TordeniaAdvanceShippingNoticeInfoIXVIVAN();
                        if (string.IsNullOrEmpty(allLines[lineCounter].Trim()))
                        {
                            continue;
                        }
                        // As with the header, each row ends up as the plain split on
                        // FIELDSEPERATOR, so a ';' inside a quoted value still splits it.
                        dataItems = allLines[lineCounter].Split(new string[] { "\",", "\",\"", ",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                        if (dataItems.Length >= 1)
                        {
                            dataItems = allLines[lineCounter].Split(Defs.FIELDSEPERATOR);
                        }

                        // Every row must have exactly as many fields as the header; for example a
                        // 9-column header and a row with 10 fields fails with the message for that
                        // file line and stops the whole import.
                        if (dataItems.Length != fields.Count)
                            throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})",
                                lineCounter + 1, dataItems.Length, fields.Count));

                        for (int rh = 0; rh < fields.Count; rh++)
                        {
                            dataItems[rh] = dataItems[rh].Trim(new char[] { ' ', '\t', '"', '\'' });
                        }

                        tordeniaASNInfo.InvoiceNumber = dataItems[Defs.Positions.INVOCE_NUMBER_COL_NAME];
                        tordeniaASNInfo.ItemCode = dataItems[Defs.Positions.ITEM_CODE_NUM_COL_NAME];
                        tordeniaASNInfo.ContainerNumber = dataItems[Defs.Positions.CONTAINER_NUMBER_COL_NAME];

                        // An empty price becomes 0; quantity has no such default and is always
                        // passed to the converter.
                        if (string.IsNullOrEmpty(dataItems[Defs.Positions.UNIT_PRICE_COL_NAME]))
                            tordeniaASNInfo.UnitPriceIXVIVAN = 0;
                        else
                            tordeniaASNInfo.UnitPriceIXVIVAN = Convertor.ConvertToDouble(dataItems[Defs.Positions.UNIT_PRICE_COL_NAME]);
                        tordeniaASNInfo.SupplierCode = dataItems[Defs.Positions.SUPPLIER_CODE_COL_NAME];
                        tordeniaASNInfo.ColliNumber = dataItems[Defs.Positions.COLLI_NUMBER_COL_NAME];
                        tordeniaASNInfo.Quantity = Convertor.ConvertToDouble(dataItems[Defs.Positions.QUANTITY_COL_NAME]);
                        // The model/lot column is stored as BatchNumber; BatchNumber2 and
                        // BestBeforeDate are not set here, so they keep whatever value the info
                        // object starts with when checked later.
                        tordeniaASNInfo.BatchNumber = dataItems[Defs.Positions.MODEL_LOT_COL_NAME];

                        asnInfoList.Add(tordeniaASNInfo);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
                // Passes true so every row with an item code gets the strict batch and best-before
                // match check. A header-only file reaches this with an empty list.
                return MakeASNBookingFromInfoList(asnInfoList, filePath, conn,true);
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message);
                throw ex;
            }
        }

        private List<DocumentRef> MakeASNBookingFromInfoList(List<TordeniaAdvanceShippingNoticeInfoIXVIVAN> asnInfos, string filePath, TordeniaDbConnection conn,bool checkOnItriCorrectness)
        {
            //UoM conversion------------------------------------------------------------------
            List<DocumentRef> References = new List<DocumentRef>();
            // One scope spans all rows: Complete is reached only after the last row, so an
            // exception on any row leaves this scope uncompleted and its work is rolled back.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var bookProvider = new TordeniaAdvanceShippingNoticeIXVIVANProvider(conn);
                var asnProvider = new TordeniaAdvanceShippingNoticeProvider(conn);
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(conn);
                var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProvider(conn);
                TordeniaIXVIVANLogisticUnitIDProvider luidProvider = new TordeniaIXVIVANLogisticUnitIDProvider(conn);
                
                //Retrieve the info for all itemcodes.
                Dictionary<string, TordeniaItemInfo> itemInfoDictionary = new Dictionary<string, TordeniaItemInfo>();
                // Item data is fetched once for the distinct item codes, so repeated items cost
                // one lookup; codes missing from the result are rejected per row below.
                itemInfoDictionary = itemProvider.GetCachedItemInfoInDictionary(asnInfos.Select(a => a.ItemCode).Distinct().ToList());

                // Fetched once per file, so every booking created from this file carries the same
                // GroupBy value.
                int groupId = asnProvider.GetNextGroupById();
                // These values carry pallet state from row to row: createdLUID is the current
                // pallet's LUID, masterSSCC the current master unit's key and currentSSCCParent
                // the SSCC written on bookings.
                int? createdLUID = null;
                int? masterSSCC = null;
                string storLocCode = null;
                string currentSSCCParent = null; 
                foreach (var item in asnInfos)
                {
                    int? asnItemTransactionalInfo = null;
                    string sscc = null;
                    DocumentRef asnBookDoc = null;

                    sscc  = item.ColliNumber;
                    // The first letter of the colli number selects the row kind. K starts a
                    // standalone pallet and clears any master; # is a further item line on the
                    // current pallet and fails if there is none, for example right after an A row;
                    // A starts a master unit and clears the pallet; F starts a pallet inside the
                    // current master. Other letters change nothing, so the previous state carries
                    // over, and an empty colli number makes Substring throw. Example: rows A, F,
                    // #, F give the first F's LUID to the F and # rows, then a new LUID to the
                    // second F, all with the master set.
                    switch(sscc.Substring(0, 1))
                    {
                        case "K":
                            currentSSCCParent = sscc;
                            createdLUID = luidProvider.GetCreateLUIDWithoutCheckSum(sscc, null);
                            masterSSCC = null;
                            break;
                        case "#":
                            if (!createdLUID.HasValue)
                                throw new FensanixException(string.Format("ColliId {0} doens't have a luid", sscc));
                            break;
                        case "A":
                            createdLUID = null;
                            masterSSCC = null;
                            // The A case leaves currentSSCCParent unchanged; storLocCode receives
                            // the location the provider reports but is not used further in this
                            // method.
                            masterSSCC = luidProvider.GetCreateMasterSSCCWithoutCheckSum(sscc, out storLocCode);
                           break;
                        case "F":
                            if (!masterSSCC.HasValue)
                                throw new FensanixException(string.Format("ColliId {0} doens't have a master LUID", sscc));
                            createdLUID = null;
                            currentSSCCParent = sscc;
                            createdLUID = luidProvider.GetCreateLUIDWithoutCheckSum(sscc, null);
                            break;
                    }

                    // Rows without an item code still update the pallet state above but produce no
                    // booking, so a pallet line can stand on its own.
                    if (!string.IsNullOrEmpty(item.ItemCode) )
                    {
                        if (!itemInfoDictionary.ContainsKey(item.ItemCode))
                        {
                            throw new FensanixException(string.Format("Itemcode {0} is not correct", item.ItemCode ));
                        }
                        TordeniaItemInfo itemInfo = itemInfoDictionary[item.ItemCode];

                        // Throws unless the row's batch numbers and best-before date are present
                        // exactly when the item manages them.
                        if (checkOnItriCorrectness)
                        {
                            CheckIfItriDataIsCorrect(item, itemInfo);
                        }

                        // A transactional info key is needed only when the row supplies a value
                        // the item manages; an existing key for the same item, batches and date is
                        // reused before a new one is created.
                        if ((!string.IsNullOrEmpty(item.BatchNumber) && itemInfo.HasBatchnumber ) ||
                           (!string.IsNullOrEmpty(item.BatchNumber2) && itemInfo.HasSecondBatchNumber) ||
                           (item.BestBeforeDate.HasValue && itemInfo.HasBestBeforeDate))
                        {
                            //If at least one of these criteria return true, we should have an ITRI as well in order to continue.
                            asnItemTransactionalInfo = itemTransactionalInfoProvider.GetItemTransactionalInfoKey(item.ItemCode, item.BatchNumber, item.BatchNumber2, item.BestBeforeDate);
                            if (!asnItemTransactionalInfo.HasValue)
                            {  //The ITRI should have been created in advance. 
                                asnItemTransactionalInfo = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(item.ItemCode, item.BatchNumber, item.BatchNumber2, item.BestBeforeDate);
                            }
                        }

                        using (TordeniaAdvanceShippingNoticeIXVIVAN asnBookingObj = bookProvider.GetNewBO())
                        {
                            asnBookingObj.BaseEntry = item.BaseEntry;
                            asnBookingObj.BaseType = item.BaseType;
                            asnBookingObj.BaseLine = item.BaseLine;
                            asnBookingObj.UF1 = item.InvoiceNumber;
                            asnBookingObj.UF2 = item.SupplierCode;
                            asnBookingObj.UF3 = item.ContainerNumber;

                            // Master fields are written only when a master unit and a pallet are
                            // both current, i.e. for F rows and # rows following an F; K rows
                            // leave them unset.
                            if (masterSSCC.HasValue && createdLUID.HasValue)
                            {
                                asnBookingObj.MasterLUID = masterSSCC;
                                asnBookingObj.MasterSSCC = luidProvider.GetSSCCByLUID(Convert.ToInt32(masterSSCC));
                            }

                            asnBookingObj.LUID = createdLUID;
                            asnBookingObj.SSCC = currentSSCCParent;
  
                            if (asnItemTransactionalInfo != null)
                            {
                                asnBookingObj.ItemTransactionalInfoKey = asnItemTransactionalInfo;
                            }
                            // Converts purchase units to inventory units, treating 0 items per
                            // unit as 1: 3 purchase units of 12 give 36, and with 0 the result
                            // stays 3.
                            asnBookingObj.InventoryQuantity = item.Quantity * (itemInfo.NumberOfItemsPerPurchaseUnit != 0 ? itemInfo.NumberOfItemsPerPurchaseUnit : 1);
                            asnBookingObj.GroupBy = groupId;
                            asnBookingObj.ItemCode = item.ItemCode;
                            asnBookingObj.UnitPriceIXVIVAN = item.UnitPriceIXVIVAN;
                            // The reference key is the value AddBO returns, converted to int.
                            asnBookDoc = new DocumentRef("TORDENIA_ASND",
                                Convert.ToInt32(bookProvider.AddBO(asnBookingObj)));
                        }
                        References.Add(asnBookDoc);
                    }
                } 
                ts.Complete();
            }
            //end of UoM conversion----------------------------------------------------------

            return References;
        }

        /// <summary>
        /// Requires the row to match the item exactly: a batch number, second batch number or
        /// best-before date must be given if and only if the item manages it. The checks run in
        /// that order and the first mismatch throws its own error; a matching row returns without
        /// effect.
        /// </summary>
        private static void CheckIfItriDataIsCorrect(TordeniaAdvanceShippingNoticeInfoIXVIVAN asnInfo, TordeniaItemInfo itemInfo)
        {
            // User does not have ITRI set for item
            if ((string.IsNullOrEmpty(asnInfo.BatchNumber) && itemInfo.HasBatchnumber) ||
               (!string.IsNullOrEmpty(asnInfo.BatchNumber) && !itemInfo.HasBatchnumber) ||
               (string.IsNullOrEmpty(asnInfo.BatchNumber2) && itemInfo.HasSecondBatchNumber) ||
               (!string.IsNullOrEmpty(asnInfo.BatchNumber2) && !itemInfo.HasSecondBatchNumber) ||
               (!asnInfo.BestBeforeDate.HasValue && itemInfo.HasBestBeforeDate) ||
               (asnInfo.BestBeforeDate.HasValue && !itemInfo.HasBestBeforeDate))
            {
                if(string.IsNullOrEmpty(asnInfo.BatchNumber) && itemInfo.HasBatchnumber)
                    throw new FensanixException(FensanixErrors.ItemHasBatchnumberNoBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                if (!string.IsNullOrEmpty(asnInfo.BatchNumber) && !itemInfo.HasBatchnumber)
                    throw new FensanixException(FensanixErrors.ItemHasNoBatchnumberBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                if (string.IsNullOrEmpty(asnInfo.BatchNumber2) && itemInfo.HasSecondBatchNumber )
                    throw new FensanixException(FensanixErrors.ItemHasInternalBatchnumberNoInternalBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                if (!string.IsNullOrEmpty(asnInfo.BatchNumber2) && !itemInfo.HasSecondBatchNumber)
                    throw new FensanixException(FensanixErrors.ItemHasNoInternalBatchnumberInternalBatchnumberProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                if (!asnInfo.BestBeforeDate.HasValue && itemInfo.HasBestBeforeDate )
                    throw new FensanixException(FensanixErrors.ItemHasBBDNoBBDProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                if (asnInfo.BestBeforeDate.HasValue && !itemInfo.HasBestBeforeDate)
                    throw new FensanixException(FensanixErrors.ItemHasNoBBDBBDProvided(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());

                throw new FensanixException(FensanixErrors.ItriShouldBeSetForItem(s_log, asnInfo.ItemCode, "TORDENIA_ASND").ToString());
                
            }
        }
    }
}
