using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System.IO;
using System.Globalization;

using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// The class is containing logic of interfaces to/from SAP Business One and of Business Objects layer
	/// </summary>
	public class TordeniaItemProvider : SboItemProvider<TordeniaItem>
	{
        /// <summary> Logger instance </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the interface type resolved from configuration; it is resolved once per process
        /// and reused by every provider instance.
        /// </summary>
        private static Type s_sboItemMasterDataInterface = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaItemProvider"/> class.
		/// </summary>
		public TordeniaItemProvider()
			: base() 
		{ 
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TordeniaItemProvider"/> class.
		/// </summary>
		/// <param name="conn"></param>
		public TordeniaItemProvider(TordeniaDbConnection conn)
			: base() 
		{
            // Providers created with this constructor use the given connection for all queries and
            // transactions.
            this.Connection = conn;
 		}

        protected override void CheckBO(Collection<Foundation.FensanixError> errors, TordeniaItem bo, bool baseDocumentIsClosing)
        {
            // Base checks run first, and their errors stay in the same collection.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (bo.ShelfLifeInDays < 0)
            {
                errors.Add(FensanixErrors.ShelfLifeOfItemCanNotBeNegative(s_log, bo.ItemCode, bo.ShelfLifeInDays));
            }

            TordeniaReportProvider reportProvider = new TordeniaReportProvider(Connection);
            if (bo.ItemLabelReportKey != null)
            {
                using (TordeniaReport report = reportProvider.GetBO(bo.ItemLabelReportKey.Value))
                {
                    if (report == null)
                    {
                        errors.Add(FensanixErrors.ReportNotFoundWithCode(s_log, bo.ItemLabelReportKey.Value));
                        // A missing report ends the check here, so the copies check below runs
                        // only when a report of the right type is found.
                        return;
                    }

                    // The report type must equal "ITM-LBL" exactly; the comparison is
                    // case-sensitive and culture-invariant.
                    if (string.Compare(report.ReportTypeCode, "ITM-LBL", false, CultureInfo.InvariantCulture) != 0)
                    {
                        errors.Add(FensanixErrors.ItemLabelReportHasIncorrectReportType(s_log, bo.ItemLabelReportKey.Value));
                        // The wrong report type also ends the check, so the copy count is not
                        // reported as a second error.
                        return;
                    }

                    // The copy count is checked only when a label report key is set; without a
                    // report, any value is accepted.
                    if (bo.ItemLabelReportNumberOfCopies < 1)
                    {
                        errors.Add(FensanixErrors.ItemLabelOnItemNumberOfCopiesNotCorrect(s_log, bo.ItemCode));
                    }
                }
            }
        } // CheckBO()


        public override TordeniaItem GetNewBO()
        {
            TordeniaItem item = base.GetNewBO();
            // New items start with one copy so that setting a label report later passes the
            // copy-count check without extra input.
            item.ItemLabelReportNumberOfCopies = 1;
            return item;
        } // GetNewBO()

        protected override TordeniaItem ConvertSboObjectToBO(object obj)
        {
            // A null SBO object maps to a null business object before validation, so callers can
            // pass a failed lookup straight through.
            if (obj == null) { return null; }
            Validate.IsNotNull(obj, "SboObject");
            // Only an IItems object can be wrapped; any other SBO object type fails validation
            // here.
            Validate.IsOfType(obj, "SboObject", typeof(SAPbobsCOM.IItems));
            return new TordeniaItem((SAPbobsCOM.IItems)obj);
        } // ConvertSboObjectToBO()

        /// <summary>
        /// Returns a dictionary of SAP BO items which are belonging to the input list and are marked as
        /// not inventory returnable items. The dictionary key contains the items' SAP BO code, while the value
        /// contains the returnable item's code.
        /// </summary>
        /// <param name="returnableItemCodes">List of return item codes to be checked for returnability</param>
        /// <returns>Dictionary of SAP BO items which are belonging to the input list and are marked as
        /// not inventory returnable items. </returns>
        public TordeniaDictionary<string, string> GetNotInventoryReturnableItemsOfInventoryReturnableItems(Collection<string> returnableItemCodes)
        {
            var notReturnableItemCodesOfInventoryReturnableItemCodes = new TordeniaDictionary<string, string>();

            // An empty input returns an empty dictionary without running a query.
            if (returnableItemCodes.Count == 0)
            { return notReturnableItemCodesOfInventoryReturnableItemCodes; }

            string query = SboCommands.GetQueryGetNotInventoryReturnableItemCodeOfInventoryReturnableItems(returnableItemCodes,
                Connection.DbCultureInfo, Connection.DbTool);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string itemCode = (string)rs["ItemCode"];
                    var returnableItemCode = (string)rs["U_TORDENIA_ICRI"];
                    // An empty returnable item code is stored as null, so callers only need to
                    // test for null.
                    if (string.IsNullOrEmpty(returnableItemCode)) { returnableItemCode = null; }

                    notReturnableItemCodesOfInventoryReturnableItemCodes.Add(itemCode, returnableItemCode);
                    rs.MoveNext();
                }
            }
            return notReturnableItemCodesOfInventoryReturnableItemCodes;
        } // GetNotInventoryReturnableItemsOfInventoryReturnableItems()

        /// <summary>
        /// Returns a dictionary of all the inventory returnable items which belong to an item, recursively. 
        /// The value of each returnable item represents the ratio between the quantity of the returnable item 
        /// which can belong to the input item and the quantity of the input item.
        /// </summary>
        /// <param name="itemCode">SAP BO item which will be verified</param>
        /// <returns>Dictionary of all the inventory returnable items which belong to an item, recursively. 
        /// The value of each returnable item represents the ratio between the quantity of the returnable item 
        /// which can belong to the input item and the quantity of the input item.</returns>
        public TordeniaDictionary<ReturnableItemInfo, double> GetReturnableItemsOfItem(string itemCode, string cardCode, DateTime transactionDate,
            TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache, string sapWhs)
        {
            var returnableItems = GetReturnableItemsOfItem(itemCode, sapWhs);

            var startUpValues = Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues.GetStartUpValues(this.Connection);
            string localCurrency = startUpValues.LocalCurrency;

            foreach (var returnableItem in returnableItems)
            {
                var returnableItemInfo = returnableItem.Key;
                // The price is requested for the accumulated ratio quantity of this returnable
                // item, not for a single unit.
                var price = GetItemPrice(cardCode, returnableItemInfo.ItemCode, returnableItem.Value, transactionDate);
                if (price != null)
                {
                    returnableItemInfo.Currency = price.Currency;
                    returnableItemInfo.Price = price.Price;
                }
                else
                {
                    // With no price found, the item is priced at zero in the local currency, so
                    // every entry ends up with a currency.
                    returnableItemInfo.Price = 0;
                    returnableItemInfo.Currency = localCurrency;
                }
            }

            return returnableItems;
        }

        /// <summary>
        /// Returns a dictionary of all the inventory returnable items which belong to an item, recursively. 
        /// The value of each returnable item represents the ratio between the quantity of the returnable item 
        /// which can belong to the input item and the quantity of the input item.
        /// </summary>
        /// <param name="itemCode">SAP BO item which will be verified</param>
        /// <returns>Dictionary of all the inventory returnable items which belong to an item, recursively. 
        /// The value of each returnable item represents the ratio between the quantity of the returnable item 
        /// which can belong to the input item and the quantity of the input item.</returns>
        private TordeniaDictionary<ReturnableItemInfo, double> GetReturnableItemsOfItem(string itemCode, string sapWhs)
        {
            var returnableItems = new TordeniaDictionary<ReturnableItemInfo, double>();

            string queryToolTableCreator;
            string query = SboCommands.GetQueryGetReturnableItemsOfItemsRecursive(itemCode, Connection.DbCultureInfo, Connection.DbTool, out queryToolTableCreator);

            // The helper-table statement (HANA's CALL filling the bill of materials) runs first when the
            // command builder returned one; other servers use the main query alone.
            if (!string.IsNullOrEmpty(queryToolTableCreator))
            {
                SboRecordsetHelper.RunQueryNoReturn(s_log, queryToolTableCreator, Connection);
            }

            using (var rs = SboRecordsetHelper.RunQuery<TordeniaGetReturnableItemsOfItemView>(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    // Rows that are not returnable items are skipped.
                    if(!rs.IsReturnableItem) { rs.MoveNext(); continue; }

                    var returnableItemInfo = new ReturnableItemInfo();
                    returnableItemInfo.ItemCode = rs.ItemCode;
                    returnableItemInfo.Currency = rs.Currency;
                    returnableItemInfo.VatGroupPurchase = rs.VatGroupPurchase;
                    returnableItemInfo.VatGroupSales = rs.VatGroupSales;
                    // The price starts at zero here; the public overload fills in the real price.
                    returnableItemInfo.Price = 0;
                    returnableItemInfo.SapWhs = sapWhs;
                    // Rows for the same returnable item are merged into one entry by summing their
                    // quantities.
                    AddReturnableItem(returnableItems, returnableItemInfo, rs.Quantity);


                    rs.MoveNext();
                }

            }

            return returnableItems;
        } // GetReturnableItemsOfItem()

        private static void AddReturnableItem(TordeniaDictionary<ReturnableItemInfo, double> returnableItems, ReturnableItemInfo returnableItem, double quantity)
        {
            // An equal key already present gets the new quantity added, e.g. rows with 2 and 3
            // give 5.
            if (returnableItems.ContainsKey(returnableItem))
            {
                returnableItems[returnableItem] += quantity;
            }
            else
            {
                returnableItems.Add(returnableItem, quantity);
            }
        }

        private static ISboItemMasterDataInterface GetSboItemMasterDataInterface(TordeniaDbConnection conn)
        {
            // Double-checked locking: the type is resolved from the database only on first use,
            // and the second null test stops two threads from both resolving it.
            if (s_sboItemMasterDataInterface == null)
            {
                // The static logger serves as the shared lock object.
                lock (s_log)
                {
                    if (s_sboItemMasterDataInterface == null)
                    {
                        // Get property ISBOIMD
                        TordeniaProperty property = (new TordeniaPropertyProvider(conn)).GetBO("ISBOIMD");

                        // Get extension of property
                        using (TordeniaExtension extensionInterface = (new TordeniaExtensionProvider(conn)).GetBO(property.ExtensionCode))
                        {
                            if (extensionInterface != null)
                            {
                                string sTypeName = extensionInterface.Type;
                                // If resolution fails, the exception below leaves the cached type
                                // null, so the next call tries again.
                                s_sboItemMasterDataInterface = TypeResolver.GetType(sTypeName, false);
                                if (s_sboItemMasterDataInterface == null)
                                {
                                    throw new FensanixException(string.Format("The interfacing of type '{0}' can NOT be found.", sTypeName));
                                }
                            }
                            else
                            {
                                throw new FensanixException("Item master data interface: No interfacing is set.");
                            }
                        } // TordeniaExtension extensionInterface 
                    } // if ... s_sboItemMasterDataInterface == null
                } // lock
            } // if ... s_sboItemMasterDataInterface ...
            // The type is cached, but each call gets a new interface instance.
            return (ISboItemMasterDataInterface)Activator.CreateInstance(s_sboItemMasterDataInterface);
        }

        private static TordeniaDictionary<String, TordeniaParameterValue> GetSboItemMasterDataInterfaceParameters(string propertyCode, TordeniaDbConnection conn)
        {
            // A null property code falls back to the default item master data property "ISBOIMD".
            if (propertyCode == null) { propertyCode = "ISBOIMD"; }

            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(conn);
            return provider.GetParameterValuesAsDictionary(propertyCode, true, true, true, true);
        }

		/// <summary>
		/// Logic of item master data export (outgoing interface)
		/// </summary>
		/// <param name="intfLogDocEntry">document entry of an existing interface monitor to retry, or null for a new one</param>
		/// <param name="interfacingParameters">additional interfacing parameters</param>
		/// <param name="dbConn">database connection</param>
		public TordeniaInterfaceMonitor ExportItemMasterData(int? intfLogDocEntry, IDictionary<string, TordeniaParameterValue> interfacingParameters, TordeniaDbConnection dbConn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(dbConn);
            TordeniaInterfaceMonitor intfMon = null;

            // The monitor is added or loaded in its own transaction before the export starts, so
            // it exists even if the export fails.
            dbConn.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<object>((connection, parameters) =>
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = BusinessObjects.TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "4_ALL";

                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    // A given DocEntry means a retry of an earlier run, so only the retry counter
                    // changes.
                    intfMon.NumberOfRetries++;
                }
                return null;
            }));

            bool doExportDocument = true;
            var listOfFileNames = new Collection<KeyValuePair<string, string>>();
            try
            {
                dbConn.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<object>((connInDelegate, parameters) =>
                {
                    try
                    {
                        // Get output path
                        TordeniaConfigProvider configProvider = new TordeniaConfigProvider(connInDelegate);
                        TordeniaConfig config = configProvider.GetBO("IM_O_PTH");

                        TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(connInDelegate);
                        IConvertor conv = convProvider.GetConvertor(config.ConvertorCode);

                        string outputPath = Convert.ToString(conv.ConvertStringToObject(config.ConfigValue));

                        // Create dictionary for standard parameters
                        TordeniaDictionary<string, TordeniaParameterValue> exportParameters = new TordeniaDictionary<string, TordeniaParameterValue>(GetSboItemMasterDataInterfaceParameters(null, connInDelegate));

                        // Add aditional parameters
                        if (interfacingParameters != null)
                        {
                            foreach (KeyValuePair<string, TordeniaParameterValue> kvp in interfacingParameters)
                            {
                                // Extra parameters override standard ones that have the same key.
                                exportParameters[kvp.Key] = kvp.Value;
                            }
                        }

                        // Create output folder
                        Directory.CreateDirectory(outputPath);

                        // Execute ExportItemMasterData method 
                        if (!GetSboItemMasterDataInterface(connInDelegate).ExportItemMasterData(exportParameters, connInDelegate, delegate(string fileNameInDelegate, byte[] fileBytes, string customPath)
                        {
                            // Only the first written file's name is stored on the monitor; later
                            // files appear only in the success lines.
                            if (string.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileNameInDelegate;
                            }


                            // A non-empty custom path from the interface replaces the configured
                            // output folder for that file.
                            string pathFileName = Path.Combine(string.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                            listOfFileNames.Add(new KeyValuePair<string, string>(pathFileName, pathFileName + ".tmp"));
                            // Files are first written with a ".tmp" suffix and get their final
                            // name only after the whole export reports success.
                            File.WriteAllBytes(pathFileName + ".tmp", fileBytes);

                            // Add success line
                            TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                            line.CreateDateTime = DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                            line.Message = pathFileName;
                        }))
                        {
                            // A false result means the interface exported nothing; the monitor is
                            // deleted below and the method returns null.
                            doExportDocument = false;

                            TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                            line.CreateDateTime = DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        }
                        else
                        {
                            // All temporary files are renamed only after the interface finishes,
                            // so readers of the output folder never see a partial set.
                            foreach (KeyValuePair<string, string> item in listOfFileNames)
                            {
                                File.Move(item.Value, item.Key);
                            }
                        }

                        // Update monitor status
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception e)
                    {
                        // Exceptions inside the transaction are logged and rethrown so that the
                        // transaction rolls back; the error line is added by the outer catch.
                        s_log.Error("", e);

                        throw;
                    }
                    return null;
                }));
            }
            catch (Exception e)
            {
                // Exceptions from the export and the transaction call end up here; the temporary
                // files written so far are removed.
                s_log.Error("", e);
                // Update monitor status
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;

                // Add error line
                TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                line.CreateDateTime = DateTime.Now;
                line.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                line.Message = e.Message;


                foreach (KeyValuePair<string, string> item in listOfFileNames)
                {
                    if (File.Exists(item.Value))
                    {
                        File.Delete(item.Value);
                    }
                }
            }

            // The monitor is saved or deleted in a separate transaction, so its final state is
            // stored whatever the export transaction did.
            dbConn.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<object>((connInDelegate, parameters) =>
                {
                    if (doExportDocument)
                    {
                        intfMonProv.UpdateBO(intfMon, false, false);
                    }
                    else
                    {
                        intfMonProv.DeleteBO(intfMon);
                    }
                    return null;
                }));

            // Callers get null when nothing was exported, because no monitor record is kept in
            // that case.
            if (!doExportDocument)
            {
                return null;
            }

            return intfMon;
        } // ExportItemMasterData()

		/// <summary>
		/// Logic of item master data import (incoming interface)
		/// </summary>
		/// <param name="intfLogDocEntry">document entry of an existing interface monitor to reprocess, or null to process the input folder</param>
		public void ImportItemMasterData(int? intfLogDocEntry)
		{

            string errorPath;
            ISboItemMasterDataInterface intf;

            try
            {
                // Create Connection
                TordeniaDbConnection dbConn = Connection;

                TordeniaConfigProvider configProvider = new TordeniaConfigProvider(dbConn);
                TordeniaConfig config = configProvider.GetBO("IM_I_PTH");

                TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(dbConn);
                IConvertor conv = convProvider.GetConvertor(config.ConvertorCode);

                string inputPath = Convert.ToString(conv.ConvertStringToObject(config.ConfigValue));

                config = configProvider.GetBO("IM_I_A_P");
                string archivePath = Convert.ToString(conv.ConvertStringToObject(config.ConfigValue));

                config = configProvider.GetBO("IM_I_E_P");
                errorPath = Convert.ToString(conv.ConvertStringToObject(config.ConfigValue));


                // Get interfacing from property ISBOIMD
                intf = GetSboItemMasterDataInterface(dbConn);

                // Create folders if not yet exists
                Directory.CreateDirectory(inputPath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                // Reprocessing handles exactly one file; "REPROCESSING" is only a placeholder,
                // replaced below by the monitor's file in the error folder.
                string[] fileNames = intfLogDocEntry == null ? intf.GetFiles(inputPath) : new[] {"REPROCESSING"};
                foreach (string fileName in fileNames)
                {
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(dbConn);
                    TordeniaInterfaceMonitor intfMon = null;

                    var fileInfo = new FileInfo(fileName);
                    // Each file gets its own monitor, added or loaded in its own transaction
                    // before the import starts.
                    dbConn.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<bool>((connInDelegate, parameters) =>
                    {
                        if (!intfLogDocEntry.HasValue)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = BusinessObjects.TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = "4_ALL";
                            intfMon.FileName = fileInfo.Name;

                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            // A reprocessed file is read from the error folder under the name
                            // stored on the monitor.
                            fileInfo = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }
                        return true;
                    }));

                    // Import item master data
                    bool imported = false;
                    try
                    {
                        // The import runs in its own transaction, separate from the monitor
                        // updates.
                        Connection.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<bool>((connInDelegate, parameters) =>
                        {
                            // The interface needs an SboConnection, so any other connection type
                            // fails validation here.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            var sboConnection = (SboConnection) connInDelegate;
                            intf.ImportItemMasterData(fileInfo.FullName, sboConnection);
                            return true;
                        }));
                        imported = true;

                        // Update monitor status
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                        // Add success line
                        TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                        line.CreateDateTime = DateTime.Now;
                        line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        // Move a file to Archive
                        string newFileName = Path.Combine(archivePath, fileInfo.Name);
                        // The file is moved to the archive only after a successful import; if it
                        // is gone, the error branch below records it.
                        if (File.Exists(fileInfo.FullName))
                        {
                            File.Move(fileInfo.FullName, newFileName);
                        }
                        else
                        {
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);
                        // If moving the file to the error folder fails, the nested catch still
                        // records an error line.
                        try
                        {
                            // Update monitor status
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;

                            // Add error line
                            TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                            line.CreateDateTime = DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            line.Message = SboProvider.GetErrorMessage(ex);

                            // Move a file to error path
                            string newFileName = Path.Combine(errorPath, fileInfo.Name);
                            if (File.Exists(fileInfo.FullName))
                            {
                                File.Move(fileInfo.FullName, newFileName);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName));
                            }
                        }
                        catch (Exception exEx)
                        {
                            s_log.Error("", exEx);
                            // Update monitor status
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;

                            // Add error line
                            TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                            line.CreateDateTime = DateTime.Now;
                            line.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            line.Message = exEx.Message;
                        }
                    }

                    // The monitor is saved after every file, whether the import succeeded or
                    // failed.
                    dbConn.InvokeMethodInTransactionWithRetries(new DelegateWithTordeniaDbConnection<bool>((connInDelegate, parameters) =>
                    {
                        intfMonProv.UpdateBO(intfMon, false, false);
                        return true;
                    }));
                }
            }
            catch (Exception e)
            {
                // Configuration or folder failures stop the whole run and are only logged; nothing
                // is rethrown to the caller.
                s_log.Error("", e);
            }
		} // ImportItemMasterData()

    }
}
