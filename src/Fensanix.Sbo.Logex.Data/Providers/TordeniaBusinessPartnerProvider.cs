/*
 * Reads business partner master data from SAP Business One into TordeniaBusinessPartnerInfo
 * records and exports or imports business partners through an interface type chosen at runtime.
 * The reception checks all go through GetBusinessPartnerInfo. It serves a static cache shared by
 * every instance, fills misses from GetBusinessPartnerInfoWithoutCache, which maps query rows with
 * FillBusinessPartnerInfo, and clears the whole cache once it is more than a day old. Export,
 * ExportAll and the import each use a series of separate transactions: create or reload an
 * interface monitor record, do the file work while recording status lines, then persist the
 * monitor. The interface type is resolved once from a property record and an extension record, and
 * a new instance is created for each call.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.IO;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Common.Providers;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for business partner objects.
    /// </summary>
    public class TordeniaBusinessPartnerProvider : SboBusinessPartnerProvider<TordeniaBusinessPartner>
    {
        /// <summary>
        /// Logger shared by all instances; GetSboBusinessPartnerInterface also uses it as its lock
        /// object.
        /// </summary>
        private static ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static cache keyed by card code and shared across instances and connections. Whichever
        /// connection is passed on a miss fills the entry, and later calls with any connection get
        /// that same entry. Entries are never refreshed one by one; the cache is only cleared as a
        /// whole.
        /// </summary>
        private static TordeniaDictionary<string, TordeniaBusinessPartnerInfo> m_cachedBusinessPartnerInfos = new TordeniaDictionary<string, TordeniaBusinessPartnerInfo>();
        /// <summary>
        /// Time the current cache contents started, compared against in
        /// CheckResetCachedBusinessPartnerInfo and moved forward only there.
        /// </summary>
        private static DateTime cacheCreateTime = DateTime.Now;
        /// <summary>
        /// Resolved interface type, set at most once under the lock. It stays null when resolution
        /// fails, so the next call tries to resolve it again.
        /// </summary>
        static Type s_sboBusinessPartnerInterface = null;

        #region Constructors

        /// <summary>
        /// Creates a business partner provider.
        /// </summary>
        public TordeniaBusinessPartnerProvider()
            : base()
        {
        }

        /// <summary>
        /// Creates a business partner provider that uses the given connection.
        /// </summary>
        public TordeniaBusinessPartnerProvider(TordeniaDbConnection conn)
            : base()
        {
            // Becomes the connection used by every overload that takes no connection parameter.
            this.Connection = conn;
        }

        #endregion

        /// <summary>
        /// Method that converts SaboObject to BO (abstract method implementation).
        /// </summary>
        protected override TordeniaBusinessPartner ConvertSboObjectToBO(object obj)
        {
            // A null object maps to a null business object; the checks below only run for non-null
            // input and test that it implements IBusinessPartners before the cast.
            if (obj == null)
            {
                return null;
            }

            Validate.IsNotNull(obj, "SboObject");
            Validate.IsOfType(obj, "SboObject", typeof(IBusinessPartners));

            return new TordeniaBusinessPartner((IBusinessPartners)obj);
        }

        /// <summary>
        /// Answered from the cache, so a change to the partner in the database is not seen until
        /// the cache is reset or has aged past a day.
        /// </summary>
        public bool NeedToEnterSupplierPalletNumber(string vendorCode)
        {
            return GetBusinessPartnerInfo(vendorCode, Connection).EnterPalletNumber;
        }

        public bool CheckIfLabelScanningAllowedOnReception(string vendorCode)
        {
            // Inverts the stored flag: HasNoLabelsAtReception true gives false, meaning label
            // scanning is not allowed. An unknown vendor gets the default info, so the result
            // depends on the flag's default value.
            return !GetBusinessPartnerInfo(vendorCode, Connection).HasNoLabelsAtReception;
        }

        public bool CheckIfLogisticCarriersAreAllowedOnReception(string vendorCode)
        {
            // Same inversion as above, applied to the logistic carrier flag.
            return !GetBusinessPartnerInfo(vendorCode, Connection).HasNoLogisticCarriersAtReception;
        }
        /// <summary>
        /// Uses the instance connection, skips the cache and does not store the result in it.
        /// </summary>
        public TordeniaBusinessPartnerInfo GetBusinessPartnerInfoWithoutCache(string cardCode)
        {
            return GetBusinessPartnerInfoWithoutCache(cardCode, Connection);
        }

        public TordeniaBusinessPartnerInfo GetBusinessPartnerInfoWithoutCache(string cardCode, TordeniaDbConnection conn)
        {
            // An empty or null code is rejected before any query is built.
            Validate.IsNotNullOrEmpty(cardCode, "Vendor Code");

            // Starting from a fresh object means a card code with no matching row returns a
            // default-constructed info, not null.
            TordeniaBusinessPartnerInfo bpInfo = new TordeniaBusinessPartnerInfo();

            string bpInfoQuery = SboCommands.GetBusinessPartnerInfo(cardCode, conn);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, bpInfoQuery, conn))
            {
                // If the query yields several rows, each overwrites the previous one and the last
                // row wins.
                while (!rs.EoF)
                {
                    bpInfo = FillBusinessPartnerInfo(rs);
                    rs.MoveNext();
                }
            }

            return bpInfo;
        }

        /// <summary>
        /// Static batch lookup that neither reads nor fills the cache. An empty list skips the
        /// query entirely and returns an empty dictionary. Codes with no matching row are simply
        /// absent from the result.
        /// </summary>
        public static TordeniaDictionary<string, TordeniaBusinessPartnerInfo> GetBusinessPartnerInfos(List<string> cardCodes, TordeniaDbConnection conn)
        {
            TordeniaDictionary<string, TordeniaBusinessPartnerInfo> bpInfos = new TordeniaDictionary<string, TordeniaBusinessPartnerInfo>();
            if (cardCodes.Count > 0)
            {
                string bpInfoQuery = SboCommands.GetBusinessPartnerInfos(cardCodes, conn);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, bpInfoQuery, conn))
                {
                    while (!rs.EoF)
                    {
                        TordeniaBusinessPartnerInfo bpInfo = FillBusinessPartnerInfo(rs);
                        // The card code read from the row, not the requested code, becomes the
                        // key.
                        bpInfos.Add(bpInfo.CardCode, bpInfo);
                        rs.MoveNext();
                    }
                }
            }
            return bpInfos;
        }
        public TordeniaBusinessPartnerInfo GetBusinessPartnerInfo(string cardCode)
        {
            return GetBusinessPartnerInfo(cardCode, Connection);
        }

        /// <summary>
        /// Cached lookup. On a miss the result is stored even when it is the default info for an
        /// unknown code, so repeated lookups of that code do not query again until the cache is
        /// cleared.
        /// </summary>
        public TordeniaBusinessPartnerInfo GetBusinessPartnerInfo(string businessPartnerCode, TordeniaDbConnection conn)
        {
	    // Runs first so that stale entries are dropped before the key check below.
	    CheckResetCachedBusinessPartnerInfo();
            if (!m_cachedBusinessPartnerInfos.ContainsKey(businessPartnerCode))
            {
                m_cachedBusinessPartnerInfos.Add(businessPartnerCode, GetBusinessPartnerInfoWithoutCache(businessPartnerCode, conn));
            }

            return m_cachedBusinessPartnerInfos[businessPartnerCode];
        }

        public void CheckResetCachedBusinessPartnerInfo()
        {
            // Example: cache created Monday 08:00 and a call on Tuesday 08:01 gives a threshold of
            // Monday 08:01, which is later than 08:00, so the cache is cleared and the timestamp
            // becomes Tuesday 08:01. A call on Tuesday 07:59 keeps the cache.
            if (cacheCreateTime < DateTime.Now.AddDays(-1))
            {
                ResetCachedBusinessPartnerInfo();
                cacheCreateTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Clears the cache for every instance, because it is static; it does not move
        /// cacheCreateTime.
        /// </summary>
        public void ResetCachedBusinessPartnerInfo()
        {
            m_cachedBusinessPartnerInfos.Clear();
        }

        /// <summary>
        /// Maps the recordset's current row and does not advance it; the caller moves to the next
        /// row. It returns null only when the recordset is already at its end, which the looping
        /// callers never allow.
        /// </summary>
        private static TordeniaBusinessPartnerInfo FillBusinessPartnerInfo(ISboRecordset rs)
        {
            TordeniaBusinessPartnerInfo bpInfo = null;
            if (!rs.EoF)
            {
                // Convertors are created per row; they turn raw column values into bool, nullable
                // DateTime and the two enum types.
                var boolConvertor = new SboBooleanConvertor();
                var dateTimeConvertor = new SboDateTimeConvertor();
                var groupSalesDeliveryTypeConvertor = new TordeniaGroupSalesDeliveryTypeConvertor();
                var tordeniaPalletPackingTypeConvertor = new TordeniaPalletPackingTypeConvertor();

                bpInfo = new TordeniaBusinessPartnerInfo();
                bpInfo.CardCode = (string)rs["CardCode"];
                bpInfo.CardName = (string)rs["CardName"];
                // Code "C" maps to Customer, "S" to Supplier, and any other value, including null,
                // to Lead.
                bpInfo.CardType = (string)rs["CardType"] == "C" ? SboCardType.Customer : ((string)rs["CardType"] == "S" ? SboCardType.Supplier : SboCardType.Lead);
                bpInfo.Currency = (string)rs["Currency"];
                bpInfo.ShipToDefault = (string)rs["ShipToDef"];
                bpInfo.BillToDefault = (string)rs["BillToDef"];
                // Frozen and valid flags are plain bools, while their from and to dates stay
                // nullable, so an open range stays null.
                bpInfo.FrozenFor = (bool)boolConvertor.ConvertColumnToBOProperty(rs["frozenFor"]);
                bpInfo.FrozenFrom = (DateTime?)dateTimeConvertor.ConvertColumnToBOProperty(rs["frozenFrom"]);
                bpInfo.FrozenTo = (DateTime?)dateTimeConvertor.ConvertColumnToBOProperty(rs["frozenTo"]);
                bpInfo.ValidFor = (bool)boolConvertor.ConvertColumnToBOProperty(rs["validFor"]);
                bpInfo.ValidFrom = (DateTime?)dateTimeConvertor.ConvertColumnToBOProperty(rs["validFrom"]);
                bpInfo.ValidTo = (DateTime?)dateTimeConvertor.ConvertColumnToBOProperty(rs["validTo"]);
                // Columns from here on map user-defined fields onto the reception, remark and
                // packing settings of the info.
                bpInfo.DefaultLogisticCarrier = (string)rs["U_TORDENIA_DLCA"];
                bpInfo.EnterPalletNumber = (bool)boolConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_EPNR"]);
                bpInfo.HasNoIdenticalLogUnitsOnReception = (bool)boolConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_ILUR"]);
                bpInfo.HasNoLabelsAtReception = (bool)boolConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_LLSR"]);
                bpInfo.HasNoLogisticCarriersAtReception = (bool)boolConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_LCAR"]);
                bpInfo.HasNoMixedLogUnitsOnReception = (bool)boolConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_MPOR"]);
                bpInfo.LinkedBusinessPartner = (string)rs["U_TORDENIA_LBPA"];
                bpInfo.SalesPurchaseRemark = (string)rs["U_TORDENIA_SPRM"];
                bpInfo.SalesPurchaseRemarkPopup = (string)rs["U_TORDENIA_SPRP"];
                // The delivery grouping and pallet packing columns pass through dedicated
                // convertors and are cast to their enum types.
                bpInfo.GroupSalesDeliveries = (TordeniaGroupSalesDeliveryTypes)groupSalesDeliveryTypeConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_GSDL"]);
                bpInfo.PalletPackingType = (TordeniaPalletPackingTypes)tordeniaPalletPackingTypeConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PPTY"]);
            }

            return bpInfo;
        }
        /// <summary>
        /// Activity is checked on each call by the shared provider; no cached data is used.
        /// </summary>
        public bool IsBusinessPartnerCurrentlyActive(string cardCode)
        {
            return TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(cardCode, Connection);
        }

        public bool IsBusinessPartnerCurrentlyActive(string cardCode, TordeniaDbConnection conn)
        {
            return TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(cardCode, conn);
        }

        /// <summary>
        /// Double-checked locking: the outer null test avoids the lock once the type is known, and
        /// the inner test stops a second thread from resolving it again after waiting.
        /// </summary>
        private static ISboBusinessPartnerInterface GetSboBusinessPartnerInterface(TordeniaDbConnection conn)
        {
            if (s_sboBusinessPartnerInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboBusinessPartnerInterface == null)
                    {

                        //get extension code from fensanix config
                        var tordeniaProperty = new TordeniaPropertyProvider(conn).GetBO("ISBOBP");

                        // The extension code comes from the property record fetched above; the
                        // extension provides the type name to resolve.
                        using (var sboBPExtension = new TordeniaExtensionProvider(conn).GetBO(tordeniaProperty.ExtensionCode))
                        {
                            // When the extension or its type cannot be found, only an error is
                            // logged and the field stays null. CreateInstance below then receives
                            // null and throws ArgumentNullException, which the callers' catch
                            // blocks record.
                            if (sboBPExtension != null)
                            {
                                string interfaceName = sboBPExtension.Type;
                                s_sboBusinessPartnerInterface = TypeResolver.GetType(interfaceName, false);
                                if (s_sboBusinessPartnerInterface == null)
                                {
                                    s_log.ErrorFormat(@"The interface of type '{0}' can NOT be found.", interfaceName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat(@"Export: No interface is set.");
                            }
                        }
                    }
                }
            }

            // A new interface instance is created on every call, even though the type is resolved
            // only once.
            return (ISboBusinessPartnerInterface)Activator.CreateInstance(s_sboBusinessPartnerInterface);
        }

        /// <summary>
        /// Exports one business partner in three transactions: create or reload the monitor, run
        /// the export and write its files, then save or delete the monitor. Errors inside the
        /// export transaction are recorded on the monitor instead of being thrown.
        /// </summary>
        public void Export(string cardCode, string cardType, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            conn.InvokeMethodInTransactionWithRetries<bool>(
                (c, parameters) =>
                {
                    // A first run creates a monitor keyed by the card code. A rerun with a monitor
                    // entry reloads that record and increments its retry count.
                    if (!intfLogDocEntry.HasValue)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                        intfMon.InterfaceTypeCode = "2";
                        intfMon.Key = cardCode;
                        intfMonProv.AddBO(intfMon);
                    }
                    else
                    {
                        intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                        intfMon.NumberOfRetries++;
                    }
                    return true;
                });

            //export the document, this is implemented in the current interface
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    // The output folder comes from a config value decoded by the convertor named
                    // in the same config record.
                    TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string outputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    // CreateDirectory has no effect if the folder already exists.
                    Directory.CreateDirectory(outputPath);
                    if (!GetSboBusinessPartnerInterface(connInDelegate).Export(cardCode, cardType, connInDelegate
                        , delegate (TordeniaDictionary<string, byte[]> listOfFiles)
                        {
                            // Callback from the interface with file names and contents. The first
                            // name is kept on the monitor only while its FileName is empty. A file
                            // that already exists in the output folder is skipped, not
                            // overwritten.
                            foreach (string fileName in listOfFiles.Keys)
                            {
                                byte[] filecontent = listOfFiles[fileName];
                                if (string.IsNullOrEmpty(intfMon.FileName))
                                    intfMon.FileName = fileName;
                                string pathFile = Path.Combine(outputPath, fileName);
                                if (!File.Exists(pathFile))
                                {
                                    // Writing to a .tmp name and then renaming means the final
                                    // name appears only after the full content is on disk.
                                    File.WriteAllBytes(pathFile + ".tmp", filecontent);
                                    File.Move(pathFile + ".tmp", pathFile);
                                }
                            }
                        }))
                    {
                        doExportDocument = false;
                    }

                    // Marked Processed even when Export returned false; in that case the record is
                    // deleted afterwards anyway.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // Any failure, including one in config lookup or interface resolution, is
                    // logged and becomes an Error line with the message. The delegate still
                    // returns true, doExportDocument stays true, and so the errored monitor is
                    // saved in the next step.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    monLine.Message = ex.Message;
                }

                return true;
            });

            conn.InvokeMethodInTransactionWithRetries<bool>(
                (c, parameters) =>
                {
                    // Saves the monitor with its new status and lines, or removes it when the
                    // interface reported nothing to export.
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

        /// <summary>
        /// Same three-step flow as Export, but for all partners of a card type: the monitor has a
        /// different type code and no key.
        /// </summary>
        public void ExportAll(string cardType, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor intfMon = null;
            conn.InvokeMethodInTransactionWithRetries<bool>(
                (c, parameters) =>
                {
                    if (!intfLogDocEntry.HasValue)
                    {
                        intfMon = intfMonProv.GetNewBO();
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                        intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                        intfMon.InterfaceTypeCode = "2_ALL";
                        intfMonProv.AddBO(intfMon);
                    }
                    else
                    {
                        intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                        intfMon.NumberOfRetries++;
                    }
                    return true;
                });

            //export the document, this is implemented in the current interface
            bool doExportDocument = true;
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
            {
                try
                {
                    TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string outputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                    Directory.CreateDirectory(outputPath);
                    // A null card code is passed to the interface in place of a single partner.
                    if (!GetSboBusinessPartnerInterface(connInDelegate).Export(null, cardType, connInDelegate
                        , delegate (TordeniaDictionary<string, byte[]> listOfFiles)
                        {
                            foreach (string fileName in listOfFiles.Keys)
                            {
                                byte[] filecontent = listOfFiles[fileName];
                                // The first file written gives the monitor its FileName, exactly
                                // as in Export.
                                if (string.IsNullOrEmpty(intfMon.FileName))
                                    intfMon.FileName = fileName;
                                string pathFile = Path.Combine(outputPath, fileName);
                                if (!File.Exists(pathFile))
                                {
                                    File.WriteAllBytes(pathFile + ".tmp", filecontent);
                                    File.Move(pathFile + ".tmp", pathFile);
                                }
                            }
                        }))
                    {
                        doExportDocument = false;
                    }

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // Failures are recorded on the monitor rather than thrown, so the monitor is
                    // still saved below.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    monLine.CreateDateTime = DateTime.Now;
                    monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    monLine.Message = ex.Message;
                }

                return true;
            });

            // Saves the monitor, or deletes it if the interface returned false.
            conn.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] parameters)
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

        /// <summary>
        /// Imports business partner files from the input folder, or reprocesses one earlier file
        /// when a monitor entry is given. Each file gets its own monitor record, its own import
        /// transaction and its own final save. It ends up in the archive folder after a successful
        /// import or in the error folder after a failure.
        /// </summary>
        public void ImportBusinessPatner(int? intfLogDocEntry)
        {
            string errorPath;
            ISboBusinessPartnerInterface intf;
            try
            {
                TordeniaDbConnection conn = Connection;
                TordeniaConfigProvider cfgProv = new TordeniaConfigProvider(conn);
                var cfg = cfgProv.GetBO("IM_I_PTH");
                IConvertor convertor = new TordeniaConvertorProvider(conn).GetConvertor(cfg.ConvertorCode);
                //path of input files
                string inputPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

                cfg = cfgProv.GetBO("IM_I_A_P");
                //path of archived input files
                string archivePath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

                cfg = cfgProv.GetBO("IM_I_E_P");
                //path of input files that cannot be imported
                errorPath = Convert.ToString(convertor.ConvertStringToObject(cfg.ConfigValue));

                //instantiate interface
                intf = GetSboBusinessPartnerInterface(conn);

                // All three folders are created up front, so a missing error folder cannot block
                // moving a failed file.
                Directory.CreateDirectory(inputPath);
                Directory.CreateDirectory(archivePath);
                Directory.CreateDirectory(errorPath);

                // For reprocessing there is one iteration over a placeholder name. The real file
                // is taken from the error folder using the monitor's stored FileName inside the
                // first transaction.
                foreach (string filePath in intfLogDocEntry.HasValue ? new string[] { "REPROCESSING" } : intf.GetFiles(inputPath))
                {

                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;
                    // This may be replaced in the transaction below, so later steps must read fi
                    // only after it.
                    FileInfo fi = new FileInfo(filePath);
                    conn.InvokeMethodInTransactionWithRetries<bool>(
                        (c, parameters) =>
                        {
                            if (!intfLogDocEntry.HasValue)
                            {
                                // A new monitor gets the file's name, which lets a later
                                // reprocessing run find the file in the error folder.
                                intfMon = intfMonProv.GetNewBO();
                                intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                                intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                                intfMon.InterfaceTypeCode = "2";
                                intfMon.FileName = fi.Name;
                                intfMonProv.AddBO(intfMon);
                            }
                            else
                            {
                                intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                                fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                                intfMon.NumberOfRetries++;
                            }

                            return true;
                        });
                    //import the document, this is implemented in the current interface
                    bool imported = false;
                    try
                    {
                        // The interface needs an SboConnection, so the transaction's connection is
                        // checked and cast before the import call.
                        Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection connInDelegate, object[] parameters)
                        {
                            Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                            SboConnection conInDelegate = (SboConnection)connInDelegate;

                            intf.ImportBusinessPartner(fi.FullName, conInDelegate);

                            return true;
                        });
                        // Set only after the import transaction has returned, so the catch below
                        // can tell a failed import from a failure that happened afterwards.
                        imported = true;

                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                        monLine.CreateDateTime = DateTime.Now;
                        monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        //move processed files away.
                        string fileCheck = Path.Combine(archivePath, fi.Name);
                        // The file is archived only after a successful import. If it has gone
                        // missing, the throw sends the run down the error path, where the status
                        // stays Processed because the import committed.
                        if (File.Exists(fi.FullName))
                            File.Move(fi.FullName, fileCheck);
                        else
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);
                        try
                        {
                            // If the import succeeded and only the archive move failed, the status
                            // stays Processed but an Error line is still added.
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            monLine.CreateDateTime = DateTime.Now;
                            monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            monLine.Message = SboProvider.GetErrorMessage(ex);

                            //move processed files away.
                            string fileCheck = Path.Combine(errorPath, fi.Name);
                            // The failed file is moved to the error folder, where reprocessing
                            // looks for it. If it is missing, the throw goes to the inner catch.
                            if (File.Exists(fi.FullName))
                                File.Move(fi.FullName, fileCheck);
                            else
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                        catch (Exception ex2)
                        {
                            // A second failure while recording the first is logged as an extra
                            // Error line. The file stays wherever it was.
                            s_log.Error("", ex2);
                            intfMon.InterfaceStatus = imported ? TordeniaInterfaceMonitorStatus.Processed : TordeniaInterfaceMonitorStatus.Error;
                            var monLine = intfMonProv.GetNewAddedLine(intfMon, true);
                            monLine.CreateDateTime = DateTime.Now;
                            monLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            monLine.Message = ex2.Message;
                        }
                    }

                    // Every file's monitor is saved, whatever its outcome, in its own transaction.
                    Connection.InvokeMethodInTransactionWithRetries<bool>(delegate (TordeniaDbConnection c, object[] parameters)
                    {
                        intfMonProv.UpdateBO(intfMon, false, false);
                        return true;
                    });
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-file handling, such as config, interface resolution,
                // listing files or the monitor transactions, are logged here and end the run
                // without processing the remaining files.
                s_log.Error("", ex);
            }
        }

    }
}
