/*
 * Exports sales deliveries to files through an export interface, records each attempt in an
 * interface monitor record, and turns package/item groupings into package rows for a delivery note
 * or into SAP Business One DocumentPackages. Export2 and ExportAllOrders share one sequence of
 * three transactions: create or reload the monitor record, run the export and add a log line to
 * it, then update or delete the record depending on whether anything was exported. The monitor
 * object is captured by the delegates and shared across those transactions, so the first
 * transaction must run before the other two. Each FillSBOPackages overload walks a dictionary
 * keyed by PackageInfo and hands each package's item list to the matching FillSBOPackageItems
 * overload.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaSalesDeliveryNoteProvider : SboSalesDeliveryNoteProvider<TordeniaSalesDeliveryNote, TordeniaSalesDeliveryNoteLine>
    {
        /// <summary>
        /// Shared by every instance; passed to the recordset helper and used by the error handlers
        /// below.
        /// </summary>
        protected static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Logex
        /// <summary>
        /// Exports one delivery identified by salesDeliveryDocEntry. With intfLogDocEntry set, the
        /// existing monitor record is reloaded as a retry instead of a new one being created.
        /// </summary>
        public void Export2(int salesDeliveryDocEntry, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;

            // Runs first so that intfMon is assigned; the two later delegates dereference it
            // without a null check.
            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection c, object[] e)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = 15.ToString();
                    intfMon.LinkedDocEntry = salesDeliveryDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    // The incremented retry count is only held in memory here and is written by
                    // the UpdateBO in the last transaction, or discarded if the record is deleted.
                    intfMon.NumberOfRetries = intfMon.NumberOfRetries + 1;
                }

                return true;
            });

            // Cleared only when there is no interface instance or Export returns false; an
            // exception leaves it true, so the Error status is saved rather than the record being
            // deleted.
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                // Failures are caught inside the delegate and recorded on the monitor, so the
                // delegate still returns true and the exception does not reach the caller.
                try
                {
                    TordeniaConfig cfg = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    IConvertor con = new TordeniaConvertorProvider(connInDelegate).GetConvertor(cfg.ConvertorCode);
                    string SD2IFExportPath = Convert.ToString(con.ConvertStringToObject(cfg.ConfigValue));
                    // The path read from configuration is passed as the fallback value for the
                    // SD2-EP parameter lookup.
                    SD2IFExportPath = TordeniaParameterValueProvider.GetParameterValue<string>(GetParametersSalesDelivery2Interface(connInDelegate), "SD2-EP", SD2IFExportPath);

                    SboSalesDeliveryData del = new SboSalesDeliveryData();

                    // Header fields are read from the current row of the header query; only the
                    // line query below checks EoF.
                    var query = BuildQuery.GetSboSalesDeliveryHeader(salesDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                    {
                        del.DocEntry = rs.GetTypedValue<int>("DocEntry");
                        del.DocNum = rs.GetTypedValue<int>("DocNum");
                        del.CardCode = rs.GetTypedValue<string>("CardCode");
                        del.CardName = rs.GetTypedValue<string>("CardName");
                        del.NumAtCard = rs.GetTypedValue<string>("NumAtCard");
                        del.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        del.DocDate = rs.GetTypedValue<DateTime>("DocDate");

                        // Every column whose name starts with U_ is copied by name, so user fields
                        // added to the query reach the export without code changes.
                        for (int i = 0; i < rs.FieldCount; i++)
                        {
                            string fieldName = rs.GetFieldName(i);
                            if (fieldName.StartsWith("U_"))
                            {
                                del.UserFields.Add(fieldName, rs[i]);
                            }
                        }
                    }

                    query = BuildQuery.GetSboSalesDeliveryLines(salesDeliveryDocEntry, connInDelegate.DbCultureInfo);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, connInDelegate))
                    {
                        // The U_ column names are gathered once before the row loop, because every
                        // row of the recordset has the same columns.
                        if (!rs.EoF)
                        {
                            List<string> uFields = new List<string>();
                            for (int i = 0; i < rs.FieldCount; i++)
                            {
                                string fieldName = rs.GetFieldName(i);
                                if (fieldName.StartsWith("U_"))
                                {
                                    uFields.Add(fieldName);
                                }
                            }

                            while (!rs.EoF)
                            {
                                SboSalesDeliveryLineData line = new SboSalesDeliveryLineData
                                {
                                    LineNr = rs.GetTypedValue<int>("LineNum"),
                                    ItemCode = rs.GetTypedValue<string>("ItemCode"),
                                    ItemDescr = rs.GetTypedValue<string>("Dscription"),
                                    Quantity = rs.GetTypedValue<double>("Quantity"),
                                    Uom = rs.GetTypedValue<string>("UnitMsr"),
                                    UnitPrice = rs.GetTypedValue<double>("Price"),
                                    VatPct = rs.GetTypedValue<double>("VatPrcnt"),
                                    DiscPct = rs.GetTypedValue<double>("DiscPrcnt")
                                };

                                foreach (var col in uFields)
                                {
                                    line.UserFields.Add(col, rs[col]);
                                }

                                del.Lines.Add(line);
                                rs.MoveNext();
                            }
                        }
                    }

                    ISboSalesDelivery2Interface instance = GetSboSalesDelivery2Interface(connInDelegate);
                    byte[] fileBytes;
                    string fileName;
                    // A null instance or a false result means there is nothing to export, which
                    // later deletes the monitor record instead of saving it.
                    if (instance != null && instance.Export(del, out fileBytes, out fileName, connInDelegate))
                    {
                        // On a retry the monitor already holds the name from an earlier attempt,
                        // so that name replaces the one just returned and the same output file is
                        // targeted each time.
                        if (string.IsNullOrEmpty(intfMon.FileName))
                        {
                            intfMon.FileName = fileName;
                        }
                        else
                        {
                            fileName = intfMon.FileName;
                        }

                        Directory.CreateDirectory(SD2IFExportPath);
                        string path = Path.Combine(SD2IFExportPath, fileName);

                        // An existing file is left untouched, so a retry after an earlier
                        // successful write does not rewrite it. Writing to a .tmp file and then
                        // moving it means the final name appears only once the bytes are fully
                        // written.
                        if (!File.Exists(path))
                        {
                            File.WriteAllBytes($"{path}.tmp", fileBytes);
                            File.Move($"{path}.tmp", path);
                        }
                    }
                    else
                    {
                        doExportDocument = false;
                    }

                    // Set even when doExportDocument is false; in that case the record is deleted
                    // in the next transaction anyway.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    newLine.CreateDateTime = DateTime.Now;
                    newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception exc)
                {
                    s_log.Error("", exc);
                    
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    newLine.CreateDateTime = DateTime.Now;
                    newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    newLine.Message = exc.Message;
                }

                return true;
            });

            // The only place the monitor record is saved, so the retry count, status and added
            // lines from the earlier steps are persisted here or removed with the record.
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
            });
        }
        #endregion

        /// <summary>
        /// A LUID of 0 counts as having no number in GetPackageNumber; MasterLUID is resolved to an
        /// SSCC through TordeniaLogisticUnitIDProvider.
        /// </summary>
        public class PackageInfo
        {
            public int LUID { get; set; }
            public int MasterLUID { get; set; }
            public string SSCC { get; set; }
        }

        /// <summary>
        /// Quantity is divided by QuantityPerUnit when the package items are filled; a UoMEntry of
        /// 0 is stored as -1 in the row-based overload.
        /// </summary>
        public class PackageItemInfo
        {
            public string ItemCode { get; set; }
            public double Quantity { get; set; }
            public double QuantityPerUnit { get; set; }
            public int UoMEntry { get; set; }
            public bool UseQuantityPerUnit { get; set; }
        }

        /// <summary>
        /// Builds package and package item rows in the given lists instead of writing to a DI API
        /// object.
        /// </summary>
        private void FillSBOPackages(TordeniaDictionary<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfos, List<TordeniaBOMBODocumentPackagesRow> packages, List<TordeniaBOMBODocumentPackageItemsRow> packageItems, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            var provider = new TordeniaLogisticUnitIDProvider(Connection);

            // The LUID of the first key whose LUID is not 0 serves as the fallback package number.
            // For keys with LUIDs 0, 7 and 9 this gives 7; if there is no such key it stays null.
            // A null key also passes the test (null != 0) and yields null.
            long? prevMaxNum = (packageItemInfosByPackageInfos.Keys.FirstOrDefault(p => p?.LUID != 0))?.LUID;

            foreach (var packageItemInfoByPackageInfo in packageItemInfosByPackageInfos)
            {
                // Skips a package whose items are all cached and all have zero quantity; All is
                // true for an empty list, so a package with no items is skipped too.
                if (packageItemInfoByPackageInfo.Value.All(x => itemInfosCache.ContainsKey(x.ItemCode) && x.Quantity == 0))
                    continue;

                var package = new TordeniaBOMBODocumentPackagesRow();
                // A null key gives 0. See GetPackageNumber for how this and prevMaxNum choose the
                // row number.
                long newNumber = packageItemInfoByPackageInfo.Key?.LUID ?? 0;
                package.Number = GetPackageNumber(newNumber, prevMaxNum);
                // A master LUID with no SSCC is stored as an empty string, as is a missing SSCC.
                var masterSSCC = provider.GetSSCCByLUID(packageItemInfoByPackageInfo.Key.MasterLUID);
                package.MasterSSCC = masterSSCC ?? "";
                package.SSCC = packageItemInfoByPackageInfo.Key.SSCC ?? "";


                packages.Add(package);
                // The package number must be set before this call, because each item row copies
                // package.Number.
                FillSBOPackageItems(package, packageItems, packageItemInfoByPackageInfo, itemInfosCache);
            }
        }

        /// <summary>
        /// Writes directly into a DI API DocumentPackages collection, which already holds one
        /// current row. Add() is called before each package after the first, so the first package
        /// fills that existing row.
        /// </summary>
        private void FillSBOPackages(TordeniaDictionary<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfos, DocumentPackages packages)
        {
            var provider = new TordeniaLogisticUnitIDProvider(Connection);
            bool currentPackageItemIsFirst = true;

            foreach (var packageItemInfoByPackageInfo in packageItemInfosByPackageInfos)
            {
                if (!currentPackageItemIsFirst)
                {
                    packages.Add();
                }
                currentPackageItemIsFirst = false;

                // The LUID is used as is; unlike the other overload, there is no fallback through
                // GetPackageNumber.
                packages.Number = packageItemInfoByPackageInfo.Key.LUID;

                packages.UserFields.Fields.Item("U_TORDENIA_MSSC").Value = provider.GetSSCCByLUID(packageItemInfoByPackageInfo.Key.MasterLUID) ?? "";
                packages.UserFields.Fields.Item("U_TORDENIA_SSCC").Value = packageItemInfoByPackageInfo.Key.SSCC ?? "";
                FillSBOPackageItems(packages.Items, packageItemInfoByPackageInfo);
            }
        }

        /// <summary>
        /// A null packageNumber gives 1. Otherwise a keyLuid of 0 takes packageNumber and any other
        /// keyLuid is kept. Examples: (5, null) is 1, (0, 7) is 7, (9, 7) is 9.
        /// </summary>
        private long GetPackageNumber(long keyLuid, long? packageNumber)
        {
            return packageNumber == null ? 1 : (keyLuid == 0 ? packageNumber.Value : keyLuid);
        }

        /// <summary>
        /// Adds one item row per positive-quantity item, tagged with the package's number.
        /// </summary>
        protected static void FillSBOPackageItems(TordeniaBOMBODocumentPackagesRow package, List<TordeniaBOMBODocumentPackageItemsRow> delNotePackageItems, KeyValuePair<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
        {
            foreach (var packageItemInfo in packageItemInfosByPackageInfo.Value)    // Item lines in Package
            {
                if (packageItemInfo.Quantity <= 0)
                    continue;

                // item stays null when the code is not cached; the tree-type check and the
                // rounding below then act as for an ordinary item.
                itemInfosCache.TryGetValue(packageItemInfo.ItemCode, out var item);

                var packageItem = new TordeniaBOMBODocumentPackageItemsRow();
                packageItem.PackageNumber = package.Number;
                packageItem.ItemCode = packageItemInfo.ItemCode;
                // Items whose TreeType is "S" keep their raw quantity; others are converted to
                // units, e.g. 24 pieces at 6 per unit gives 4. A QuantityPerUnit of 0 makes the
                // double division produce Infinity.
                packageItem.Quantity = packageItemInfo.Quantity / ((item?.TreeType) == "S" ? 1 : packageItemInfo.QuantityPerUnit);

                // Without a UoM entry the row gets -1, and the quantity is recomputed by dividing
                // by a positive QuantityPerUnit even for "S" items, overriding the line above.
                if (packageItemInfo.UoMEntry == 0)
                {
                    packageItem.UoMEntry = -1;
                    packageItem.UnitsOfMeasurement = packageItemInfo.QuantityPerUnit;
                    if (packageItemInfo.QuantityPerUnit > 0)
                    {
                        packageItem.Quantity = packageItemInfo.Quantity / packageItemInfo.QuantityPerUnit;
                    }
                }
                else
                {
                    packageItem.UoMEntry = packageItemInfo.UoMEntry;

                    // With a UoM entry, UnitsOfMeasurement is set only when the item asks for
                    // quantity-per-unit handling.
                    if (packageItemInfo.UseQuantityPerUnit)
                    {
                        packageItem.UnitsOfMeasurement = packageItemInfo.QuantityPerUnit;
                    }
                }

                // Applies only to fractional unit sizes. The number of decimals kept falls with
                // the size of 1/QuantityPerUnit.
                if (packageItemInfo.UseQuantityPerUnit && packageItemInfo.QuantityPerUnit < 1 && item != null && item.UomDecimals > 0)
                {
                    // Example: QuantityPerUnit 0.05 and UomDecimals 3 give 1/0.05 = 20, Log10
                    // about 1.30 and Ceiling 2, so rounding is to 1 decimal. Math.Min keeps the
                    // digit count from going below 0, which Math.Round would reject.
                    packageItem.Quantity = Math.Round(packageItem.Quantity, item.UomDecimals - Math.Min(item.UomDecimals, (int)Math.Ceiling(Math.Log10(1 / packageItemInfo.QuantityPerUnit))));
                }

                delNotePackageItems.Add(packageItem);
            }
        }

        /// <summary>
        /// DI API counterpart. It neither skips zero quantities nor checks the tree type, and
        /// always divides by QuantityPerUnit. The collection's existing first row is filled before
        /// Add() is called, as with the packages.
        /// </summary>
        private static void FillSBOPackageItems(DocumentPackageItems packageItems, KeyValuePair<PackageInfo, List<PackageItemInfo>> packageItemInfosByPackageInfo)
        {
            bool currentPackageItemIsFirst = true;
            foreach (var packageItemInfo in packageItemInfosByPackageInfo.Value)    // Item lines in Package
            {
                if (!currentPackageItemIsFirst)
                {
                    packageItems.Add();
                }
                currentPackageItemIsFirst = false;

                packageItems.ItemCode = packageItemInfo.ItemCode;
                packageItems.Quantity = packageItemInfo.Quantity / packageItemInfo.QuantityPerUnit;
                packageItems.UoMEntry = packageItemInfo.UoMEntry;
            }
        }

        /// <summary>
        /// Exports all orders for deliveryDate through ExportAll. Returns the saved monitor record,
        /// or null when nothing was exported and the record was deleted.
        /// </summary>
        public TordeniaInterfaceMonitor ExportAllOrders(int? intfLogDocEntry, DateTime deliveryDate)
        {
            var intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;
            // Holds an exception caught inside the export delegate, so it can be recorded after
            // that transaction returns. The outer catch handles exceptions that escape the
            // transaction call itself.
            Exception exc = null;

            Connection.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
            {
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "15_AllDt";
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }

                return null;
            });

            bool doExportDocument = true;
            // Each entry pairs the final path (Key) with its temporary path (Value). The pairs are
            // used to rename files after a successful export or to delete the temp files after a
            // failure.
            Collection<KeyValuePair<string, string>> listOfFileNames = new Collection<KeyValuePair<string, string>>();
            try
            {
                Connection.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    try
                    {
                        TordeniaConfig cfg = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                        IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(cfg.ConvertorCode);
                        string outputPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));
                        Directory.CreateDirectory(outputPath);

                        // The callback runs once per file produced. The first file name becomes
                        // the monitor's file name, and a non-empty customPath replaces the
                        // configured folder.
                        if (GetSboSalesDeliveryInterface(connInDelegate).ExportAll(deliveryDate, connInDelegate,
                                               delegate (string fileNameInDelegate, byte[] fileBytes, string customPath)
                                               {
                                                   if (string.IsNullOrEmpty(intfMon.FileName))
                                                   {
                                                       intfMon.FileName = fileNameInDelegate;
                                                   }

                                                   // Only outputPath was created above; a customPath
                                                   // folder is used as given.
                                                   string path = Path.Combine(string.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);

                                                   listOfFileNames.Add(new KeyValuePair<string, string>(path, $"{path}.tmp"));

                                                   // Only the temp file is written here, and each file
                                                   // adds a Processed line whose message is its final
                                                   // path. Files are renamed to their final names only
                                                   // after ExportAll reports success.
                                                   File.WriteAllBytes($"{path}.tmp", fileBytes);
                                                   TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                                                   newLine.CreateDateTime = DateTime.Now;
                                                   newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                                                   newLine.Message = path;
                                               }
                                               ))
                        {
                            foreach (var file in listOfFileNames)
                            {
                                // Temp files become visible under their final names only once
                                // every file in the batch has been written.
                                File.Move(file.Value, file.Key);
                            }
                        }
                        else
                        {
                            // Nothing was exported, so the record and this added line are deleted
                            // at the end and the method returns null.
                            doExportDocument = false;
                            TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            newLine.CreateDateTime = DateTime.Now;
                            newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                        }

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    }
                    catch (Exception e)
                    {
                        s_log.Error("", e);
                        exc = e;
                    }

                    return null;
                });
            }
            catch (Exception exc1)
            {
                s_log.Error("", exc1);

                // The temp files still present are removed, but files already moved to their final
                // names are kept.
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                newLine.CreateDateTime = DateTime.Now;
                newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                newLine.Message = exc1.Message;

                foreach (KeyValuePair<string, string> file in listOfFileNames)
                {
                    if (File.Exists(file.Value))
                    {
                        File.Delete(file.Value);
                    }
                }
            }

            // Applied after the transaction so the Error status and line are saved by the UpdateBO
            // below, since doExportDocument is still true unless it was cleared before the
            // failure.
            if (exc != null)
            {
                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                TordeniaInterfaceMonitorLine newLine = intfMonProv.GetNewAddedLine(intfMon, true);
                newLine.CreateDateTime = DateTime.Now;
                newLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                newLine.Message = exc.Message;
            }

            // Persists or removes the monitor record. Every status change and line added above
            // reaches the database only through this call.
            Connection.InvokeMethodInTransactionWithRetries<object>(delegate (TordeniaDbConnection c, object[] e)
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

            // Callers get null both when there was nothing to export and when the record was
            // deleted for that reason.
            return doExportDocument ? intfMon : null;
        }
    }
}
