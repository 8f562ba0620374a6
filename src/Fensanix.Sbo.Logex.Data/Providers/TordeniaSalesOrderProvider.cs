/*
 * Moves sales orders between the SBO company database and files on disk, and builds the query that
 * lists open sales orders for a warehouse. For open orders, a controller type named by the
 * "OSOCTRL" property's extension is created once, cached in a static field and handed the current
 * connection and parameter values. Import resolves a sales order interface type from the
 * "ISBOSRDR" property and runs each file through it. Each file gets an interface monitor record,
 * created or reloaded in one transaction, the import in a second, and the DocNum lookup plus the
 * monitor save in a third; the file then moves to the processed or error folder. Export reads the
 * order header and lines with the nested BuildQuery SQL, works out gross prices and totals, writes
 * the interface's file bytes, then updates or deletes the monitor record.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController;
using Fensanix.Sbo.Logex.Data.Utilities;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Adds import, export and open-order query operations to the generic SBO sales order provider
    /// for Tordenia order and line types. Every method reads the Connection property inherited from
    /// the base class.
    /// </summary>
    public class TordeniaSalesOrderProvider : SboSalesOrderProvider<TordeniaSalesOrder, TordeniaSalesOrderLine>
    {
        #region Private members
        /// <summary>
        /// Class-wide logger. GetSboSalesOrderInterface also locks on this object, so the static
        /// field doubles as the lock for resolving the interface type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// A single controller instance shared by every provider instance in the process. It is
        /// filled on the first successful call to GetOpenSalesOrderController and never cleared, so
        /// later providers reuse it and only swap its Connection.
        /// </summary>
        private static Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController.IOpenSalesOrderController s_openSalesOrderController;
        /// <summary>
        /// Only the resolved Type is cached here, not an instance. GetSboSalesOrderInterface
        /// creates a new object from this Type on every call.
        /// </summary>
        private static Type s_tordeniaSalesOrderInterface;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Connection unset; it must be assigned before any method that reads Connection or
        /// base.Connection is called.
        /// </summary>
        public TordeniaSalesOrderProvider()
        {
        }
        /// <summary>
        /// Create a new instance of the TordeniaSalesOrderProvider class.
        /// </summary>
        /// <param name="conn">A valid TordeniaDbConnection object.</param>
        public TordeniaSalesOrderProvider(TordeniaDbConnection conn)
        {
            // All provider calls in this class build their sub-providers and queries from this
            // connection.
            Connection = conn;
        }
        #endregion

        #region Methods to export open sales orders

        /// <summary>
        /// Creates the query to retrieve the open sales orders based on the parameters of the sales order controller and the selected warehouse.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">A warehouse code</param>
        /// <returns>The generated SQL query</returns>
        public string GetOpenSalesOrdersQuery(string tordeniaWarehouseCode)
        {
            // May be the cached instance built by an earlier provider, so it can still hold that
            // provider's connection.
            Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController.IOpenSalesOrderController controller = GetOpenSalesOrderController();
            // Reassigned on every call so the query is generated against this provider's
            // connection and not the one stored when the shared controller was first created.
            controller.Connection = base.Connection;
            // Parameter values are read fresh from the database on each call, so changes to the
            // "OSOCTRL" parameters take effect without resetting the cached controller.
            return controller.GetOpenSalesOrderQuery(GetOpenSalesOrderControllerParameters(), tordeniaWarehouseCode);
        }
        /// <summary>
        /// Resolves the controller in three steps: property "OSOCTRL" gives an extension code, the
        /// extension record gives a type name, and TypeResolver turns that name into a Type that
        /// Activator instantiates with its parameterless constructor. The instance is cached in
        /// s_openSalesOrderController. When the extension record is missing or the type cannot be
        /// found, nothing is cached and null is returned, so the next call repeats the whole
        /// lookup.
        /// </summary>
        public Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController.IOpenSalesOrderController GetOpenSalesOrderController()
        {
            if (s_openSalesOrderController == null)
            {
                var prpTransactionLog = (new TordeniaPropertyProvider(base.Connection)).GetBO("OSOCTRL");                
                // The extension object is disposable; it is released once its Type string has been
                // read. A null result skips creation and leaves the cache empty.
                using (var extControllerTransactionLog = (new TordeniaExtensionProvider(base.Connection)).GetBO(prpTransactionLog.ExtensionCode))
                {
                    if (extControllerTransactionLog != null)
                    {
                        string controllerCode = extControllerTransactionLog.Type;
                        // The type name comes from data, not code, so the result is checked for
                        // null just below before any instance is created.
                        Type openSalesOrderController = TypeResolver.GetType(controllerCode, false);

                        if (openSalesOrderController == null)
                        {
                            // Only logged here; the caller gets the still-empty cache field, which
                            // is null at this point.
                            s_log.ErrorFormat("The open sales order controller of type '{0}' can NOT be found.", controllerCode);
                            return s_openSalesOrderController;
                        }

                        // The resolved type must implement IOpenSalesOrderController and have a
                        // public parameterless constructor, otherwise the cast or CreateInstance
                        // throws and nothing is cached.
                        s_openSalesOrderController = (IOpenSalesOrderController)Activator.CreateInstance(openSalesOrderController);
                        // Stores the connection current at creation time. Later callers overwrite
                        // it (see GetOpenSalesOrdersQuery), because the instance outlives this
                        // provider.
                        s_openSalesOrderController.Connection = base.Connection;
                    }
                }
            }
            return s_openSalesOrderController;
        }
        /// <summary>
        /// Loads all parameter values of the "OSOCTRL" group as a dictionary keyed by parameter
        /// name; the same group code is used to find the controller itself.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetOpenSalesOrderControllerParameters()
        {
            return (new TordeniaParameterValueProvider(base.Connection)).GetParameterValuesAsDictionary("OSOCTRL", true, true, true, true);
        } 
        public string GetOpenSalesOrderScreenLocalizationKey()
        {
            // Goes through GetOpenSalesOrderController, so the first call here can also trigger
            // the controller lookup and caching.
            return GetOpenSalesOrderController().GetLocalizationKey(base.Connection);
        }
        #endregion

        #region Sales order import methods

        /// <summary>
        /// Adds the XML sales order through AddBOXml and returns a reference built from the new
        /// DocEntry. The serializer is passed as a delegate, so serialization only happens if
        /// AddBOXml invokes it.
        /// </summary>
        DocumentRef AddSalesOrder(TordeniaXmlSalesOrder salesOrder)
        {
		    // AddBOXml receives the enum name of oOrders as text, while the returned DocumentRef
		    // uses the enum's numeric value as text. The two strings differ, so they are not
		    // interchangeable. The returned object is converted to int as the new DocEntry.
		    int addedDocEntry = Convert.ToInt32(AddBOXml(salesOrder.BO.Head, salesOrder.BO.Document_Lines, (SAPbobsCOM.BoObjectTypes.oOrders).ToString(), () => salesOrder.Serialize()));
            
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oOrders).ToString(), addedDocEntry);
        }
        /// <summary>
        /// Resolves the type named by the "ISBOSRDR" property's extension, using the same property,
        /// extension and TypeResolver chain as the open order controller, and returns a new
        /// instance of it. The Type is resolved once under a lock with a double null check, so
        /// concurrent first calls resolve it only once. When no extension is configured, the field
        /// stays null and the lookup is attempted again on the next call.
        /// </summary>
        private static ISboSalesOrderInterface GetSboSalesOrderInterface(TordeniaDbConnection conn)
        {
            if (s_tordeniaSalesOrderInterface == null)
            {
                // The second null check inside the lock stops a thread that waited here from
                // resolving and overwriting a Type that another thread just stored.
                lock (s_log)
                {
                    if (s_tordeniaSalesOrderInterface == null)
                    {
                        var prpTransactionLog = (new TordeniaPropertyProvider(conn)).GetBO("ISBOSRDR");
                        using (var extControllerTransactionLog = (new TordeniaExtensionProvider(conn)).GetBO(prpTransactionLog.ExtensionCode))
                        {
                            if (extControllerTransactionLog != null)
                            {
                                string controllerCode = extControllerTransactionLog.Type;
                                s_tordeniaSalesOrderInterface = TypeResolver.GetType(controllerCode, false);

                                if (s_tordeniaSalesOrderInterface == null)
                                {
                                    s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", controllerCode);
                                    return (ISboSalesOrderInterface)Activator.CreateInstance(s_tordeniaSalesOrderInterface);
                                }
                            }
                            else
                            {
                                // With no extension configured, s_tordeniaSalesOrderInterface
                                // stays null.
                                s_log.ErrorFormat("Import sales order: No controller is set.");
                            }
                        }
                    }
                }
            }
            // A fresh instance per call, so the interface object holds no state between imports or
            // exports.
            return (ISboSalesOrderInterface)Activator.CreateInstance(s_tordeniaSalesOrderInterface);
        }
        /// <summary>
        /// Imports every file the sales order interface lists in the configured input folder or,
        /// when intfLogDocEntry is given, retries the single file recorded on that monitor entry.
        /// Every exception is logged and swallowed at the end, so callers get no error signal. An
        /// exception that escapes the per-file handling, such as a failed monitor creation, also
        /// stops the remaining files.
        /// </summary>
        public void ImportSalesOrder(int? intfLogDocEntry)
        {
            try
            {
                // The same connection object serves the monitor transactions here and the import
                // transaction below, which reads it through base.Connection.
                var conn = Connection;
                TordeniaConfigProvider cfgProv = new TordeniaConfigProvider(conn);

                // Get path where new sales order files can be found and to be processed.
                var cfgSBoFilesPath = cfgProv.GetBO("IM_I_PTH");
                // The convertor chosen by the input path config is also used to convert the
                // processed and error path values below.
                var convertor = (new TordeniaConvertorProvider(conn)).GetConvertor(cfgSBoFilesPath.ConvertorCode);
                string sboFilesPath = Convert.ToString(convertor.ConvertStringToObject(cfgSBoFilesPath.ConfigValue));
                // Processed files are moved into this folder. A file already there with the same
                // name is replaced.
                var cfgProcessedFilesPath = cfgProv.GetBO("IM_I_A_P");
                string sboFilesProcessedPath = Convert.ToString(convertor.ConvertStringToObject(cfgProcessedFilesPath.ConfigValue));
                // Failed files are moved into this folder, and reprocessing reads its file back
                // from here.
                var cfgSboFilesErrorPath = cfgProv.GetBO("IM_I_E_P");
                string sboFilesErrorPath = Convert.ToString(convertor.ConvertStringToObject(cfgSboFilesErrorPath.ConfigValue));

                // Resolved before any folder is touched, so a missing or unresolvable interface
                // ends the run before any directory is created.
                var isSalesOrderInterface = GetSboSalesOrderInterface(conn);

                // Directory.CreateDirectory does nothing when the folder already exists, so these
                // calls are safe to repeat on every run.
                Directory.CreateDirectory(sboFilesPath);
                Directory.CreateDirectory(sboFilesProcessedPath);
                Directory.CreateDirectory(sboFilesErrorPath);
                // Import files
                foreach (string fileName in (intfLogDocEntry != null)? new []{"REPROCESSING"} : isSalesOrderInterface.GetFiles(sboFilesPath))
                {
                    // A new monitor provider and monitor reference for each file, so no monitor
                    // state carries over from one file to the next.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;

                    // In reprocessing mode fileName is only the placeholder text "REPROCESSING".
                    // This FileInfo is replaced inside the transaction below by the error-folder
                    // path of the file named in the stored monitor.
                    var fileInfo = new FileInfo(fileName);

                    // Create intf log.
                    conn.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) =>
                    {
                        // First attempt: creates a monitor with status New, direction Import and
                        // type SALES_ORDER. It stores only the file name without its folder, which
                        // is what a later reprocessing run combines with the error folder.
                        if (intfLogDocEntry == null)
                        {
                            intfMon = intfMonProv.GetNewBO();

                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.SALES_ORDER;
                            intfMon.FileName = fileInfo.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            // Reprocessing: the stored monitor is reloaded and its file is looked
                            // for in the error folder. The retry counter is only raised in memory
                            // here and is saved by UpdateBO in the final transaction.
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                            fileInfo = new FileInfo(Path.Combine(sboFilesErrorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }
                        return true;
                    });

                    // Set once the import transaction has committed. If a later step such as
                    // moving the file fails, the catch block still keeps the status Processed and
                    // only adds an Error history line.
                    bool imported = false;
                    try
                    {
                        int? linkedDocEntry = null;
                        // The import runs in its own retried transaction. If it fails, the monitor
                        // created above has already been committed and stays in the database, so
                        // the failure can be recorded on it.
                        base.Connection.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) =>
                        {
                            // The interface needs an SboConnection; Validate stops with an error
                            // before the interface is called when the delegate connection is of
                            // another type.
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            var sboConn = (SboConnection)connInDelegate;

                            // The interface reads the file and returns the DocEntry of the order
                            // it created, or null when no order is linked.
                            linkedDocEntry = isSalesOrderInterface.ImportSalesOrder(fileInfo.FullName, sboConn);
                            return true;
                        });
                        imported = true;
                        // Stored only after the transaction commits, so the monitor never points
                        // to an order whose creation was rolled back.
                        intfMon.LinkedDocEntry = linkedDocEntry;



                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        // The history line is created in memory on the monitor and saved together
                        // with it by UpdateBO in the final transaction.
                        var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        string sboFileNameProcessed = Path.Combine(sboFilesProcessedPath, fileInfo.Name);
                        // A missing source file after a successful import is raised as
                        // FileNotFound; the catch below then logs it and adds an Error line while
                        // the status stays Processed.
                        if (File.Exists(fileInfo.FullName))
                        {
                            // Move file to processed path
                            if (File.Exists(sboFileNameProcessed))
                            {
                                // File.Move throws when the target exists, so an earlier processed
                                // file with the same name is deleted first and the newer one
                                // replaces it.
                                File.Delete(sboFileNameProcessed);
                            }
                            File.Move(fileInfo.FullName, sboFileNameProcessed);
                        }
                        else { throw new FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName)); }
                    }
                    catch (Exception e)
                    {
                        // Covers failures of the import itself and of the steps after it. The
                        // imported flag decides whether the status becomes Error or stays
                        // Processed.
                        s_log.Error("", e);
                        try
                        {
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            // SboProvider.GetErrorMessage turns the exception into the text stored
                            // on the history line.
                            intfMonLine.Message = SboProvider.GetErrorMessage(e);

                            // Unlike the processed branch, an existing file of the same name in
                            // the error folder is not deleted first. File.Move then throws, and
                            // the inner catch below records that message instead.
                            var sboError = Path.Combine(sboFilesErrorPath, fileInfo.Name);
                            if (File.Exists(fileInfo.FullName))
                            {
                                // Move file to error path
                                File.Move(fileInfo.FullName, sboError);
                            }
                            else { throw new FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName)); }
                        }
                        catch (Exception ex)
                        {
                            // Reached when recording the failure or moving the file to the error
                            // folder fails. A second Error history line is added with the raw
                            // exception message, so the monitor can end up with two error lines
                            // for one attempt.
                            s_log.Error("", ex);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonLine.Message = ex.Message;
                        }
                    }

                    // Final transaction for the file: looks up the order's DocNum, then saves the
                    // monitor status, retry count and any history lines added above, whether the
                    // import succeeded or not.
                    conn.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) =>
                    {
                        if (intfMon.LinkedDocEntry != null)
                        {
                            // Builds the query that reads DocNum from the ORDR table for the
                            // DocEntry returned by the import.
                            string query = SboCommands.GetDocNumFromSboDocument("ORDR", (int)intfMon.LinkedDocEntry, connInDelegate.DbCultureInfo);
                            using (ISboRecordset rec1 = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                            {
                                // When no row is found, LinkedDocNum keeps its previous value,
                                // which for a new monitor means it stays unset.
                                if (!rec1.EoF)
                                {
                                    intfMon.LinkedDocNum = rec1.GetTypedValue<int>("DocNum");
                                }
                            }
                        }
                        intfMonProv.UpdateBO(intfMon);
                        return true;
                    });

                }
            }
            catch (Exception e)
            {
                // Outer guard for config reading, interface resolution, folder creation and
                // anything escaping the per-file handling; the error is only logged.
                s_log.Error("", e);
            }
        }
        /// <summary>
        /// Builds a sales order from imported data, adds it, links any serial numbers to its lines,
        /// and returns the new DocEntry. Validation errors are raised as FensanixException before
        /// anything is added.
        /// </summary>
        public int ImportSalesOrderData(SboSalesOrderData salesOrderData)
        {
            // Maps a document line number to the serial numbers of that line, keyed by serial key.
            // It is filled while lines are built, passed by ref to AddDocumentLineInfoToBOMBO, and
            // read after the order is added to create one serial link record per entry.
            TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> addedSerialsFromInterface = new TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>>();
            // Both collections start as null and are only passed by ref to
            // AddDocumentLineInfoToBOMBO, which may fill them; this method does not read them
            // afterwards.
            TordeniaDictionary<int, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<ReasonInfo>>> generatedPlusTransactions = null;
            TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> documentLineCompareInfo = null;

            TordeniaSerialNumberProvider serProv = new TordeniaSerialNumberProvider(Connection);
            
            // Stays -1 until AddSalesOrder returns, so the serial number check in the line loop
            // runs before any order DocEntry exists.
            int addedSalesOrderDocEntry = -1;
            TordeniaXmlSalesOrder salesOrder = new TordeniaXmlSalesOrder();
            TordeniaBOMBODocumentRow salesOrderDocument = salesOrder.GetNewAddedDocument();
            // Every order created through this method is stored with U_TORDENIA_INFC set to "Y".
            salesOrderDocument.U_TORDENIA_INFC = "Y";
            salesOrderDocument.CardCode = salesOrderData.CardCode;
            // Optional header values are only assigned when present, so the XML document leaves
            // those fields at their defaults otherwise.
            if (salesOrderData.FederalTaxID != null)
            {
                salesOrderDocument.FederalTaxID = salesOrderData.FederalTaxID;
            }
            salesOrderDocument.Comments = salesOrderData.Comments;
            // The due date is converted to the string form that the XML business object helper
            // produces.
            salesOrderDocument.DocDueDate = TordeniaXmlBOHelper.DateAsString(salesOrderData.DocDueDate);
            salesOrderDocument.NumAtCard = salesOrderData.NumAtCard;
            salesOrderDocument.PickRemark = salesOrderData.PickPackRemarks;

            if (salesOrderData.ContactPersonCode != null)
            {
                salesOrderDocument.ContactPersonCode = (int)salesOrderData.ContactPersonCode;
            }
            if (salesOrderData.TransportCode != null)
            {
                salesOrderDocument.TransportationCode = (int)salesOrderData.TransportCode;
            }
            if (!String.IsNullOrEmpty(salesOrderData.LanguageShortName))
            {
                TordeniaUserLanguageProvider userLangProv = new TordeniaUserLanguageProvider();
                
                // Turns the short language name into the numeric language code through
                // TordeniaUserLanguageProvider.
                salesOrderDocument.LanguageCode = userLangProv.GetLanguageCode(salesOrderData.LanguageShortName, Connection);
            }
            if (!string.IsNullOrEmpty(salesOrderData.PaymentTerms))
			{
                // Looks up the payment group by its terms text. No matching row throws before
                // anything is added; with several matches the first row's GroupNum is used.
                var query = SboCommands.GetPaymentGroupCode(salesOrderData.PaymentTerms, Connection.DbCultureInfo);
                using (var recPaymentTerms = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (recPaymentTerms.RecordCount < 1)
                    {
                        throw new FensanixException("Unknown payment terms '" + salesOrderData.PaymentTerms + "'");
                    }

                    salesOrderDocument.PaymentGroupCode = recPaymentTerms.GetTypedValue<int>("GroupNum");
                }
			}
            if (salesOrderData.AllowMultipleDeliveries != null)
            {
                // The nullable value is written as its ToString text.
                salesOrderDocument.PartialSupply = salesOrderData.AllowMultipleDeliveries.ToString();
            }
            if (!String.IsNullOrEmpty(salesOrderData.DocCurrency))
            {
                salesOrderDocument.DocCurrency = salesOrderData.DocCurrency;
            }
            // Header user fields are copied by their field name as key. Null values are skipped,
            // so they cannot blank out a default.
            foreach (string key in salesOrderData.UserFields.Keys)
            {
                if (salesOrderData.UserFields[key] != null)
                {
                    salesOrderDocument[key] = salesOrderData.UserFields[key];
                }
            }

            #region Set ship to and bill to addresses
            //set ship to and bill to addresses
            salesOrderDocument.ShipToCode = null;
            // For a managed business partner the ship-to must match one of the partner's existing
            // "S" addresses on country, street, city and zip code, compared case-insensitively.
            // The first fully matching row's Address name becomes ShipToCode and no address lines
            // are added. Example: with two addresses where the first differs only in city and the
            // second matches, ShipToCode becomes the second one's Address.
            if (salesOrderData.ManagedBP)
            {
                var query = SboCommands.GetQueryGetAddresses(salesOrderDocument.CardCode, "S", null, Connection.DbCultureInfo);

                using (var recAdd = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    // Holds the mismatch of the most recently checked address. When no address
                    // matches, only the last row's error is reported.
                    FensanixError error = null;

                    #region Find address
                    // Fields are checked in the fixed order country, street, city, zip code, so
                    // each row only reports its first mismatching field.
                    while (!recAdd.EoF)
                    {
                        // error: country not matching
                        if (String.Compare(recAdd.GetTypedValue<string>("Country"), salesOrderData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            error = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(null, salesOrderDocument.CardCode, recAdd.GetTypedValue<string>("Country"), salesOrderData.ShipTo.CountryCode);
                        }
                        // error: street not matching
                        else if (String.Compare(recAdd.GetTypedValue<string>("Street"), salesOrderData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            error = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(null, salesOrderDocument.CardCode, recAdd.GetTypedValue<string>("Street"), salesOrderData.ShipTo.Street);
                        }
                        // error: city not matching
                        else if (String.Compare(recAdd.GetTypedValue<string>("City"), salesOrderData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            error = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(null, salesOrderDocument.CardCode, recAdd.GetTypedValue<string>("City"), salesOrderData.ShipTo.City);
                        }
                        // error: zipcode not matching
                        else if (String.Compare(recAdd.GetTypedValue<string>("ZipCode"), salesOrderData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            error = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(null, salesOrderDocument.CardCode, recAdd.GetTypedValue<string>("ZipCode"), salesOrderData.ShipTo.PostalCode);
                        }
                        else
                        {
                            salesOrderDocument.ShipToCode = recAdd.GetTypedValue<string>("Address");
                            break;
                        }

                        recAdd.MoveNext();
                    }
                    #endregion

                    // Sub error handling
                    if (string.IsNullOrEmpty(salesOrderDocument.ShipToCode))
                    {
                        // No address rows at all leaves error null and gives
                        // NoShipToAddressFoundForBP; otherwise the last mismatch is logged and
                        // thrown. Either way the order is not added.
                        if (error == null)
                        {
                            throw new FensanixException(FensanixErrors.NoShipToAddressFoundForBP(s_log, salesOrderDocument.CardCode));
                        }
                        s_log.Error(error);
                        throw new FensanixException(error);
                    }
                }
            }
            else
            {
                // A business partner that is not managed gets the imported name and two address
                // extension rows, ship-to first and bill-to second, instead of a ShipToCode.
                salesOrderDocument.CardName = salesOrderData.ShipTo.CardName;
                TordeniaBOMBODocumentAddressExtensionsRow salesOrderAddressShipTo = new TordeniaBOMBODocumentAddressExtensionsRow();
                salesOrderAddressShipTo.ShipToStreet = salesOrderData.ShipTo.Street;
                salesOrderAddressShipTo.ShipToZipCode = salesOrderData.ShipTo.PostalCode;
                salesOrderAddressShipTo.ShipToCity = salesOrderData.ShipTo.City;
                salesOrderAddressShipTo.ShipToCountry = salesOrderData.ShipTo.CountryCode;
                salesOrder.BO.AddressExtension.Add(salesOrderAddressShipTo);

                TordeniaBOMBODocumentAddressExtensionsRow salesOrderAddressBillTo = new TordeniaBOMBODocumentAddressExtensionsRow();
                salesOrderAddressBillTo.BillToStreet = salesOrderData.BillTo.Street;
                salesOrderAddressBillTo.BillToZipCode = salesOrderData.BillTo.PostalCode;
                salesOrderAddressBillTo.BillToCity = salesOrderData.BillTo.City;
                salesOrderAddressBillTo.BillToCountry = salesOrderData.BillTo.CountryCode;
                salesOrder.BO.AddressExtension.Add(salesOrderAddressBillTo);
            }
            #endregion

            // Each imported line is turned into a DocumentLineInfo, checked for serial numbers,
            // added to the XML document lines, and then given its line-level overrides.
            foreach (SboSalesOrderLineData lineData in salesOrderData.Lines)
            {
                DocumentLineInfo documentLineInfo = new DocumentLineInfo();
                // Fixed at 1, so the imported Quantity is passed through as given.
                documentLineInfo.QuantityPerUom = 1;
                if (!string.IsNullOrEmpty(lineData.WarehouseCode))
                {
                    documentLineInfo.WarehouseCode = lineData.WarehouseCode;
                }
                documentLineInfo.ItemCode = lineData.ItemCode;
                documentLineInfo.Quantity = lineData.Quantity;
                if (lineData.UnitPrice != null)
                {
                    documentLineInfo.UnitPrice = (double)lineData.UnitPrice;
                }
                // Batch number and best-before date are each assigned only when supplied; a line
                // may carry either one alone.
                if (!string.IsNullOrEmpty(lineData.BatchNumber) || lineData.BestBeforeDate != null)
                {
                    if (!string.IsNullOrEmpty(lineData.BatchNumber)) 
                    {
                        documentLineInfo.BatchNumber1 = lineData.BatchNumber;
                    }
                    if (lineData.BestBeforeDate != null) 
                    {
                        documentLineInfo.BestBeforeDate = (DateTime)lineData.BestBeforeDate; 
                    }
                }
                // Serials are validated before the order is added, so a bad serial stops the whole
                // order. Example: three serial numbers supplied but only two keys found gives a
                // count mismatch and an exception.
                if (lineData.SerialNumbers.Count > 0)
                {
                    #region Prepare serial numbers
                    // The entry for this line is created first and then replaced by the key list
                    // from GetSerialNumberKeyList.
                    if (!addedSerialsFromInterface.ContainsKey(documentLineInfo.LineNum.Value))
                    {
                        addedSerialsFromInterface.Add(documentLineInfo.LineNum.Value, null);
                    }
                    addedSerialsFromInterface[documentLineInfo.LineNum.Value] = serProv.GetSerialNumberKeyList(documentLineInfo.ItemCode, lineData.SerialNumbers, null, null, null);
                    // The number of resolved keys must equal the number of serial numbers supplied
                    // for the line.
                    if (addedSerialsFromInterface[documentLineInfo.LineNum.Value].Keys.Count != lineData.SerialNumbers.Count)
                    {
                        throw new FensanixException(
                            FensanixErrors.SerialNumberImportCountIncorrect(
                                s_log, SboObjectTypes.SalesOrder, documentLineInfo.ItemCode));
                    }

                    // Checks the serials in the sales order context with doc entry -1; a non-null
                    // result is the validation error, which is thrown.
                    var err = serProv.IsSerialNumberAllowed(SboObjectTypes.SalesOrder, addedSalesOrderDocEntry, null, lineData.SerialNumbers, null, true, null, null, null, null, null, null, documentLineInfo.ItemCode, null, null, null);
                    if (err != null)
                    {
                        throw new FensanixException(FensanixErrors.SerialNumberNotValid(
                            s_log, SboObjectTypes.SalesOrder, "LIST", err));
                    }
                    #endregion
                }

                // The helper appends a new row to Document_Lines and returns it. It may also
                // update the three ref collections, including the serial map.
                TordeniaBOMBODocumentLinesRow documentLineRow = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(documentLineInfo, (int)salesOrder.BO.AdmInfo.Object, salesOrder.BO.Document_Lines, null, null, Connection, null, ref addedSerialsFromInterface, ref generatedPlusTransactions, ref documentLineCompareInfo, true);
                if (lineData.DiscPct != null)
                {
                    // Discount, VAT group, shipping method, free text and user fields are set on
                    // the row the helper returned, after the helper has run.
                    documentLineRow.DiscountPercent = (double)lineData.DiscPct;
                }
                documentLineRow.VatGroup = lineData.VatCode;
                if (lineData.ShippingMethod != null)
                {
                    documentLineRow.ShippingMethod = (int)lineData.ShippingMethod;
                }
                if (!string.IsNullOrEmpty(lineData.FreeText))
                {
                    documentLineRow.FreeText = lineData.FreeText;
                }
                foreach (string key in lineData.UserFields.Keys)
                {
                    if (lineData.UserFields[key] != null)
                    {
                        // Line user fields go into the row's UserFields collection, unlike header
                        // fields, which are set through the document indexer.
                        documentLineRow.UserFields[key] = lineData.UserFields[key];
                    }
                }
            }
            // Nothing is written to the database until this call, so every validation exception
            // above leaves no partial order. If adding fails, no serial links are created.
            addedSalesOrderDocEntry = AddSalesOrder(salesOrder).DocEntry;
            // Link serial numbers to the added sales order lines
            if (addedSerialsFromInterface != null && addedSerialsFromInterface.Keys.Count > 0)
            {
                // Creates one serial link record per serial key and line. Each record points to
                // the new order's DocEntry, the line number used as key in the map, and the
                // serial's internal key.
                TordeniaSerialNumberLinkToDocumentProvider serLinProv = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

                foreach (int lNum in addedSerialsFromInterface.Keys)
                {
                    foreach (string serialKey in addedSerialsFromInterface[lNum].Keys)
                    {
                        using (var serLin = serLinProv.GetNewBO())
                        {
                            serLin.BaseEntry = addedSalesOrderDocEntry;
                            serLin.BaseLine = lNum;
                            serLin.BaseType = SboObjectTypes.SalesOrder;
                            serLin.SerialKey = addedSerialsFromInterface[lNum][serialKey].TordeniaInternalKey;
                            serLinProv.AddBO(serLin);
                        }
                    }
                }
            }
            // The DocEntry of the added order; the -1 start value is never returned, because a
            // failed add throws.
            return addedSalesOrderDocEntry;
        }
        #endregion

        #region Sales order export methods
        /// <summary>
        /// Exports one sales order to a file in three retried transactions. The first creates or
        /// reloads the monitor, the second builds the export data and writes the file, and the
        /// third saves or deletes the monitor. Exceptions in the middle step are caught and stored
        /// as an Error line, so the monitor is still saved.
        /// </summary>
        public void Export(int salesOrderDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            // Committed on its own so that the monitor exists even if building the export data
            // fails later.
            conn.InvokeMethodInTransactionWithRetries<bool>((c, e) =>
            {
                if (intfLogDocEntry == null)
                {
                    intfMon = intfMonProv.GetNewBO();

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = TordeniaInterfaceTypeCodes.SALES_ORDER;
                    // A new export monitor is linked to the order's DocEntry from the start,
                    // unlike import, which links it afterwards.
                    intfMon.LinkedDocEntry = salesOrderDocEntry;                    
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    // Retry count raised in memory; saved only by UpdateBO in the last
                    // transaction.
                    intfMon.NumberOfRetries = intfMon.NumberOfRetries + 1;
                }

                return true;
            });
            
            // Becomes false only when the interface reports nothing to export. The monitor is then
            // deleted at the end, even when it is a reloaded existing one.
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries<bool>((connInDelegate, parameters) =>
            {
                #region
                try
                {
                    #region Set export data for sales order document

                    // The export folder comes from config "IM_O_PTH", converted with that config's
                    // own convertor.
                    TordeniaConfig cfgExportPath = (new TordeniaConfigProvider(connInDelegate)).GetBO("IM_O_PTH");
                    String sboFilesPath = Convert.ToString((new TordeniaConvertorProvider(connInDelegate)).GetConvertor(cfgExportPath.ConvertorCode).ConvertStringToObject(cfgExportPath.ConfigValue));

                    SboSalesOrderData salesOrder = new SboSalesOrderData();
                    string query = BuildQuery.GetSboSalesOrderHeader(salesOrderDocEntry, connInDelegate.DbCultureInfo);
                    // The header values are read from the first record without an EoF check; the
                    // query returns one row per order.
                    using (ISboRecordset recSo = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                    {
                        salesOrder.DocEntry = recSo.GetTypedValue<int>("DocEntry");
                        salesOrder.DocNum =  recSo.GetTypedValue<int>("DocNum");
                        salesOrder.CardCode =  recSo.GetTypedValue<string>("CardCode");
                        salesOrder.NumAtCard = recSo.GetTypedValue<string>("NumAtCard");
                        salesOrder.DocDueDate = recSo.GetTypedValue<DateTime>("DocDueDate");
                        salesOrder.DocDate = recSo.GetTypedValue<DateTime>("DocDate");
                        salesOrder.DataExport.DocCurrency =  recSo.GetTypedValue<string>("DocCur");
                        salesOrder.BillTo.Street = recSo.GetTypedValue<string>("StreetB");
                        salesOrder.BillTo.City = recSo.GetTypedValue<string>("CityB");
                        salesOrder.BillTo.PostalCode = recSo.GetTypedValue<string>("ZipCodeB");
                        salesOrder.BillTo.CountryCode = recSo.GetTypedValue<string>("CountryB");
                        salesOrder.BillTo.GLN = recSo.GetTypedValue<string>("GlbLocNumB");
                        salesOrder.ShipTo.Street = recSo.GetTypedValue<string>("StreetS");
                        salesOrder.ShipTo.City = recSo.GetTypedValue<string>("CityS");
                        salesOrder.ShipTo.PostalCode = recSo.GetTypedValue<string>("ZipCodeS");
                        salesOrder.ShipTo.CountryCode = recSo.GetTypedValue<string>("CountryS");
                        salesOrder.ShipTo.GLN = recSo.GetTypedValue<string>("GlbLocNumS");
                        // Every column whose name starts with "U_" is copied into the header user
                        // fields by name.
                        for (int i = 0; i < recSo.FieldCount; i++)
                        {
                            string name = recSo.GetFieldName(i);
                            if (name.StartsWith("U_"))
                            {
                                salesOrder.UserFields.Add(name, recSo[i]);
                            }
                        }
                    }
                    // The lines query can return more than one row per document line, one for each
                    // allocated batch, ordered so that rows of the same LineNum are adjacent.
                    query = BuildQuery.GetSboSalesOrderLines(salesOrderDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset recSoRow = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                    {
                        // An order without lines adds nothing to Lines, and all totals stay at
                        // their defaults.
                        if (!recSoRow.EoF)
                        {
                            // User field names are collected once from the recordset schema and
                            // reused for every row.
                            List<string> rowUserFieldNames = new List<string>();
                            for (int i = 0; i < recSoRow.FieldCount; i++)
                            {
                                string name = recSoRow.GetFieldName(i);
                                if (name.StartsWith("U_"))
                                {
                                    rowUserFieldNames.Add(name);
                                }
                            }
                            // Tracks the last LineNum so that totals count each document line
                            // once, even when batch rows repeat it.
                            int? previousLineNr = null;
                            while (!recSoRow.EoF)
                            {
                                SboSalesOrderLineData row = new SboSalesOrderLineData()
                                {
                                    LineNr =  recSoRow.GetTypedValue<int>("LineNum"),
                                    ItemCode =  recSoRow.GetTypedValue<string>("ItemCode"),
                                    ItemDescr =  recSoRow.GetTypedValue<string>("Dscription"),
                                    Quantity =  recSoRow.GetTypedValue<Double>("Quantity"),
                                    Uom =  recSoRow.GetTypedValue<string>("unitMsr"),
                                    UnitPrice = recSoRow.GetTypedValue<Double>("Price"), // T SAP B1 2005 subtracts the discount already. In SAP B1 2007 A this is not the case.
                                    VatPct = recSoRow.GetTypedValue<Double>("VatPrcnt"),
                                    DiscPct = recSoRow.GetTypedValue<Double>("DiscPrcnt")
                                };
                                // The raw Price is kept as the discounted unit price, before
                                // UnitPrice is grossed up below.
                                row.DataExport.UnitPriceDiscounted = recSoRow.GetTypedValue<Double>("Price"); // T SAP B1 2005 subtracts the discount already. In SAP B1 2007 A this is not the case.
                                row.DataExport.LineTotal = recSoRow.GetTypedValue<Double>("LineTotal");
                                row.DataExport.LineVAT = recSoRow.GetTypedValue<Double>("LineVat");

                                #region Calculate discount (objectType DataExport item can NOT be used in XmlBO)
                                // From SAP Support Note 1418567:
                                // By design, you define the discount percentage based on a price for item.
                                // To calculate the discount amount, which the system takes from the document line, you should apply the following formula: unit price * quantity * discount percent/100
                                // Unit price: UnitPrice : if the price of the item is zero then you will have to get the price of the item from OITM table
                                if ((double)row.DiscPct < 100)
                                {
                                    // Works the undiscounted price back from the discounted one.
                                    // Example: Price 90 and DiscPct 10 give 90 × 100 / 90 = 100.
                                    // At 100 percent or more the price is left as read, which
                                    // avoids dividing by zero.
                                    row.UnitPrice = FormattingHelper.RoundSAPDecimal((double)row.UnitPrice * 100 / (100 - (double)row.DiscPct), 6);
                                }
                                row.WarehouseCode = recSoRow.GetTypedValue<string>("WhsCode");
                                // Per-unit discount as the gross price minus the raw Price. In the
                                // example, 100 − 90 = 10.
                                row.DataExport.Discount = FormattingHelper.RoundSAPDecimal(((double)row.UnitPrice - (double)row.DataExport.UnitPriceDiscounted), 6);
                                #endregion
                                if (row.LineNr != previousLineNr)
                                {
                                    // Running totals, each rounded to six decimals. Example: gross
                                    // 100 and discount 10 at quantity 3 add 300 to TotalExcl and
                                    // 30 to TotalDiscount. TotalIncl adds LineTotal plus LineVat.
                                    // The quantity used is the line quantity, read before it is
                                    // replaced by the batch allocation below.
                                    salesOrder.DataExport.TotalExcl = FormattingHelper.RoundSAPDecimal(salesOrder.DataExport.TotalExcl + ((double)row.UnitPrice * row.Quantity), 6);
                                    salesOrder.DataExport.TotalDiscount = FormattingHelper.RoundSAPDecimal(salesOrder.DataExport.TotalDiscount + ((double)row.DataExport.Discount * row.Quantity), 6);
                                    salesOrder.DataExport.TotalVAT = FormattingHelper.RoundSAPDecimal(salesOrder.DataExport.TotalVAT + (double)row.DataExport.LineVAT, 6);
                                    salesOrder.DataExport.TotalIncl = FormattingHelper.RoundSAPDecimal(
                                        salesOrder.DataExport.TotalIncl + (double)row.DataExport.LineTotal + (double)row.DataExport.LineVAT, 6);
                                }
                                // Updated for every row, so only the first row of each LineNum
                                // adds to the totals.
                                previousLineNr = row.LineNr;
                                foreach (string name in rowUserFieldNames)
                                {
                                    // Line user fields are read by name from the current record.
                                    row.UserFields.Add(name, recSoRow[name]);
                                }

                                // AllocQty is null on lines with no batch allocation, because the
                                // batch subquery is left-joined.
                                var allocationQuantity = recSoRow["AllocQty"];
                                if (!Tester.IsNullOrEmpty(allocationQuantity)) //Only in case of auto allocation methods
                                {
                                    row.BatchNumber = Convert.ToString(recSoRow["DistNumber"]);
                                    // DistNumber and ExpDate come from the same batch row as
                                    // AllocQty.
                                    row.BestBeforeDate = Convert.ToDateTime(recSoRow["ExpDate"]);
                                    // A DateTime.MinValue expiry date is treated as having no
                                    // best-before date. This stops U_TORDENIA_BBDT from being
                                    // written for batches that have no expiry date.
                                    if (row.BestBeforeDate == DateTime.MinValue)
                                    {
                                        row.BestBeforeDate = null;
                                    }
                                    // The exported quantity becomes the batch's allocated
                                    // quantity. Example: a line of 10 split over batches of 6 and
                                    // 4 gives two exported rows of 6 and 4, while the totals
                                    // counted 10 once.
                                    row.Quantity = Convert.ToDouble(allocationQuantity);
                                    
                                    // Batch and best-before values are also written as user
                                    // fields, with the date in yyyyMMdd format.
                                    row.UserFields["U_TORDENIA_BATC"] = row.BatchNumber;
                                    if (row.BestBeforeDate != null)
                                    {
                                        row.UserFields["U_TORDENIA_BBDT"] = ((DateTime)row.BestBeforeDate).ToString("yyyyMMdd");
                                    }
                                }

                                salesOrder.Lines.Add(row);
                                recSoRow.MoveNext();
                            }
                        }
                    }
                    #endregion

                    byte[] fileBytes;
                    string receivedFileName;
                    // The interface turns the order data into file bytes and a file name; a false
                    // result means nothing should be exported.
                    if (GetSboSalesOrderInterface(connInDelegate).Export(salesOrder, out fileBytes, out receivedFileName, connInDelegate))
                    {
                        #region Save file
                        // The first export stores the file name on the monitor; retries reuse the
                        // stored name, so a re-export keeps the same file name.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = receivedFileName;
                        }
                        else
                        {
                            receivedFileName = intfMon.FileName;
                        }

                        Directory.CreateDirectory(sboFilesPath);
                        string newFileFullName = Path.Combine(sboFilesPath, receivedFileName);
                        // An existing file is not overwritten. The bytes are written to a ".tmp"
                        // file first and then renamed, so the final name only appears once the
                        // file is complete.
                        if (!File.Exists(newFileFullName))
                        {
                            File.WriteAllBytes(newFileFullName + ".tmp", fileBytes);
                            File.Move(newFileFullName + ".tmp", newFileFullName);
                        }
                        #endregion
                    }
                    else
                    {
                        doExportDocument = false;
                    }
                    
                    // Processed is recorded whether or not a file was written; when nothing was
                    // exported, the monitor is deleted in the last transaction anyway.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // The error is recorded on the monitor instead of being thrown, and the
                    // delegate still returns true, so the final transaction saves the Error
                    // status.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                    intfMonLine.CreateDateTime = DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex.Message;
                }

                #endregion

                return true;
            });

            // Saves the monitor, including its history line, or removes it when the interface
            // declined the export.
            conn.InvokeMethodInTransactionWithRetries<bool>((c, e) =>
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Builds the SQL text for the export, with every table and column name passed through
        /// SqlCommandHelper escaping and the DocEntry formatted with the database culture.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// Selects ORDR.* plus named header columns and the bill-to and ship-to columns of
            /// RDR12. The LEFT JOIN still returns an order that has no RDR12 row, with its address
            /// columns null.
            /// </summary>
            public static string GetSboSalesOrderHeader(int docEntry, CultureInfo cultInfo)
            {
                StringBuilder query = new StringBuilder();
                query.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("ORDR"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocNum"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "CardCode"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "NumAtCard"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDueDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocCur"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "StreetB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "StreetS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "StreetNoB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "StreetNoS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "CityB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "CityS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "ZipCodeB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "ZipCodeS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "CountryB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "CountryS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "GlbLocNumB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("RDR12", "GlbLocNumS"));
                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));
                query.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("RDR12"));
                query.AppendFormat("\r\n ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("RDR12", "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
                query.AppendFormat("\r\n WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                return query.ToString();
            }

            /// <summary>
            /// Returns the RDR1 lines of one order, left-joined to a subquery that sums allocated
            /// batch quantities from OITL, ITL1 and OBTN per document line, type, batch number and
            /// expiry date. A line with several batches therefore appears once per batch, and a
            /// line without batches appears once with null batch columns.
            /// </summary>
            public static string GetSboSalesOrderLines(int docEntry, CultureInfo cultInfo)
            {
                //Add the complete join because batch/serial can have max. one record in OITL (source of individual costing and base for TP).
                //Batch records can also be present if batch is disabled in ADDON Manager.
                string subTableAlias = "batches";
                StringBuilder query = new StringBuilder();
                query.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("RDR1"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(subTableAlias, "DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(subTableAlias, "ExpDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(subTableAlias, "AllocQty"));
                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("RDR1"));
                query.Append("\r\n LEFT JOIN (");
                // The subquery keeps DocEntry, DocLine and DocType so the outer join can match
                // each group to its RDR1 line.
                query.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                query.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
                
                query.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                query.AppendFormat(" ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"),
                    SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
                // OBTN is joined on item code and system number to get each batch's DistNumber and
                // ExpDate.
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                query.AppendFormat(" ON {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"),
                    SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"),
                    SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
                // The subquery is limited to this document's DocEntry and to OITL rows with
                // StockEff = 2. Matching the document type is left to the outer join condition.
                query.AppendFormat("\r\n    WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                query.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
                query.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
                // Batches whose summed allocation is zero or below are dropped, so their lines
                // come back without batch data.
                query.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
                query.AppendFormat("\r\n ) {0} ON {1} = {2}",
                    SqlCommandHelper.EscapeTableName(subTableAlias),
                    SqlCommandHelper.EscapeTableColumnName(subTableAlias, "DocEntry"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(subTableAlias, "DocLine"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
                // Matching DocType to the line's ObjType keeps OITL entries of other document
                // types that share the DocEntry number from joining.
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(subTableAlias, "DocType"),
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "ObjType"));
                query.AppendFormat("\r\n WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // Ordering by DocEntry and LineNum keeps rows of the same line together, which the
                // totals logic in Export depends on.
                query.AppendFormat("\r\n ORDER BY {0}",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
                query.AppendFormat(", {0}",
                    SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
                return query.ToString();
            }
        }
        #endregion
    }
}
