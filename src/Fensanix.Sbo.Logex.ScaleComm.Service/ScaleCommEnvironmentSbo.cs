/*
 * Connects scales defined in an SBO database to weighing records. The constructor loads this
 * environment's scale rows and asks the base environment for a ScaleProvider for each row. It then
 * starts a work thread and a TcpIpListener. The work thread attaches
 * ScaleProvider_LastRegisteredWeightRead to every provider, enables them, and polls each one for
 * its last registered weight at most once every 1500 ms. When a reading carries a new memory ID,
 * the callback reads the document the scale is linked to, resolves its item code through a small
 * cache, and inserts a TORDENIA_WREG row inside one transaction. DoTerminate signals the work
 * thread to stop.
 */
using Fensanix.Foundation.HWInterfacing;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Configuration;
using Fensanix.Foundation.Data.Sbo;
using System.Data.Common;
using Fensanix.Foundation.HWInterfacing.Providers;
using System;
using Fensanix.Foundation.HWInterfacing.Data;
using System.Text;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;
using Fensanix.Foundation.Convertors;
using System.Globalization;
using System.Threading;
using Fensanix.Foundation.HWInterfacing.Clients;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.ScaleComm.Service {
    public class ScaleCommEnvironmentSbo : Fensanix.Foundation.HWInterfacing.Environment {
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static class Defs {
            /// <summary>
            /// Minimum gap between two reads of the same scale; the loop wakes about every 100 ms,
            /// so a read comes roughly 1500 to 1600 ms after the previous one.
            /// </summary>
            public const int RegisteredWeightPollingDelay = 1500; // [ms]
            /// <summary>
            /// Maximum number of document keys held in m_itemCodeCache before the least recently
            /// used one is dropped.
            /// </summary>
            public const int ItemCodeCacheSize = 20;
        }

        SboConnectionString m_connStrSbo;

        /// <summary>
        /// Per-scale state shared by the polling loop and the callback: when the provider was last
        /// polled, and the last memory ID seen.
        /// </summary>
        class Scale {
            public ScaleProvider Provider;
            public DateTime LastReadTime;
            public int LastRegId;

            public Scale(
                ScaleProvider provider
            ) {
                Provider = provider;
                // MinValue makes the first poll of each scale happen on the loop's first pass.
                LastReadTime = DateTime.MinValue;
                // -1 means no reading seen yet; the first reading only stores its ID and inserts
                // nothing.
                LastRegId = -1;
            }
        }

        /// <summary>
        /// Keyed by scale Code; filled only in the constructor, before the work thread starts
        /// iterating it.
        /// </summary>
        TordeniaDictionary<string, Scale> m_scaleProviders;

        /// <summary>
        /// Maps keys of the form objType/docEntry/lineNum to item codes. m_itemCodeCacheKeyFifo
        /// holds the same keys in order of last use, oldest first, so both must always be changed
        /// together.
        /// </summary>
        TordeniaDictionary<string, string> m_itemCodeCache = new TordeniaDictionary<string, string>(Defs.ItemCodeCacheSize);
        List<string> m_itemCodeCacheKeyFifo = new List<string>(Defs.ItemCodeCacheSize);

        Thread m_workThread;
        ManualResetEvent m_workThreadStopEvent;

        TcpIpListener m_tcpIpListener;

        public ScaleCommEnvironmentSbo(string code) :
            base(code) {

            // If the config has no entry named SboConnectionString, the indexer returns null and
            // the constructor fails here.
            string scsSbo = ConfigurationManager.ConnectionStrings["SboConnectionString"].ConnectionString;
            m_connStrSbo = SboConnectionString.ParseStringToObject(scsSbo, true);

            m_scaleProviders = new TordeniaDictionary<string, Scale>();

            using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GetDirectConnection(m_connStrSbo)) {
                conn.Open();

                DbCommand cmd = conn.CreateCommand();
                // Only scales whose U_TORDENIA_INID equals this environment's Name are loaded.
                cmd.CommandText = BuildQuery.GetScaleDefs(Name, m_connStrSbo.DbCultureInfo);

                using (DbDataReader reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        string scaleCode = Convert.ToString(reader["Code"]);
                        string provType = Convert.ToString(reader["U_TORDENIA_ProvType"]);
                        string sett = Convert.ToString(reader["U_TORDENIA_SETT"]);

                        // With no provider type, U_TORDENIA_SETT must hold "type|settings". Any extra
                        // '|' gives more than two parts, and the scale is skipped.
                        if (string.IsNullOrEmpty(provType)) {
                            string[] parts = sett.Split('|');
                            if (parts.Length != 2) {
                                s_log.WarnFormat("Invalid settings for scale '{0}', expected 2 parts separated by '|' but got: '{1}'", scaleCode, sett);
                                continue;
                            }

                            provType = parts[0];
                            sett = parts[1];
                        }

                        // Same attribute set as a dev entry of the app config: name is the scale
                        // Code, and conn-str carries the provider settings.
                        XmlDataBlock dbDev = new XmlDataBlock("dev");
                        dbDev.SetAttribute("name", scaleCode);
                        dbDev.SetAttribute("type", provType);
                        dbDev.SetAttribute("mode", "enabled");
                        dbDev.SetAttribute("conn-str", sett);

                        XmlDataBlock dbOut = new XmlDataBlock("dev");
                        // GetProvider writes its outcome into dbOut. A null result leaves the
                        // scale out of m_scaleProviders, so it is never polled.
                        ScaleProvider scaleProvider = (ScaleProvider)GetProvider(scaleCode, provType, dbDev, dbOut);

                        string msg = Encoding.UTF8.GetString(new XmlDataParser().DataToBuffer(dbOut));

                        if (scaleProvider != null) {
                            m_scaleProviders.Add(scaleCode, new Scale(scaleProvider));
                            s_log.InfoFormat("Getting provider '{0}' of type '{1}': {2}", scaleCode, provType, msg);
                        } else {
                            s_log.ErrorFormat("Getting provider '{0}' of type '{1}' failed: {2}", scaleCode, provType, msg);
                        }
                    }
                }
            }

            // The thread starts only after every scale has been added, so its loops see the
            // complete set.
            m_workThreadStopEvent = new ManualResetEvent(false);
            m_workThread = new Thread(WorkThreadExecute);
            m_workThread.Name = "ScaleCommEnvironmentSbo WorkThread";
            m_workThread.Start();

            m_tcpIpListener = new TcpIpListener(this, new XmlDataParser(), 9991);
        }

        /// <summary>
        /// Called by a provider with its last registered weight. Example: LastRegId 41 and a
        /// reading with MemID 42 give one insert, and LastRegId becomes 42. A second reading with
        /// MemID 42 is only debug-logged.
        /// </summary>
        void ScaleProvider_LastRegisteredWeightRead(
            ScaleProvider sender,
            ScaleProvider.RegisteredWeightData data
        ) {
            Scale scale;
            // Readings from a provider not in m_scaleProviders are dropped, and no state changes.
            if (!m_scaleProviders.TryGetValue(sender.Name, out scale))
                return;

            if (scale.LastRegId != -1 && scale.LastRegId != data.MemID) {
                s_log.InfoFormat("Rx'd LRW from {0}: {1}", sender.Name, data);

                // The link select and the insert share one transaction. The scope is also
                // completed when nothing is inserted, for example when there is no linked document
                // or no item code.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope()) {
                    using (TordeniaDbConnectionDirect conn = TordeniaDbConnectionMgr.GetDirectConnection(m_connStrSbo)) {
                        conn.Open();

                        string objType = null;
                        int docEntry = 0;
                        int? lineNum = null;

                        DbCommand cmd = conn.CreateCommand();
                        // Reads the object type, document entry and line linked to this scale row;
                        // the query carries the builder's TableUpdateLock text.
                        cmd.CommandText = BuildQuery.GetScaleDocLink(sender.Name, conn.DbTool);

                        using (DbDataReader reader = cmd.ExecuteReader()) {
                            if (reader.Read()) {
                                objType = Convert.ToString(reader["U_TORDENIA_LOBJ"]);
                                docEntry = Convert.ToInt32(reader["U_TORDENIA_LDOC"]);
                                lineNum = SystemInt32Convertor.ObjectToIntOrNull(reader["U_TORDENIA_LLIN"]);

                                // A negative line number is treated as no line, so the lookup and
                                // the insert use the form without LineNum.
                                if (lineNum.HasValue && (lineNum.Value < 0))
                                    lineNum = null;
                            }
                        }

                        string itemCode = null;

                        // No row, or an empty U_TORDENIA_LOBJ, leaves itemCode null, and nothing
                        // is inserted.
                        if (!string.IsNullOrEmpty(objType)) {
                            string itemCodeKey = string.Format("{0}/{1}/{2}", objType, docEntry, lineNum);
                            
                            if (!m_itemCodeCache.TryGetValue(itemCodeKey, out itemCode)) {
                                // GetItemCodeFromDoc throws ArgumentException for object types it
                                // does not handle.
                                cmd.CommandText = BuildQuery.GetItemCodeFromDoc(objType, docEntry, lineNum, conn.DbCultureInfo);
                                itemCode = Convert.ToString(cmd.ExecuteScalar());

                                // Empty results are not cached, so the query runs again on each
                                // new reading until the document yields an item code.
                                if (! string.IsNullOrEmpty(itemCode)) {
                                    // Evicts before adding: with 20 keys held, a 21st distinct key
                                    // first removes m_itemCodeCacheKeyFifo[0] from both
                                    // collections.
                                    if (m_itemCodeCache.Count >= Defs.ItemCodeCacheSize) {
                                        m_itemCodeCache.Remove(m_itemCodeCacheKeyFifo[0]);
                                        m_itemCodeCacheKeyFifo.RemoveAt(0);
                                    }

                                    m_itemCodeCache[itemCodeKey] = itemCode;
                                    m_itemCodeCacheKeyFifo.Add(itemCodeKey);
                                } else {
                                    s_log.WarnFormat(
                                        "{0}: no ItemCode found for {{{1}}} DocEntry {2} LineNum {3}",
                                        sender.Name, objType, docEntry, lineNum.HasValue ? lineNum.Value.ToString() : "-"
                                    );
                                }
                            } else {
                                // Move itemCodeKey to the end
                                m_itemCodeCacheKeyFifo.Remove(itemCodeKey);
                                m_itemCodeCacheKeyFifo.Add(itemCodeKey);
                            }
                        }
                        
                        if (!string.IsNullOrEmpty(itemCode)) {
                            // The record carries the document link as read in this transaction, so
                            // a scale relinked between readings writes to its new document.
                            cmd.CommandText = BuildQuery.InsertRegisteredWeight(objType, docEntry, lineNum, itemCode, sender.Name, data, conn.DbCultureInfo);
                            // A failed insert is logged and the scope is left uncompleted.
                            // LastRegId keeps its value, so that weighing is retried on the next read.
                            try {
                                cmd.ExecuteNonQuery();
                            } catch (Exception ex) {
                                s_log.Error("", ex);
                                return;
                            }
                        }

                        scope.Complete();
                    }
                }
            } else {
                s_log.DebugFormat("Rx'd LRW from {0}: {1}", sender.Name, data);
            }

            // Updated for every reading, including the first one and those without an item code.
            scale.LastRegId = data.MemID;
        }

        /// <summary>
        /// Signals the work thread before base termination; WaitOne then returns true, and the
        /// thread leaves its loop once the current pass is done.
        /// </summary>
        protected override void DoTerminate(
            bool forced
        ) {
            m_workThreadStopEvent.Set();
            base.DoTerminate(forced);
        }

        /// <summary>
        /// Runs on m_workThread until m_workThreadStopEvent is set.
        /// </summary>
        private void WorkThreadExecute() {
            foreach (KeyValuePair<string, Scale> kvp in m_scaleProviders) {
                // The callback is attached and every provider enabled on this thread before the
                // first poll.
                kvp.Value.Provider.LastRegisteredWeightRead = ScaleProvider_LastRegisteredWeightRead;
                kvp.Value.Provider.SetMode(ProviderMode.Enabled);
            }

            while (! m_workThreadStopEvent.WaitOne(100)) {
                foreach (KeyValuePair<string, Scale> kvp in m_scaleProviders) {
                    // With LastReadTime at MinValue the difference is huge, so each scale is read
                    // on the first pass, and after that once per 1500 ms.
                    if ((DateTime.Now - kvp.Value.LastReadTime).TotalMilliseconds >= Defs.RegisteredWeightPollingDelay) {
                        try {
                            kvp.Value.Provider.ReadLastRegisteredWeight(null);
                        } catch (NotSupportedException) {
                            // a provider that keeps no registered weights only serves its clients
                        }
                        // Set even after NotSupportedException, so such a provider is called no
                        // more often than once per 1500 ms.
                        kvp.Value.LastReadTime = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// SQL text builders. Values are embedded as literals formatted by
        /// FormatAndEscapeColumnValue with the database culture.
        /// </summary>
        static class BuildQuery {
            /// <summary>
            /// The selected column names must match the names the constructor's reader looks up.
            /// </summary>
            internal static string GetScaleDefs(
                string instanceID,
                CultureInfo dbCulture
            ) {
                StringBuilder buff = new StringBuilder();

                buff.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "Code"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_ProvType"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_SETT"));

                buff.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("@TORDENIA_SCLD"));

                buff.AppendFormat(
                    "\r\n WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_INID"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(instanceID, dbCulture)
                );

                return buff.ToString();
            }

            internal static string GetScaleDocLink(
                string scaleCode,
                DbTool dbTool
            ) {
                // Uses the dbTool's DbQueryBuilder, unlike the other builders, because it supplies
                // the TableUpdateLock text appended after the table name.
                DbQueryBuilder buff = dbTool.GetQueryBuilder(false);

                buff.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_LOBJ"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_LDOC"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "U_TORDENIA_LLIN"));

                buff.AppendFormat("\r\n FROM {0} ", SqlCommandHelper.EscapeTableName("@TORDENIA_SCLD"));
                // The space after the table name separates it from the lock text.
                buff.Append(buff.TableUpdateLock);

                buff.AppendFormat(
                    "\r\n WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName("@TORDENIA_SCLD", "Code"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(scaleCode, dbTool.CultureInfo)
                );

                return buff.ToString();
            }

            /// <summary>
            /// Chooses WOR1, filtered by DocEntry and LineNum, when a line is given, and otherwise
            /// OWOR, filtered by DocEntry only. Any objType other than 202 throws
            /// ArgumentException.
            /// </summary>
            internal static string GetItemCodeFromDoc(
                string objType,
                int docEntry,
                int? lineNum,
                CultureInfo dbCulture
            ) {
                string tableName;

                if (objType == "202") {
                    if (lineNum.HasValue) {
                        tableName = "WOR1";
                    } else {
                        tableName = "OWOR";
                    }
                } else {
                    throw new ArgumentException("Not supported: " + objType, "objType");
                }

                StringBuilder buff = new StringBuilder();

                buff.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName(tableName, "ItemCode"));

                buff.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName(tableName));

                buff.AppendFormat(
                    "\r\n WHERE {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture)
                );

                if (lineNum.HasValue) {
                    buff.AppendFormat(
                        " AND {0} = {1}",
                        SqlCommandHelper.EscapeTableColumnName(tableName, "LineNum"),
                        SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbCulture)
                    );
                }

                return buff.ToString();
            }

            /// <summary>
            /// The column list and the VALUES list are positional, with 14 entries each; adding a
            /// column needs a value at the same position.
            /// </summary>
            internal static string InsertRegisteredWeight(
                string objType,
                int docEntry,
                int? lineNum,
                string itemCode,
                string scaleCode,
                ScaleProvider.RegisteredWeightData data,
                CultureInfo dbCulture
            ) {
                StringBuilder buff = new StringBuilder();
                
                buff.AppendFormat("INSERT INTO {0}", SqlCommandHelper.EscapeTableName("TORDENIA_WREG"));
                buff.AppendFormat(" ( {0}", SqlCommandHelper.EscapeColumnName("CreateDateTime"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("UpdateDateTime"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("Version"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ObjType"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("DocEntry"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LineNum"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ItemCode"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("Uom"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("GrossQuantity"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("NetQuantity"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("TareQuantity"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("ScaleCode"));
                buff.AppendFormat(", {0}", SqlCommandHelper.EscapeColumnName("LoadCellNr"));
                buff.AppendFormat(", {0} )", SqlCommandHelper.EscapeColumnName("AlibiMemoryID"));

                // CreateDateTime gets the database server's GETDATE(), while UpdateDateTime gets
                // the reading's TimeStamp.
                buff.Append("\r\n VALUES ( GETDATE()");

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.TimeStamp, dbCulture)
                );

                // Version is always written as 1.
                buff.Append(", 1");

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.Uom, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.GrossWeight, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.NetWeight, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.TareWeight, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(scaleCode, dbCulture)
                );

                buff.AppendFormat(", {0}",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.LoadCellNr, dbCulture)
                );

                // AlibiMemoryID stores the reading's MemID, the same value the callback compares
                // with LastRegId.
                buff.AppendFormat(", {0} )",
                    SqlCommandHelper.FormatAndEscapeColumnValue(data.MemID, dbCulture)
                );

                return buff.ToString();
            }
        }
    }
}
