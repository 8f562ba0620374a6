/*
 * Turns today's open TORDENIA shipping documents into SBO sales delivery notes and prints the
 * confirm-picklist reports for each one. MakeSalesDelivery first checks, through
 * CheckPDMXDelivery, that a create-delivery controller and its parameters exist and that the
 * CD-CSDFP flag is on. It then runs the GetQuery listing and handles each DocEntry in its own
 * transaction, so a failing document neither rolls back nor stops the others.
 * MakeSalesDeliveryForOneDocEntry does the same for a single given entry, without the listing
 * query or the flag check, and returns 1 or 0. All database work goes through the Connection set
 * by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Transactions;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Globalization;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.SYROTO.Generators.CreateNGKSAPDeliveryFromTORDENIADeliveryController
{
    /// <summary>
    /// The default implementation of <see cref="ICreateSAPDeliveryFromTORDENIADeliveryController"/>.
    /// </summary>
    public class CreateNGKSAPDeliveryFromTORDENIADeliveryController : SboProvider, ICreateSAPDeliveryFromTORDENIADeliveryController
    {
        #region logger
        /// <summary>
        /// One logger shared by all instances; it is passed to SboRecordsetHelper.RunQuery and
        /// records per-document progress and errors.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// ExtParamCreateSAPDelivery joins ExtCode and the key with a dot, giving
        /// "SYROTO_CDC.CD-CSDFP"; CheckPDMXDelivery looks the flag up by the part after the dot
        /// only.
        /// </summary>
        public class IDs
        {
            /// <summary>
            /// The external code of the controller.
            /// </summary>
            public const string ExtCode = "SYROTO_CDC";

            /// <summary>
            /// The generation parameter for the 'Create Sap Delivery From TORDENIA Delivery' option.
            /// </summary>
            public const string ExtParamCreateSAPDelivery = ExtCode + ".CD-CSDFP";
        }
        /// <summary>
        /// Gets or sets the number of days.
        /// </summary>
        /// <value>
        /// The number of days.
        /// </value>
        public int NumberOfDays
        {
            get { return m_numberOfDays; }
            set { m_numberOfDays = value; }
        }
        /// <summary>
        /// Starts at 7 when the parameterless constructor is used; the two-argument constructor
        /// overwrites it.
        /// </summary>
        private int m_numberOfDays = 7;
        /// <summary>
        /// Receives the reprint flag from PrintReportsForEvent in MakeSalesDelivery; each printed
        /// delivery overwrites the previous value.
        /// </summary>
        private bool askReprint;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateNGKSAPDeliveryFromTORDENIADeliveryController"/> class.
        /// </summary>
        public CreateNGKSAPDeliveryFromTORDENIADeliveryController()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateNGKSAPDeliveryFromTORDENIADeliveryController"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="numberOfDays">The number of days.</param>
        public CreateNGKSAPDeliveryFromTORDENIADeliveryController(TordeniaDbConnection conn, int numberOfDays)
        {
            Connection = conn;
            m_numberOfDays = numberOfDays;
        }

        public void MakeSalesDelivery()
        {
            try
            {
                // Returns quietly, with nothing logged, when the create-delivery option is off or
                // not configured.
                if (!CheckPDMXDelivery())
                {
                    return;
                }
                // Both providers are created once and reused for every row of the listing.
                TordeniaSalesDeliveryNoteProvider salesDelNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);
                TordeniaPrintReportProvider printProvider = new TordeniaPrintReportProvider(Connection);
                // The database culture is passed so the DocStatus literal in the query is
                // formatted for that database.
                string query = GetQuery(Connection.DbCultureInfo);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        try
                        {
                            int? docEntry = null;
                            // A new scope per shipping document: if the add throws, the scope is
                            // disposed without Complete and only this document's work is rolled
                            // back, while earlier documents stay committed.
                            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                // Enlisting ties this connection's commands to the scope just
                                // opened, so Complete or rollback applies to them.
                                Connection.EnlistTransaction(Transaction.Current);
                                int deliveryDocEntry = rs.GetTypedValue<int>("DocEntry");

                                s_log.InfoFormat("Executing AddSboSalesDeliveryFromTordeniaSalesShipping({0})", deliveryDocEntry);
                                docEntry =
                                    salesDelNoteProv.AddSboSalesDeliveryFromTordeniaSalesShipping(deliveryDocEntry);
                                s_log.InfoFormat("Created SBO sales delivery note; DocEntry {0}", docEntry);
                                transaction.Complete();
                            }

                            // Printing runs after the scope is disposed, so it happens only once
                            // the delivery is committed; a null result means no delivery note was
                            // created and nothing is printed.
                            if (docEntry != null)
                            {
                                printProvider.PrintReportsForEvent(TordeniaPrintReportEventType.ConfirmPicklist, "01", null,
                                    (int)docEntry, out askReprint, null);
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure on one document, in creation or in printing, is logged
                            // here and the loop goes on; a print failure leaves the already
                            // committed delivery in place.
                            s_log.Error("Error while performing method AddSboSalesDeliveryFromTordeniaSalesShipping ", e);
                        }

                        // MoveNext sits outside the try so the recordset advances even after an
                        // exception; without that a failing row would be retried endlessly.
                        rs.MoveNext();
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures of the flag check, the listing query or the recordset itself,
                // so they end the run without reaching the caller.
                s_log.Error("Error importing sales order", ex);
            }
        }
        protected override void ValidateConnectionType()
        {
            base.ValidateConnectionType();
            // Keeps the base checks and adds the requirement that Connection is an SboConnection.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }

        private bool CheckPDMXDelivery()
        {
            bool perform = false;
            TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider provider = new TordeniaCreateSAPDeliveryFromTORDENIADeliveryProvider(Connection);
            // The provider supplies both the configured controller and its parameter set; if
            // either is null the option counts as off.
            ICreateSAPDeliveryFromTORDENIADeliveryController controller = provider.GetCreateDeliveryController();
            Dictionary<string, TordeniaParameterValue> parameters = provider.GetParametersCreateDeliveryController();
            
            if(controller != null && parameters != null)
            {
                // Passes true as the default, so a configured controller without a CD-CSDFP entry
                // still creates deliveries.
                perform = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "CD-CSDFP", true);
            }

            if (perform)
                return true;

            return false;
        }
        /// <summary>
        /// Lists distinct open shipping documents whose U_TORDENIA_DRNA matches today's date and whose
        /// sales order lines use a carrier flagged U_TORDENIA_SYROTO_DEL = 'Y'. DISTINCT is needed
        /// because the line joins repeat each header once per matching line.
        /// </summary>
        private string GetQuery(CultureInfo dbCultureInfo)
        {
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.AppendFormat("SELECT DISTINCT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"));
            // NOLOCK reads without taking shared locks, so the listing does not wait on open
            // writers but can see uncommitted rows.
            sbQuery.AppendFormat("\r\nFROM {0} WITH(NOLOCK) ", SqlCommandHelper.EscapeTableName("TORDENIA_SSHH"));
            sbQuery.AppendFormat(" INNER JOIN {0} WITH(NOLOCK) ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_SSHL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "DocEntry"));
            // Each shipping line links to its sales order through BaseEntry, and the order line's
            // TrnsCode links to the OSHP carrier row holding the SYROTO delivery flag.
            sbQuery.AppendFormat(" INNER JOIN {0} WITH(NOLOCK) ON {1} = {2}", SqlCommandHelper.EscapeTableName("RDR1"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            sbQuery.AppendFormat(" INNER JOIN {0} WITH(NOLOCK) ON {1} = {2}", SqlCommandHelper.EscapeTableName("OSHP"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "TrnsCode"), SqlCommandHelper.EscapeTableColumnName("OSHP", "TrnspCode"));
            // Style 5 gives dd-mm-yy, and removing the dashes leaves a ddmmyy string; for example
            // 07-03-25 becomes "070325". U_TORDENIA_DRNA must be stored in exactly that form for the
            // row to match.
            sbQuery.AppendFormat(" \r\nWHERE {0} = REPLACE(CONVERT(VARCHAR(8), GETDATE(), 5), '-', '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "U_TORDENIA_DRNA"));
            sbQuery.AppendFormat(" AND {0} = 'Y'", SqlCommandHelper.EscapeTableColumnName("OSHP", "U_TORDENIA_SYROTO_DEL"));
            // The RDR1 join is on DocEntry only; matching BaseLine to LineNum narrows it to the
            // order line each shipping line came from, so the carrier flag checked is that line's
            // own.
            sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));
            // Only headers with DocStatus 'O' qualify; the value is formatted for the database
            // culture passed in.
            sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue('O', dbCultureInfo));
            // Documents are therefore processed in ascending DocEntry order.
            sbQuery.AppendFormat("\r\nORDER BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"));
            return sbQuery.ToString();
        }

        /// <summary>
        /// Builds the same filters as GetQuery for a single DocEntry, but without NOLOCK and
        /// without the DocStatus check, and returns at most one U_TORDENIA_DRNA value.
        /// </summary>
        private string GetDataForSAPDelivery(int docEntry)
        {
            StringBuilder sbQuery = new StringBuilder();

            sbQuery.AppendFormat("SELECT TOP 1 {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "U_TORDENIA_DRNA"));
            sbQuery.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_SSHH"));
            sbQuery.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_SSHL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "DocEntry"));
            sbQuery.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("RDR1"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "BaseEntry"), SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"));
            sbQuery.AppendFormat(" INNER JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("OSHP"),
                SqlCommandHelper.EscapeTableColumnName("RDR1", "TrnsCode"), SqlCommandHelper.EscapeTableColumnName("OSHP", "TrnspCode"));
            // The entry number is passed through EscapeColumnValue rather than being formatted
            // straight into the SQL text.
            sbQuery.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "DocEntry"), SqlCommandHelper.EscapeColumnValue(docEntry));
            sbQuery.AppendFormat(" AND {0} = REPLACE(CONVERT(VARCHAR(8), GETDATE(), 5), '-', '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHH", "U_TORDENIA_DRNA"));
            sbQuery.AppendFormat(" AND {0} = 'Y'", SqlCommandHelper.EscapeTableColumnName("OSHP", "U_TORDENIA_SYROTO_DEL"));
            sbQuery.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SSHL", "BaseLine"), SqlCommandHelper.EscapeTableColumnName("RDR1", "LineNum"));

            return sbQuery.ToString();
        }

        public int MakeSalesDeliveryForOneDocEntry(int docEntry)
        {         
            TordeniaSalesDeliveryNoteProvider delNoteProv = new TordeniaSalesDeliveryNoteProvider(Connection);
            TordeniaPrintReportProvider printProvider = new TordeniaPrintReportProvider(Connection);
            // The add runs through the connection's transaction helper; the lambda ignores its
            // conn and parameters arguments and uses the provider created above.
            int? res = Connection.InvokeMethodInTransactionWithRetries((conn, parameters) =>
            {
                int? tmpRes = delNoteProv.AddSboSalesDeliveryFromTordeniaSalesShipping(docEntry);
                return tmpRes;
            });
            // Printing happens only after the transactional call returns a DocEntry; unlike
            // MakeSalesDelivery, nothing here is caught, so failures reach the caller.
            if (res != null)
            {
                bool reprint;
                printProvider.PrintReportsForEvent(TordeniaPrintReportEventType.ConfirmPicklist, "01", null, (int)res, out reprint, null);
                // Returns a count of created deliveries, 1 or 0, not the new DocEntry.
                return 1;
            }
            return 0;
        }
    }
}
