/*
 * Moves purchase orders between the SAP Business One company database and files, through a
 * purchase order interface type that is resolved once from configuration and instantiated on each
 * use. ExportOrders lets that interface run the whole export and writes each file it hands back.
 * Export reads one order's header and batch-split lines into an SboPurchaseOrderData for the
 * interface to render. ImportPurchaseOrder feeds files from an input folder to the interface, then
 * archives or moves them to an error folder, while ImportPurchaseOrderData turns parsed order data
 * into an XML business object and adds it through AddPurchaseOrder. Each export and import run is
 * tracked by an interface monitor record: it is created or reloaded in its own transaction, the
 * work runs in a second one, and a last one saves the record, or for declined exports deletes it.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Providers
{

    /// <summary>
    /// Specialises the generic SBO purchase order provider for the Tordenia order and line types.
    /// Connection, AddBOXml and the monitor providers work against the connection this instance
    /// holds, except in Export, which uses the connection passed to it.
    /// </summary>
    public class TordeniaPurchaseOrderProvider :
    SboPurchaseOrderProvider<TordeniaPurchaseOrder, TordeniaPurchaseOrderLine>
    {
        #region Private members
        /// <summary>
        /// Logger for this type. The same instance also serves as the lock object when the
        /// interface type is resolved, so it has to stay one shared static object.
        /// </summary>
        static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Private static fields

        /// <summary>
        /// Interface implementation type, resolved on first use and then kept for the life of the
        /// process. Because it is static, it is shared by every instance and connection, so the
        /// configuration read through the first connection decides it for all of them. It stays
        /// null while resolution fails, so each later call tries again.
        /// </summary>
        private static Type s_sboPurchaseOrderInterface = null;

        #endregion

        #region Constructors
        /// <summary>
        /// Public parameterless constructor.
        /// </summary>
        public TordeniaPurchaseOrderProvider()
            : base()
        {
        }

        /// <summary>
        /// Constructor which sets the <see cref="TordeniaDbConnection"/>.
        /// </summary>
        public TordeniaPurchaseOrderProvider(TordeniaDbConnection conn)
        {
            // Only sets Connection; the parameterless base constructor runs implicitly before this
            // body.
            Connection = conn;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds the given purchase order BO.
        /// </summary>
        /// <param name="purchaseOrder">Purchase order BO to be added to database.</param>
        /// <returns>The newly added purchase order reference.</returns>
        private DocumentRef AddPurchaseOrder(TordeniaXmlPurchaseOrder purchaseOrder)
        {
            // AddBOXml receives the header, the lines, the object type name and the Serialize
            // method of the wrapper, and returns the key of the added document, which is converted
            // to int here; a non-numeric result throws a FormatException.
            int docEntry = Convert.ToInt32(
                AddBOXml(
                    purchaseOrder.BO.Head,
                    purchaseOrder.BO.Document_Lines,
                    SAPbobsCOM.BoObjectTypes.oPurchaseOrders.ToString(),
                    purchaseOrder.Serialize)); // No default value is passed to <see cref="AddBOXml{THead,TLines}"/>, because purchase order has no default UDFs.

            // The reference carries the numeric object type code as a string, not the enum name
            // that was passed to AddBOXml above.
            return new DocumentRef(((int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString(), docEntry);
        }
        #endregion

        #region

        /// <summary>
        /// Returns a new interface instance on every call; only the Type is cached. Resolution
        /// reads the property keyed ISBOPURO for an extension code, loads that extension and
        /// resolves the type name stored in it.
        /// </summary>
        private static ISboPurchaseOrderInterface GetSboPurchaseOrderInterface(TordeniaDbConnection conn)
        {
            // Double-checked locking: the unlocked test skips the lock once the type is known, and
            // the second test inside the lock stops two threads that both saw null from resolving
            // it twice.
            if (s_sboPurchaseOrderInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboPurchaseOrderInterface == null)
                    {
                        TordeniaProperty confInterface = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaPropertyProvider(conn).GetBO("ISBOPURO");
                        using (TordeniaExtension extension = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaExtensionProvider(conn).GetBO(confInterface.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string typeName = extension.Type;
                                // The result is checked for null just below, and a failed lookup
                                // is only logged.
                                s_sboPurchaseOrderInterface = Fensanix.Foundation.Utilities.TypeResolver.GetType(typeName, false);
                                if (s_sboPurchaseOrderInterface == null)
                                {
                                    s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                // Neither failure throws here; the field stays null and the error
                                // surfaces at CreateInstance below.
                                s_log.ErrorFormat("Purchase order interface: No controller is set.");
                            }
                        }
                    }
                }
            }
            
            // With no type resolved, Activator.CreateInstance receives null and throws
            // ArgumentNullException, which the callers' own error handling records. The cast
            // throws InvalidCastException if the configured type does not implement
            // ISboPurchaseOrderInterface.
            return (ISboPurchaseOrderInterface)Activator.CreateInstance(s_sboPurchaseOrderInterface);
        }
        #endregion

        #region Public methods


        /// <summary>
        /// Exports the purchase orders to files.
        /// </summary>
        /// <param name="intfLogDocEntry"></param>
        public TordeniaInterfaceMonitor ExportOrders(int? intfLogDocEntry)
        {
            // Works in three transactions: the first creates or reloads the monitor record, the
            // second performs the export, the third saves or removes the monitor. Returns the
            // monitor, or null when the interface reports that it exported nothing.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;

            Exception exc = null; // Keeps track of an exception that occurred while exporting the files.

            // Without intfLogDocEntry a new Export monitor record in state New is added here, so
            // the run is recorded before any file work starts. With it, the existing record is
            // loaded and its retry counter is raised in memory; that change is stored only by the
            // final UpdateBO.
            Connection.InvokeMethodInTransactionWithRetries<object>(
                delegate (TordeniaDbConnection c, object[] e)
                {
                    if (!intfLogDocEntry.HasValue)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                        intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString();
                        intfMonProv.AddBO(intfMon);
                    }
                    else
                    {
                        intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                        intfMon.NumberOfRetries++;
                    }
                    return null;
                });

            // Turns false only when ExportAll returns false; it then decides both that the monitor
            // is deleted and that null is returned.
            bool doExportDocument = true;
            // Pairs of final file name (Key) and temporary .tmp name (Value) for each file the
            // interface emits; they are used to rename the files on success and to remove the
            // temporaries in the outer catch.
            Collection<KeyValuePair<string, string>> listOfFileNames = new Collection<KeyValuePair<string, string>>();
            try
            {
                Connection.InvokeMethodInTransactionWithRetries<object>(
                    delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                    {
                        // Exceptions inside the export are caught here and kept in exc, so the
                        // transaction call returns normally; only exceptions thrown by
                        // InvokeMethodInTransactionWithRetries itself reach the outer catch.
                        try
                        {
                            //path where the epxorted file is saved
                            TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                            IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                            // The stored value is passed through the convertor named by the config
                            // entry and then turned into a string path.
                            string outputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                            // CreateDirectory does nothing when the folder already exists.
                            Directory.CreateDirectory(outputPath);

                            // ExportAll drives the export and calls the callback once for each
                            // file it produces, passing the file name, its bytes and an optional
                            // folder that replaces outputPath when it is non-empty.
                            if (GetSboPurchaseOrderInterface(connInDelegate).ExportAll(connInDelegate, delegate (string fileNameInDelegate, byte[] fileBytes, string customPath)
                            {
                                // Only the first file's name is stored on the monitor; on a retry
                                // the name already saved on the record is kept.
                                if (string.IsNullOrEmpty(intfMon.FileName))
                                    intfMon.FileName = fileNameInDelegate;
                                string fileName = Path.Combine(string.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                                listOfFileNames.Add(new KeyValuePair<string, string>(fileName, fileName + ".tmp"));
                                // Each file is written under a .tmp name first; none gets its
                                // final name until ExportAll has returned true.
                                File.WriteAllBytes(fileName + ".tmp", fileBytes);

                                // One Processed monitor line per file, with the full target path
                                // as its message.
                                TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                                line.CreateDateTime = DateTime.Now;
                                line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                                line.Message = fileName;
                            }))
                            {
                                // Files are renamed only after the whole export succeeded, so an
                                // export that fails midway leaves nothing under a final name.
                                // File.Move throws if the final name already exists, and that
                                // exception is caught below.
                                foreach (KeyValuePair<string, string> path in listOfFileNames)
                                    File.Move(path.Value, path.Key);
                            }
                            else
                            {
                                // The interface declined the export. The line added here is
                                // discarded together with the monitor, which the last transaction
                                // deletes.
                                doExportDocument = false;
                                TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                                line.CreateDateTime = DateTime.Now;
                                line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                            }
                            // Reached only when nothing above threw; after an exception the status
                            // is set to Error once the transaction call has returned.
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        }
                        catch (Exception ex)
                        {
                            // The empty message leaves all detail to the logged exception.
                            s_log.Error("", ex);

                            exc = ex;
                        }
                        return null;
                    });
            }
            catch (Exception ex)
            {
                // Reached only for exceptions thrown by the transaction call itself. The monitor
                // is marked Error with the message, and temporary files already written are
                // deleted.
                s_log.Error("", ex);
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                monLine.CreateDateTime = DateTime.Now;
                monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                monLine.Message = ex.Message;

                foreach (KeyValuePair<string, string> path in listOfFileNames)
                {
                    if (File.Exists(path.Value))
                    {
                        File.Delete(path.Value);
                    }
                }
            }

            // An exception caught inside the export transaction is recorded here, outside it, as
            // an Error status and an Error line carrying its message.
            if (exc != null)
            {
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                monLine.CreateDateTime = DateTime.Now;
                monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                monLine.Message = exc.Message;
            }

            // Saves the monitor with its new lines and status, or deletes it when nothing was
            // exported. This also runs after an error, so a failed run stays recorded and its
            // DocEntry can later be passed back as intfLogDocEntry.
            Connection.InvokeMethodInTransactionWithRetries<object>(
                delegate (TordeniaDbConnection c, object[] e)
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
                });

            return doExportDocument ? intfMon : null;
        }

        /// <summary>
        /// Exports the given purchase order to a file.
        /// </summary>
        /// <param name="purchaseOrderDocEntry"></param>
        public void Export(int purchaseOrderDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            // Same three-transaction pattern as ExportOrders, but for one order: the header and
            // lines are read here and handed to the interface's Export, which returns the file
            // bytes and name. A newly created monitor is linked to the order through
            // LinkedDocEntry.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // First commit the current interface in proccessing
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] e)
            {
                // A retry reuses the stored monitor record and only raises NumberOfRetries; its
                // LinkedDocEntry stays as stored.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString();

                    intfMon.LinkedDocEntry = purchaseOrderDocEntry;

                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }
                return true;
            });

            // Set to false only when the interface's Export returns false; the monitor is then
            // deleted in the last transaction.
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // Every exception in the read and write steps is caught below and recorded on the
                // monitor, so this transaction call itself returns normally.
                try
                {
                    //path where the epxorted file is saved
                    TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");

                    IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string outputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    SboPurchaseOrderData purchaseOrderData = new SboPurchaseOrderData();
                    // The header query yields the OPOR row joined with POR12 for the bill-to and
                    // ship-to address parts, and the values below are read from the recordset's
                    // current row.
                    string query = BuildQuery.GetSboPurchaseOrderHeader(purchaseOrderDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset recordset = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                    {
                        purchaseOrderData.DocEntry = recordset.GetTypedValue<int>("DocEntry");
                        purchaseOrderData.DocNum = recordset.GetTypedValue<int>("DocNum");
                        purchaseOrderData.CardCode = recordset.GetTypedValue<string>("CardCode");
                        purchaseOrderData.NumAtCard = recordset.GetTypedValue<string>("NumAtCard");
                        purchaseOrderData.DocDueDate = recordset.GetTypedValue<DateTime>("DocDueDate");
                        purchaseOrderData.DocDate = recordset.GetTypedValue<DateTime>("DocDate");
                        purchaseOrderData.DataExport.DocCurrency = recordset.GetTypedValue<string>("DocCur");
                        // Columns ending in B fill BillTo and those ending in S fill ShipTo.
                        purchaseOrderData.BillTo.Street = recordset.GetTypedValue<string>("StreetB");
                        purchaseOrderData.BillTo.City = recordset.GetTypedValue<string>("CityB");
                        purchaseOrderData.BillTo.PostalCode = recordset.GetTypedValue<string>("ZipCodeB");
                        purchaseOrderData.BillTo.CountryCode = recordset.GetTypedValue<string>("CountryB");
                        purchaseOrderData.ShipTo.Street = recordset.GetTypedValue<string>("StreetS");
                        purchaseOrderData.ShipTo.City = recordset.GetTypedValue<string>("CityS");
                        purchaseOrderData.ShipTo.PostalCode = recordset.GetTypedValue<string>("ZipCodeS");
                        purchaseOrderData.ShipTo.CountryCode = recordset.GetTypedValue<string>("CountryS");

                        // Copy user fields
                        for (int i = 0; i < recordset.FieldCount; i++)
                        {
                            // Each column whose name starts with U_ is copied into UserFields by
                            // name, in column order.
                            string fieldName = recordset.GetFieldName(i);
                            if (fieldName.StartsWith("U_"))
                            {
                                purchaseOrderData.UserFields.Add(fieldName, recordset[i]);
                            }
                        }
                    }

                    // The lines query returns one row per order line and batch: a line without a
                    // batch allocation appears once with null batch columns, and rows come sorted
                    // by LineNum.
                    query = BuildQuery.GetSboPurchaseOrderLines(purchaseOrderDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset recordset = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                    {
                        // User field names are collected once from the recordset's columns, since
                        // every row has the same columns.
                        if (!recordset.EoF)
                        {
                            List<string> userFieldNames = new List<string>();
                            for (int i = 0; i < recordset.FieldCount; i++)
                            {
                                string fieldName = recordset.GetFieldName(i);
                                if (fieldName.StartsWith("U_"))
                                {
                                    userFieldNames.Add(fieldName);
                                }
                            }

                            // Holds the LineNum of the previous row so header totals are added
                            // once per order line, even when the batch join repeats a line for
                            // several batches.
                            int? previousLineNr = null;
                            while (!recordset.EoF)
                            {
                                SboPurchaseOrderLineData purchaseOrderLineData = new SboPurchaseOrderLineData
                                {
                                    LineNr = recordset.GetTypedValue<int>("LineNum"),
                                    ItemCode = recordset.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = recordset.GetTypedValue<string>("Dscription"),
                                    Quantity = recordset.GetTypedValue<double>("Quantity"),
                                    Uom = recordset.GetTypedValue<string>("unitMsr"),
                                    UnitPrice = recordset.GetTypedValue<double>("Price"),
                                    VatPct = recordset.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = recordset.GetTypedValue<double>("DiscPrcnt"),
                                    DataExport =
                                    {
                                        UnitPriceDiscounted = recordset.GetTypedValue<double>("Price"),
                                        LineTotal = recordset.GetTypedValue<double>("LineTotal"),
                                        LineVAT = recordset.GetTypedValue<double>("LineVat"),
                                    },
                                };
                                // Recovers the undiscounted list price from the stored net price:
                                // price 90 with discount 10 gives 90 * 100 / 90 = 100. A discount
                                // of 100 percent keeps the stored price.
                                if (purchaseOrderLineData.DiscPct.Value < 100)
                                {
                                    purchaseOrderLineData.UnitPrice = FormattingHelper.RoundSAPDecimal(purchaseOrderLineData.UnitPrice.Value * 100 / (100 - purchaseOrderLineData.DiscPct.Value), 6);
                                }
                                purchaseOrderLineData.WarehouseCode = recordset.GetTypedValue<string>("WhsCode");
                                // Discount per unit is the recovered list price minus the stored
                                // net price kept in UnitPriceDiscounted.
                                purchaseOrderLineData.DataExport.Discount = FormattingHelper.RoundSAPDecimal(purchaseOrderLineData.UnitPrice.Value - purchaseOrderLineData.DataExport.UnitPriceDiscounted, 6);
                                // Totals use the line's full POR1 quantity, because the allocated
                                // batch quantity replaces Quantity only further down. Example:
                                // quantity 10, recovered price 100 and net price 90 give Discount
                                // 10, so TotalExcl grows by 1000 and TotalDiscount by 100, while
                                // TotalVAT adds LineVat and TotalIncl adds LineTotal plus LineVat.
                                // A second batch row with the same LineNum adds nothing.
                                if (purchaseOrderLineData.LineNr != previousLineNr)
                                {
                                    purchaseOrderData.DataExport.TotalExcl = FormattingHelper.RoundSAPDecimal(purchaseOrderData.DataExport.TotalExcl + purchaseOrderLineData.UnitPrice.Value * purchaseOrderLineData.Quantity,
                                                                                                              6);
                                    purchaseOrderData.DataExport.TotalDiscount = FormattingHelper.RoundSAPDecimal(purchaseOrderData.DataExport.TotalDiscount + purchaseOrderLineData.DataExport.Discount * purchaseOrderLineData.Quantity,
                                                                                                                  6);
                                    purchaseOrderData.DataExport.TotalVAT = FormattingHelper.RoundSAPDecimal(purchaseOrderData.DataExport.TotalVAT + purchaseOrderLineData.DataExport.LineVAT,
                                                                                                             6);
                                    purchaseOrderData.DataExport.TotalIncl = FormattingHelper.RoundSAPDecimal(purchaseOrderData.DataExport.TotalIncl +
                                                                                                              purchaseOrderLineData.DataExport.LineTotal + purchaseOrderLineData.DataExport.LineVAT,
                                                                                                              6);
                                }
                                previousLineNr = purchaseOrderLineData.LineNr;

                                // Copy user fields
                                foreach (var userFieldName in userFieldNames)
                                {
                                    purchaseOrderLineData.UserFields.Add(userFieldName, recordset[userFieldName]);
                                }

                                // AllocQty is set only on rows that joined a batch with a positive
                                // summed allocation. Such a row becomes its own exported line,
                                // carrying the batch number, the expiry date and the allocated
                                // quantity instead of the line quantity.
                                object allocatedQuantity = recordset["AllocQty"];
                                if (!Fensanix.Foundation.Data.Tester.IsNullOrEmpty(allocatedQuantity))
                                {
                                    purchaseOrderLineData.BatchNumber = Convert.ToString(recordset["DistNumber"]);
                                    purchaseOrderLineData.BestBeforeDate = Convert.ToDateTime(recordset["ExpDate"]);
                                    // A missing expiry date converts to DateTime.MinValue. It is
                                    // turned back into null so that no U_TORDENIA_BBDT value is written
                                    // for it.
                                    if (purchaseOrderLineData.BestBeforeDate == DateTime.MinValue)
                                    {
                                        purchaseOrderLineData.BestBeforeDate = null;
                                    }
                                    purchaseOrderLineData.Quantity = Convert.ToDouble(allocatedQuantity);
                                    // The batch and best-before date are also placed in the user
                                    // fields, overwriting any U_TORDENIA_BATC or U_TORDENIA_BBDT value
                                    // copied from the row. The date is written as yyyyMMdd.
                                    purchaseOrderLineData.UserFields["U_TORDENIA_BATC"] = purchaseOrderLineData.BatchNumber;
                                    if (purchaseOrderLineData.BestBeforeDate != null)
                                    {
                                        purchaseOrderLineData.UserFields["U_TORDENIA_BBDT"] = purchaseOrderLineData.BestBeforeDate.Value.ToString("yyyyMMdd");
                                    }
                                }

                                // Batch-split rows each add a separate line with the same LineNr.
                                purchaseOrderData.Lines.Add(purchaseOrderLineData);

                                recordset.MoveNext();
                            }
                        }
                    }

                    byte[] fileBytes;
                    string outFileName;
                    // The interface renders the collected data. A false return skips the file and
                    // makes the last transaction delete the monitor.
                    if (GetSboPurchaseOrderInterface(connInDelegate).Export(purchaseOrderData, out fileBytes, out outFileName, connInDelegate))
                    {
                        // On a retry the file name stored on the monitor wins over the one the
                        // interface returns, so every attempt targets the same file.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                            intfMon.FileName = outFileName;
                        else
                            outFileName = intfMon.FileName;
                        Directory.CreateDirectory(outputPath);
                        string fileName = Path.Combine(outputPath, outFileName);
                        // An existing file is never overwritten, so a retry after a successful
                        // write leaves the first file as it is. The bytes go to a .tmp file first,
                        // so the final name appears only once all of them are written.
                        if (!File.Exists(fileName))
                        {
                            File.WriteAllBytes(fileName + ".tmp", fileBytes);
                            File.Move(fileName + ".tmp", fileName);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // Set to Processed whether or not a file was written; when Export returned
                    // false the monitor is deleted anyway.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    // Add file creation information
                    TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // Any failure, including an unresolved interface type, is recorded as an Error
                    // status plus an Error line with the exception message.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    monLine.Message = ex.Message;
                }
                return true;
            });
            // Saves or deletes the monitor as doExportDocument decides; unlike ExportOrders,
            // nothing is returned to the caller.
            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection c, object[] e)
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return true;
            }
            );        
        }

        /// <summary>
        /// Imports each file the interface lists in the input folder, or, given intfLogDocEntry,
        /// imports again the single file named on that monitor from the error folder. Each file
        /// gets its own monitor record and transactions, and is moved to the archive folder after a
        /// successful import or to the error folder after a failure. Exceptions from configuration,
        /// folder creation or monitor transactions end the whole run and are only logged.
        /// </summary>
        public void ImportPurchaseOrder(int? intfLogDocEntry)
        {
            string errPath;
            ISboPurchaseOrderInterface intf;
            try
            {
                // Get import directories

                TordeniaDbConnection conn = Connection;

                // The three folders come from the config entries IM_I_PTH, IM_I_A_P and IM_I_E_P,
                // used as input, archive and error folder; the convertor of the first entry is
                // reused for the other two.
                TordeniaConfigProvider configProv = new TordeniaConfigProvider(conn);
                TordeniaConfig config = configProv.GetBO("IM_I_PTH");
                IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(config.ConvertorCode);
                string inPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                config = configProv.GetBO("IM_I_A_P");
                string archievePath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                config = configProv.GetBO("IM_I_E_P");
                errPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
                intf = GetSboPurchaseOrderInterface(conn);

                //create error directory
                Directory.CreateDirectory(inPath);
                Directory.CreateDirectory(archievePath);
                Directory.CreateDirectory(errPath);

                // When reprocessing, the placeholder entry REPROCESSING only makes the loop run
                // once; its FileInfo is replaced inside the first transaction by the error-folder
                // path of the file named on the monitor.
                foreach (string filePath in intfLogDocEntry.HasValue ? new string[] { "REPROCESSING" } : intf.GetFiles(inPath))
                {
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;

                    FileInfo fileInfo = new FileInfo(filePath);

                    // This first transaction commits the monitor before the import, so the file is
                    // tracked even if the import fails. A new record has Import direction and
                    // carries the file's name.
                    conn.InvokeMethodInTransactionWithRetries(
                        delegate (TordeniaDbConnection c, object[] e)
                        {
                            // First commit the current interface in proccessing
                            if (!intfLogDocEntry.HasValue)
                            {
                                intfMon = intfMonProv.GetNewBO();
                                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                                intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                                intfMon.InterfaceTypeCode = ((int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString();
                                intfMon.FileName = fileInfo.Name;
                                intfMonProv.AddBO(intfMon);
                            }
                            else
                            {
                                intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                                // The stored FileName is looked up in errPath, where failed
                                // imports are moved.
                                fileInfo = new FileInfo(Path.Combine(errPath, intfMon.FileName));
                                intfMon.NumberOfRetries++;
                            }
                            return true;
                        });

                    // Becomes true only after the import transaction has returned, so later
                    // failures while archiving leave the status Processed instead of Error.
                    bool imported = false;
                    try
                    {
                        int? targetDocEntry = null;

                        // Then import the data and fill in the linked document field
                        base.Connection.InvokeMethodInTransactionWithRetries(
                            delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                            {
                                #region Validations
                                    // if the connection is invalid, throws an error
                                    Fensanix.Foundation.Validate.IsOfType(
                                        connInDelegate,
                                        "Connection",
                                        typeof(SboConnection));

                                    // cast to the actual connection
                                    SboConnection sboConn = (SboConnection)connInDelegate;
                                #endregion

                                // The interface parses the file and books the order, and its
                                // return value becomes LinkedDocEntry. An exception here, or a
                                // connection that is not an SboConnection, leaves imported false.
                                targetDocEntry = intf.ImportPurchaseOrder(fileInfo.FullName, sboConn);
                                return true;
                            });
                        imported = true;

                        intfMon.LinkedDocEntry = targetDocEntry;

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;

                        // Add file creation information
                        TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        monLine.CreateDateTime = DateTime.Now;
                        // The import success line is written as Processed.
                        monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        // An archive file with the same name is deleted first, because File.Move
                        // throws when the target exists.
                        string newPath = Path.Combine(archievePath, fileInfo.Name);
                        // If the source file is gone after the booking, the exception sends the
                        // flow into the error handling below, where the run stays Processed
                        // because the order was created.
                        if (File.Exists(fileInfo.FullName))
                        {
                            if (File.Exists(newPath))
                            {
                                File.Delete(newPath);
                            }
                            File.Move(fileInfo.FullName, newPath);
                        }
                        else
                        {
                            // Moving into the error folder throws if a file with the same name is
                            // already there.
                            throw new Fensanix.Foundation.FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure the file goes to the error folder, which is where a later
                        // call with this monitor's DocEntry looks for it. The status follows
                        // imported: a booked order stays Processed even though an Error line with
                        // the message from SboProvider.GetErrorMessage is added.
                        s_log.Error("", ex);

                        try
                        {
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            monLine.CreateDateTime = DateTime.Now;
                            monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            monLine.Message = SboProvider.GetErrorMessage(ex);

                            string newPath = Path.Combine(errPath, fileInfo.Name);
                            if (File.Exists(fileInfo.FullName))
                            {
                                File.Move(fileInfo.FullName, newPath);
                            }
                            else
                            {
                                throw new Fensanix.Foundation.FensanixException(FensanixErrors.FileNotFound(s_log, fileInfo.FullName));
                            }
                        }
                        catch (Exception ex1)
                        {
                            // If recording or moving fails as well, a second Error line with that
                            // exception's message is added and the file is not moved.
                            s_log.Error("", ex1);

                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            monLine.CreateDateTime = DateTime.Now;
                            monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            monLine.Message = ex1.Message;
                        }
                    }

                    // The last transaction always saves the monitor and never deletes it. When an
                    // order is linked, its DocNum is looked up and stored as well; no matching row
                    // leaves LinkedDocNum unchanged.
                    conn.InvokeMethodInTransactionWithRetries(
                        delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            if (intfMon.LinkedDocEntry.HasValue)
                            {
                                string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetPurchaseOrder(intfMon.LinkedDocEntry.Value, connInDelegate.DbCultureInfo);
                                using (ISboRecordset recordSet = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, connInDelegate, null))
                                {
                                    if (recordSet.EoF == false)
                                    {
                                        intfMon.LinkedDocNum = recordSet.GetTypedValue<int>("DocNum");
                                    }
                                }
                            }

                            intfMonProv.UpdateBO(intfMon, false, false);
                            return true;

                        }
                    );
                }
            }
            catch (Exception ex)
            {
                // Only logs; files the loop has not reached stay in the input folder.
                s_log.Error("", ex);
            }
        }

        /// <summary>
        /// Import the given <see cref="SboPurchaseOrderData"/> data into the database as a purchase order.
        /// </summary>
        /// <param name="purchaseOrderData">Purchase order data to be imported into the database.</param>
        /// <returns>The DocEntry of the imported purchase order.</returns>
        public int ImportPurchaseOrderData(SboPurchaseOrderData purchaseOrderData)
        {
            // Builds a single-document XML business object from the parsed data and adds it; the
            // wrapper's BO supplies the head, the lines and the address extension rows.
            TordeniaXmlPurchaseOrder purchaseOrders = new TordeniaXmlPurchaseOrder();
            TordeniaBOMBODocumentRow purchaseOrder = purchaseOrders.GetNewAddedDocument();

            purchaseOrder.U_TORDENIA_INFC = "Y";
            purchaseOrder.CardCode = purchaseOrderData.CardCode;
            // Optional values are copied only when present, so unset ones keep whatever the new
            // document row already holds.
            if (purchaseOrderData.FederalTaxID != null)
            {
                purchaseOrder.FederalTaxID = purchaseOrderData.FederalTaxID;
            }
            purchaseOrder.Comments = purchaseOrderData.Comments;
            purchaseOrder.DocDueDate = TordeniaXmlBOHelper.DateAsString(purchaseOrderData.DocDueDate);
            purchaseOrder.NumAtCard = purchaseOrderData.NumAtCard;

            if (purchaseOrderData.ContactPersonCode.HasValue)
            {
                purchaseOrder.ContactPersonCode = purchaseOrderData.ContactPersonCode.Value;
            }
            if (purchaseOrderData.TransportCode.HasValue)
            {
                purchaseOrder.TransportationCode = purchaseOrderData.TransportCode.Value;
            }
            if (!string.IsNullOrEmpty(purchaseOrderData.LanguageShortName))
            {
                TordeniaUserLanguageProvider tordeniaUserLanguageProvider = new TordeniaUserLanguageProvider();
                // The language short name is mapped to a language code through the current
                // connection.
                purchaseOrder.LanguageCode = tordeniaUserLanguageProvider.GetLanguageCode(purchaseOrderData.LanguageShortName, base.Connection);

            }
            if (!string.IsNullOrEmpty(purchaseOrderData.PaymentTerms))
            {
                // Payment terms are matched by text to a payment group; no match throws before
                // anything has been added to the database.
                string sqlQuery = Fensanix.Sbo.Logex.Data.SboCommands.GetPaymentGroupCode(purchaseOrderData.PaymentTerms, base.Connection.DbCultureInfo);
                using (ISboRecordset paymentTermsRecordset = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, sqlQuery, base.Connection, null))
                {
                    if (paymentTermsRecordset.RecordCount < 1)
                    {
                        throw new Fensanix.Foundation.FensanixException("Unknown payment terms '" + purchaseOrderData.PaymentTerms + "'");
                    }
                    purchaseOrder.PaymentGroupCode = paymentTermsRecordset.GetTypedValue<int>("GroupNum");
                }
            }
            if (purchaseOrderData.AllowMultipleDeliveries.HasValue)
            {
                // The bool is written through ToString, which gives True or False.
                purchaseOrder.PartialSupply = purchaseOrderData.AllowMultipleDeliveries.Value.ToString();
            }

            // copy user fields from PurchaseOrderData
            foreach (string userFieldName in purchaseOrderData.UserFields.Keys)
            {
                // Null values are skipped, so they never clear a field on the new row.
                if (purchaseOrderData.UserFields[userFieldName] != null)
                {
                    purchaseOrder[userFieldName] = purchaseOrderData.UserFields[userFieldName];
                }
            }

            // these settings are required for the usual procedures (API & UI)
            
            purchaseOrder.ShipToCode = null;
            purchaseOrderData.ManagedBP = false; // For such purchase orders managed BP mode is not used. 

            if (purchaseOrderData.ManagedBP)
            {
                string sqlQuery = SboCommands.GetQueryGetAddresses(purchaseOrder.CardCode, "S", null, base.Connection.DbCultureInfo);
                using (ISboRecordset recordset = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, sqlQuery, base.Connection, null))
                {
                    Fensanix.Foundation.FensanixError err = null;
                    while (recordset.EoF == false)
                    {
                        if (string.Compare(recordset.GetTypedValue<string>("Country"), purchaseOrderData.ShipTo.CountryCode, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            err = FensanixErrors.IncorrectCountryImportedShipToAddressFoundForBP(
                                null,
                                purchaseOrder.CardCode,
                                recordset.GetTypedValue<string>("Country"),
                                purchaseOrderData.ShipTo.CountryCode);
                        }
                        else if (string.Compare(recordset.GetTypedValue<string>("Street"), purchaseOrderData.ShipTo.Street, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            err = FensanixErrors.IncorrectStreetImportedShipToAddressFoundForBP(
                                null,
                                purchaseOrder.CardCode,
                                recordset.GetTypedValue<string>("Street"),
                                purchaseOrderData.ShipTo.Street);
                        }
                        else if (string.Compare(recordset.GetTypedValue<string>("City"), purchaseOrderData.ShipTo.City, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            err = FensanixErrors.IncorrectCityImportedShipToAddressFoundForBP(
                                null,
                                purchaseOrder.CardCode,
                                recordset.GetTypedValue<string>("City"),
                                purchaseOrderData.ShipTo.City);
                        }
                        else if (string.Compare(recordset.GetTypedValue<string>("ZipCode"), purchaseOrderData.ShipTo.PostalCode, StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            err = FensanixErrors.IncorrectZipCodeImportedShipToAddressFoundForBP(
                                null,
                                purchaseOrder.CardCode,
                                recordset.GetTypedValue<string>("ZipCode"),
                                purchaseOrderData.ShipTo.PostalCode);
                        }
                        else
                        {
                            purchaseOrder.ShipToCode = recordset.GetTypedValue<string>("Address");
                            break;
                        }
                        recordset.MoveNext();
                    }
                    if (string.IsNullOrEmpty(purchaseOrder.ShipToCode))
                    {
                        if (err == null)
                        {
                            throw new Fensanix.Foundation.FensanixException(FensanixErrors.NoShipToAddressFoundForBP(s_log, purchaseOrder.CardCode));
                        }
                        s_log.Error(err);
                        throw new Fensanix.Foundation.FensanixException(err);
                    }
                }
            }
            else
            {
                // The card name comes from the ship-to data, and the addresses are added as two
                // separate address extension rows, one holding only the ship-to fields and one
                // only the bill-to fields.
                purchaseOrder.CardName = purchaseOrderData.ShipTo.CardName;
                var tordeniaXmlBOMBODocumentAddressExtensionsRow = new TordeniaBOMBODocumentAddressExtensionsRow()
                {
                    ShipToStreet = purchaseOrderData.ShipTo.Street,
                    ShipToZipCode = purchaseOrderData.ShipTo.PostalCode,
                    ShipToCity = purchaseOrderData.ShipTo.City,
                    ShipToCountry = purchaseOrderData.ShipTo.CountryCode
                };
                purchaseOrders.BO.AddressExtension.Add(tordeniaXmlBOMBODocumentAddressExtensionsRow);

                var tordeniaXmlBOMBODocumentAddressExtensionsRowBillTo = new TordeniaBOMBODocumentAddressExtensionsRow()
                {
                    BillToStreet = purchaseOrderData.BillTo.Street,
                    BillToZipCode = purchaseOrderData.BillTo.PostalCode,
                    BillToCity = purchaseOrderData.BillTo.City,
                    BillToCountry = purchaseOrderData.BillTo.CountryCode
                };
                purchaseOrders.BO.AddressExtension.Add(tordeniaXmlBOMBODocumentAddressExtensionsRowBillTo);
            }

            #region Lines
            // Each data line becomes one document line through DocumentInfoHelper; the serial,
            // reason and overwrite dictionaries are passed in as null references.
            foreach (SboPurchaseOrderLineData purchaseOrderLinesData in purchaseOrderData.Lines)
            {
                TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> reasonInfos = null;
                TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialInfos = null;
                TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> linesToBeOverwritten = null; // For purchase order entry mode, it is not needed
                DocumentLineInfo lineInfo = new DocumentLineInfo();
                // One unit per unit of measure, as the sales order import takes it (unset, the line's
                // quantity came out as 0 / 0).
                lineInfo.QuantityPerUom = 1;
                lineInfo.WarehouseCode = purchaseOrderLinesData.WarehouseCode;
                lineInfo.ItemCode = purchaseOrderLinesData.ItemCode;
                lineInfo.Quantity = purchaseOrderLinesData.Quantity;
                // Without a unit price, none is set on lineInfo.
                if (purchaseOrderLinesData.UnitPrice.HasValue)
                {
                    lineInfo.UnitPrice = (double)purchaseOrderLinesData.UnitPrice.Value;
                }
                // Batch number and best-before date are carried over independently, each only when
                // set.
                if (!string.IsNullOrEmpty(purchaseOrderLinesData.BatchNumber) || purchaseOrderLinesData.BestBeforeDate.HasValue)
                {
                    if (!string.IsNullOrEmpty(purchaseOrderLinesData.BatchNumber))
                    {
                        lineInfo.BatchNumber1 = purchaseOrderLinesData.BatchNumber;
                    }
                    if (purchaseOrderLinesData.BestBeforeDate.HasValue)
                    {
                        lineInfo.BestBeforeDate = purchaseOrderLinesData.BestBeforeDate.Value;
                    }
                }

                // The object type comes from the wrapper's AdmInfo; the returned row then receives
                // the discount, VAT group, shipping method and user fields below.
                TordeniaBOMBODocumentLinesRow poLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(lineInfo,
                                                          (int)purchaseOrders.BO.AdmInfo.Object,
                                                          purchaseOrders.BO.Document_Lines,
                                                          null,
                                                          null,
                                                          base.Connection,
                                                          null,
                                                          ref serialInfos,
                                                          ref reasonInfos,
                                                          ref linesToBeOverwritten,
                                                          true);

                if (purchaseOrderLinesData.DiscPct.HasValue)
                {
                    poLine.DiscountPercent = purchaseOrderLinesData.DiscPct.Value;
                }
                // Assigned in every case, so a null VatCode is written as null.
                poLine.VatGroup = purchaseOrderLinesData.VatCode;
                if (purchaseOrderLinesData.ShippingMethod.HasValue)
                {
                    poLine.ShippingMethod = purchaseOrderLinesData.ShippingMethod.Value;
                }

                // copy user fields from PurchaseOrderLineData
                foreach (string userFieldName in purchaseOrderLinesData.UserFields.Keys)
                {
                    // As for the header, null user field values are skipped.
                    if (purchaseOrderLinesData.UserFields[userFieldName] != null)
                    {
                        poLine.UserFields[userFieldName] = purchaseOrderLinesData.UserFields[userFieldName];
                    }
                }

            }
            #endregion

            // Only the DocEntry of the new order is returned.
            return AddPurchaseOrder(purchaseOrders).DocEntry;
        }
        #endregion

        #region Helper classes
        /// <summary>
        /// Provides methods to build queries to retrieve business objects.
        /// </summary>
        private static class BuildQuery
        {
            /// <summary>
            /// Selects all OPOR columns plus the named header and POR12 address columns for one
            /// DocEntry. The LEFT JOIN keeps the order when it has no POR12 row, leaving the
            /// address columns null. The DocEntry value goes through FormatAndEscapeColumnValue
            /// with the given culture.
            /// </summary>
            public static string GetSboPurchaseOrderHeader(int docEntry, CultureInfo cultInfo)
            {
                //hard-coded table name since the purchase order does not contain the udo flag anymore
                StringBuilder query = new StringBuilder();
                query.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("OPOR"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocNum"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "CardCode"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "NumAtCard"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDueDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocCur"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "StreetB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "StreetS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "StreetNoB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "StreetNoS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "CityB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "CityS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "ZipCodeB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "ZipCodeS"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "CountryB"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR12", "CountryS"));

                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("OPOR"));
                query.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("POR12"));
                query.AppendFormat("\r\n ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR12", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"));
                query.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OPOR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));

                return query.ToString();
            }

            /// <summary>
            /// Selects all POR1 columns of the order plus batch number, expiry date and summed
            /// allocated quantity, taken from a LEFT JOIN on a subquery over OITL, ITL1 and OBTN.
            /// </summary>
            public static string GetSboPurchaseOrderLines(int docEntry, CultureInfo cultInfo)
            {
                string tableAlias = "batches";

                StringBuilder query = new StringBuilder();
                query.AppendFormat("SELECT {0}.*", SqlCommandHelper.EscapeTableName("POR1"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "ExpDate"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "AllocQty"));

                query.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("POR1"));
                query.Append("\r\n LEFT JOIN (");
                // The subquery sums ITL1 allocations per document, line, type, batch and expiry
                // date for the same DocEntry, limited to rows with StockEff 2; the HAVING clause
                // drops batches whose sum is zero or less.
                query.AppendFormat("\r\n    SELECT {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocLine"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocType"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ExpDate"));
                query.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"), SqlCommandHelper.EscapeColumnName("AllocQty"));
                query.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("OITL"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("ITL1"));
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ITL1", "LogEntry"), SqlCommandHelper.EscapeTableColumnName("OITL", "LogEntry"));
                query.AppendFormat("\r\n    INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OBTN"));
                query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("ITL1", "ItemCode"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OBTN", "SysNumber"), SqlCommandHelper.EscapeTableColumnName("ITL1", "SysNumber"));
                query.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OITL", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                query.AppendFormat("\r\n AND {0} = 2", SqlCommandHelper.EscapeTableColumnName("OITL", "StockEff"));
                query.AppendFormat("\r\n    GROUP BY {0}", SqlCommandHelper.EscapeTableName("DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocLine"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DocType"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("DistNumber"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableName("ExpDate"));
                query.AppendFormat(" HAVING SUM( {0} ) > 0", SqlCommandHelper.EscapeTableColumnName("ITL1", "AllocQty"));
                // Batch rows match a line on DocEntry, DocLine against LineNum and DocType against
                // ObjType, so a line with two batches yields two rows and a line with none yields
                // one row with null batch columns.
                query.AppendFormat("\r\n ) {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName(tableAlias), SqlCommandHelper.EscapeTableColumnName(tableAlias, "DocEntry"), SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "DocLine"), SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "DocType"), SqlCommandHelper.EscapeTableColumnName("POR1", "ObjType"));
                query.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultInfo));
                // Ordering by LineNum keeps the rows of one line next to each other, which the
                // previousLineNr check in Export relies on.
                query.AppendFormat("\r\n ORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("POR1", "DocEntry"));
                query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("POR1", "LineNum"));

                return query.ToString();
            }
        }
        #endregion
    }
}
