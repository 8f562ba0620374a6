/*
 * Keeps scale definitions linked to the document or document line that uses them, and reads the
 * scale settings for a thin-client device. AddDocumentLinkToScale reads one scale row by code and
 * writes it back with the new link through the user-object metadata provider.
 * RemoveDocumentLinkToScale finds every scale linked to a document and relinks each one through
 * AddDocumentLinkToScale, all inside its own transaction scope. GetThinClientScales runs a query
 * built by its private static overload on the connection it is given and maps the first row to a
 * ScaleConfig.
 */
using System;
using System.Data.Common;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaScaleDefinitionProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaScaleDefinitionProvider() : base()
        {}

        public TordeniaScaleDefinitionProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// An unknown scale code finds no row and writes nothing. A null lineNum is stored as -1
        /// and a null or empty objType as "".
        /// </summary>
        public void AddDocumentLinkToScale(string scaleCode, string objType, int docEntry, int? lineNum)
        {
            // The update takes effect only once Complete is reached; an exception before that
            // point rolls the scope back.
            using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                var sqlq = SboCommands.GetQueryGetScaleDefinition(scaleCode, SboConnection.DbTool);

                using (ISboRecordset oRecordset = SboRecordsetHelper.RunQuery(s_log, sqlq, SboConnection))
                {
                    SboUserObjectMDProvider scaleMdProvider = new SboUserObjectMDProvider(SboConnection);

                    if (!oRecordset.EoF)
                    {
                        // Name, instance and settings are copied from the existing row because
                        // AddUpdateData writes the whole record.
                        TordeniaScaleDefinition ooScale = new TordeniaScaleDefinition()
                        {
                            Code = oRecordset.GetTypedValue<string>("Code"),
                            Name = oRecordset.GetTypedValue<string>("Name"),
                            InstanceID = oRecordset.GetTypedValue<string>("U_TORDENIA_INID"),
                            Settings = oRecordset.GetTypedValue<string>("U_TORDENIA_SETT"),
                            LinkedDocEntry = docEntry,
                            LinkedLineNumber = lineNum ?? -1,
                            LinkedObjectType = String.IsNullOrEmpty(objType) ? "" : objType
                        };
                        scaleMdProvider.AddUpdateData(ooScale);
                        // Only the first row returned for the code is rewritten, because this is
                        // an if and not a loop.
                        oRecordset.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Scales with no link to the given type, entry and line are left alone. If none are found,
        /// the scope still completes and nothing is written.
        /// </summary>
        public void RemoveDocumentLinkToScale(string objType, int docEntry, int? lineNum)
        {
            using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Every scale linked to the document or line is found, then cleared by relinking
                // it to entry -1, no line and empty type.
                var sqlq = SboCommands.GetQueryGetScales(objType, docEntry, lineNum, null, Connection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sqlq, SboConnection))
                {
                    // Each linked scale is cleared one at a time, and each clear looks the scale
                    // up again by its code.
                    while (!rs.EoF)
                    {
                        // The nested scope joins this method's ambient transaction, so all unlinks
                        // commit or roll back together.
                        this.AddDocumentLinkToScale(rs.GetTypedValue<string>("Code"), null, -1, null);
                        rs.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Runs on the connection passed in rather than on this provider's Connection, and reads
        /// through a plain DbDataReader instead of an SBO recordset.
        /// </summary>
        public ScaleConfig GetThinClientScales(string deviceId, TordeniaDbConnection dbConn)
        {
            ScaleConfig result = null;
            using (DbDataReader dataReader = dbConn.CreateCommand(TordeniaScaleDefinitionProvider.GetThinClientScales(deviceId, dbConn.DbTool)).ExecuteReader())
            {
                // Only the first row is used; the query sorts by maximum weight descending, so the
                // largest scale wins. Returns null when the device has no scale.
                if (dataReader.Read())
                {
                    // The convertors are given 0 as the fallback arguments for Decimals and
                    // 1000000000 as the fallback arguments for MaxWeight.
                    result = new ScaleConfig()
                    {
                        ProviderType = Convert.ToString(dataReader["U_TORDENIA_ProvType"]),
                        Settings = Convert.ToString(dataReader["U_TORDENIA_SETT"]),
                        Decimals = SystemInt32Convertor.ObjectToInt(dataReader["U_TORDENIA_NrOfDec"], 0, 0),
                        MaxWeight = SystemDoubleConvertor.ObjectToDouble(dataReader["U_TORDENIA_MaxWeight"], 1000000000, 1000000000)
                    };
                }
            }
            return result;
        }
        /// <summary>
        /// Selects the provider type, settings, maximum weight and decimals of every scale
        /// definition attached to the device, joining through the U_ScaleDefCode column and
        /// filtering on U_ParentCode. The device id is added through AsString and table and column
        /// names through AsIdentifier, so quoting follows the given DbTool.
        /// </summary>
        private static string GetThinClientScales(string deviceId, DbTool dbTool)
        {
            DbQueryBuilder sqlQuery = dbTool.GetQueryBuilder();

            sqlQuery.Append(
                                "SELECT ", sqlQuery.AsIdentifier("@TORDENIA_SCLD", "U_TORDENIA_ProvType"), ", ", sqlQuery.AsIdentifier("@TORDENIA_SCLD", "U_TORDENIA_SETT"), ", ", sqlQuery.AsIdentifier("@TORDENIA_SCLD", "U_TORDENIA_MaxWeight"), ", ",  sqlQuery.AsIdentifier("@TORDENIA_SCLD", "U_TORDENIA_NrOfDec"), "\r\n",
                                " FROM ", sqlQuery.AsIdentifier("@TORDENIA_TCSC"), "\r\n",
                                " INNER JOIN ", sqlQuery.AsIdentifier("@TORDENIA_SCLD"), " ON ", sqlQuery.AsIdentifier("@TORDENIA_SCLD", "Code"), " = ", sqlQuery.AsIdentifier("@TORDENIA_TCSC", "U_ScaleDefCode"), "\r\n",
                                " WHERE ", sqlQuery.AsIdentifier("@TORDENIA_TCSC", "U_ParentCode"), " = ", sqlQuery.AsString(deviceId), "\r\n ORDER BY ", sqlQuery.AsIdentifier("@TORDENIA_SCLD", "U_TORDENIA_MaxWeight"), " DESC"
                );

            return sqlQuery.ToString();
        }

        /// <summary>
        /// A plain field holder filled by GetThinClientScales. A device without scales yields null
        /// rather than an empty instance.
        /// </summary>
        public class ScaleConfig
        {
            public string ProviderType;
            public string Settings;
            public int Decimals;
            public double MaxWeight;
        }
    }
}
