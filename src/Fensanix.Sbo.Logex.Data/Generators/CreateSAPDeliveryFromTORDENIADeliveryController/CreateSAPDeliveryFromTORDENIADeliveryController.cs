/*
 * Finds open TORDENIA_SSHH shipping records created within a configurable number of days and turns
 * each one into an SBO sales delivery through TordeniaSalesDeliveryNoteProvider. After each
 * delivery is created, it prints the reports for the ShippingSalesDeliveryNoteCreated event
 * against the new SBO document entry. MakeSalesDelivery runs the batch over the rows returned by
 * GetQuery, while MakeSalesDeliveryForOneDocEntry does the same for one given entry. Both need
 * Connection set beforehand, as the two-argument constructor does, and both wrap the creation in
 * the connection's InvokeMethodInTransactionWithRetries.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Data.Providers;
using ICreateSAPDeliveryFromTORDENIADeliveryController = Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController.ICreateSAPDeliveryFromTORDENIADeliveryController;

namespace Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController
{
    public class CreateSAPDeliveryFromTORDENIADeliveryController : SboProvider, ICreateSAPDeliveryFromTORDENIADeliveryController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// MakeSalesDelivery reads this on each run, so a change applies to the next batch. It goes
        /// to GetQuery unchecked: zero moves the cut-off to the current time and a negative value
        /// moves it into the future.
        /// </summary>
        public int NumberOfDays
        {
            get { return m_numberOfDays; }
            set { m_numberOfDays = value; }
        }

        public class IDs
        {
            public const string ExtCode = "CDCTRL";
            public const string ExtParamCreateSAPDelivery = ExtCode + "." + "CD-CSDFP";
        }

        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// Stays 7 when the parameterless constructor is used.
        /// </summary>
        private int m_numberOfDays = 7;
        /// <summary>
        /// Receives the reprint flag from PrintReportsForEvent during the batch and is overwritten
        /// for each printed row.
        /// </summary>
        private bool askReprint;

        public CreateSAPDeliveryFromTORDENIADeliveryController()
        {
        }

        public CreateSAPDeliveryFromTORDENIADeliveryController(TordeniaDbConnection conn, int numberOfDays)
        {
            Connection = conn;
            m_numberOfDays = numberOfDays;
        }

        public void MakeSalesDelivery()
        {
            try
            {
                TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);
                TordeniaPrintReportProvider printReportsProvider = new TordeniaPrintReportProvider(Connection);

                // The query returns only DocEntry values, in ascending order, so records are
                // handled in that order.
                string sql = GetQuery(m_numberOfDays, this.Connection.DbCultureInfo);

                using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, sql, this.Connection, null))
                {
                    while (!recordSet.EoF)
                    {
                        // Each row has its own catch, so a failure on one shipping record is
                        // logged and the loop goes on to the next.
                        try
                        {
                            int docEntry = recordSet.GetTypedValue<int>("DocEntry");
                            s_log.InfoFormat("Executing AddSboSalesDeliveryFromTordeniaSalesShipping({0})", docEntry);
                            int? sboDocEntry =
                                this.Connection.InvokeMethodInTransactionWithRetries<int?>(
                                    (dbConnectionFromDelegate, args) =>
                                             delNoteProv.AddSboSalesDeliveryFromTordeniaSalesShipping(docEntry)
                                        );
                             s_log.InfoFormat("Created SBO sales delivery note; DocEntry {0}", sboDocEntry);
                             // A null result means no SBO document was created, so nothing is
                             // printed for that row.
                             if(sboDocEntry.HasValue)
                             {
                                 //PMFDN-148 - EU PMF Solution: start printing after completion of the SBO Document
                                 var PrintReports = printReportsProvider.PrintReportsForEvent(TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated, "01", null, sboDocEntry.Value, out askReprint, null);
                             }
                        }
                        catch (Exception ex)
                        {
                            s_log.Error("Error while performing method AddSboSalesDeliveryFromTordeniaSalesShipping ", ex);
                        }
                        // This sits outside the inner try so the cursor still advances after a
                        // failed row; otherwise the loop would revisit the same row without end.
                        recordSet.MoveNext();
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when building the providers or running the query fails. The error is
                // logged and the method returns normally without processing any rows.
                s_log.Error("Error importing sales order", e);
            }
        }

        /// <summary>
        /// Unlike the batch method, this has no catch, so errors reach the caller. It returns 1
        /// when a delivery was created and its reports printed, and 0 when the provider returned
        /// null.
        /// </summary>
        public int MakeSalesDeliveryForOneDocEntry(int docEntry)
        {
            TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);
            TordeniaPrintReportProvider printReportsProvider = new TordeniaPrintReportProvider(Connection);
            int? sboDocEntry =
                this.Connection.InvokeMethodInTransactionWithRetries<int?>(
                    (dbConnectionFromDelegate, args) =>
                        delNoteProv.AddSboSalesDeliveryFromTordeniaSalesShipping(docEntry)
                );

            if (sboDocEntry.HasValue)
            {
                bool reprint;
                //PMFDN-148 - EU PMF Solution: start printing after completion of the SBO Document
                var PrintReports = printReportsProvider.PrintReportsForEvent(TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated,
                    "01", null, sboDocEntry.Value, out reprint, null);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// With numberOfDays 7, a row qualifies only if its CreateDateTime is later than the local
        /// time seven days ago and its DocStatus equals 'O'. Both literals are formatted with the
        /// connection's DbCultureInfo, and names are escaped through SqlCommandHelper.
        /// </summary>
        private static string GetQuery(int numberOfDays, System.Globalization.CultureInfo dbCultureInfo)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"));
            sql.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SSHH"));
            sql.AppendFormat("\r\nWHERE {0} > {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "CreateDateTime"), SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now.AddDays(-numberOfDays), dbCultureInfo));
            sql.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('O', dbCultureInfo));
            sql.AppendFormat("\r\nORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"));

            return sql.ToString();
        }
    }
}
