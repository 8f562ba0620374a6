/*
 * Creates SBO sales deliveries from open shipping records listed in a view. The view's name comes
 * from the extension parameter CD-PSDLV, and when that has no value it defaults to
 * TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING. MakeSalesDelivery reads the distinct DocEntry values
 * from the view in ascending order, converts each one in its own retried transaction and prints
 * the after-shipping reports for each delivery created. MakeSalesDeliveryForOneDocEntry converts a
 * single record without printing. In both, a failed record is logged and its error message is
 * written back through SetShippingResultOnError.
 */
using System;
using System.Data.SqlClient;
using SAPbobsCOM;

using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Selbenix.Providers;
using Fensanix.Sbo.Logex.Selbenix.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Selbenix.Generators.CreateSAPDeliveryFromTORDENIADeliveryController
{
    /// <summary>
    /// Controller class responsible for creating SAP deliveries from open TORDENIA sales shipping.
    /// </summary>
    public class SelbenixCreateSAPDeliveryFromTORDENIADeliveryController : Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController.CreateSAPDeliveryFromTORDENIADeliveryController, ICreateSAPDeliveryFromTORDENIADeliveryController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These values repeat the codes the setup program registers, so both places must change
        /// together.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "G-CDCTRL";
            public const string Description = "Selbenix custom controller to create SAP delivery";
            public const string ExtParamViewName = "G-CDCTRL.CD-PSDLV";
        }

        /// <summary>
        /// Converts all open TORDENIA Sales Shippings to SBO Sales deliveries
        /// </summary>
        public void MakeSalesDelivery()
        {
            // Declared outside the loop so that the catch below can report the failed record. It
            // keeps the previous row's value until the current row's DocEntry has been read.
            int docEntry = -1;
            bool printProblem = false;
            try
            {
                TordeniaSalesDeliveryNoteProviderSelbenix delNoteProv = new TordeniaSalesDeliveryNoteProviderSelbenix(Connection);
                Fensanix.Sbo.Logex.Data.Providers.TordeniaPrintReportProvider printReportProv = new Fensanix.Sbo.Logex.Data.Providers.TordeniaPrintReportProvider(Connection);
                // Looks up the view name among the generator's parameters and falls back to the
                // view's own NAME.
                string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(
                    delNoteProv.GetParametersSalesDeliveryGenerator(),
                    TordeniaExtensionParameterCodesSelbenix.CREATE_SAP_DELIVERY_FROM_TORDENIA_DELIVERY_VIEW_NAME,
                    TordeniaSelbenixOpenTordeniaSalesShippingView.NAME
                );
                var query = GetQuery(viewName, Connection.DbTool);
                // The recordset is disposed when the loop ends, including when an exception leaves
                // the loop.
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                {
                    while (!recordset.EoF)
                    {
                        try
                        {
                            docEntry = recordset.GetTypedValue<int>("DocEntry");
                            s_log.InfoFormat("Adding SBO Sales Delivery from TORDENIA Sales Shipping (record processing, TORDENIA Sales Shipping DocEntry {0})", docEntry);
                            // The lambda ignores its arguments and works through delNoteProv,
                            // which was built on the same Connection; a result without a value
                            // means no delivery was created.
                            var deliveryDocEntry = Connection.InvokeMethodInTransactionWithRetries(
                                (conn, para) =>
                                {
                                    return delNoteProv.AddSboSalesDeliveryFromTordeniaSalesShippingSelbenix(docEntry, viewName);
                                }
                            );
                            if (deliveryDocEntry.HasValue)
                            {
                                s_log.InfoFormat("Added SBO Sales Delivery Note; DocEntry {0}", deliveryDocEntry);
                                // Reports are printed only after a delivery exists, using its new
                                // DocEntry and a copy count of 01.
                                printReportProv.PrintReportsForEvent(TordeniaPrintReportEventType.AfterSalesShippingCreationFromReadyForShipping, /*copies*/ "01", null, deliveryDocEntry.Value, out printProblem);
                            }
                            else
                                throw new Exception("Cannot add SBO Sales Delivery Note");
                        }
                        catch (Exception el)
                        {
                            // Catching per record lets the remaining shipping records still be
                            // processed after one of them fails.
                            s_log.Error("Error adding SBO Sales Delivery from TORDENIA Sales Shipping (record processing)", el);
                            var selbenixV33Provider = new TordeniaSelbenixV33ShippingProvider(Connection);
                            selbenixV33Provider.SetShippingResultOnError(docEntry,el.Message);
                        }
                        // The move happens after the catch, so a failing row is skipped instead of
                        // being retried forever.
                        recordset.MoveNext();
                    }
                }
            }
            catch (Exception e)
            {
                // Failures outside the per-record handling, such as the parameter lookup or the
                // query, are only logged, and the method returns normally.
                s_log.Error("Error adding SBO Sales Delivery from TORDENIA Sales Shipping", e);
            }
        }
        /// <summary>
        /// Converts a TORDENIA sales shipping to SBO sales delivery. Returns 1 on success; on failure the error is logged,
        /// stored on the shipping record and 0 is returned.
        /// </summary>
        /// <param name="docEntry">TORDENIA sales packing DocEntry to be converted</param>
        public int MakeSalesDeliveryForOneDocEntry(int docEntry)
        {
            try
            {
                TordeniaSalesDeliveryNoteProviderSelbenix delNoteProv = new TordeniaSalesDeliveryNoteProviderSelbenix(Connection);
                string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(
                    delNoteProv.GetParametersSalesDeliveryGenerator(),
                    TordeniaExtensionParameterCodesSelbenix.CREATE_SAP_DELIVERY_FROM_TORDENIA_DELIVERY_VIEW_NAME,
                    TordeniaSelbenixOpenTordeniaSalesShippingView.NAME
                );
                s_log.InfoFormat("Adding SBO Sales Delivery from TORDENIA Sales Shipping (TORDENIA Sales Shipping DocEntry {0})", docEntry);
                var deliveryDocEntry = Connection.InvokeMethodInTransactionWithRetries(
                    (conn, para) =>
                    {
                        return delNoteProv.AddSboSalesDeliveryFromTordeniaSalesShippingSelbenix(docEntry, viewName);
                    }
                );
                if (deliveryDocEntry.HasValue)
                {
                    s_log.InfoFormat("Added SBO Sales Delivery Note; DocEntry {0}", deliveryDocEntry);
                    return 1;
                }
                else
                    throw new Exception("Cannot add SBO Sales Delivery Note");
            }
            catch (Exception e)
            {
                // The message names the record as TORDENIA_SSHH.DocEntry followed by the number,
                // for example TORDENIA_SSHH.DocEntry = 42.
                s_log.Error(String.Format(
                    "Error adding SBO Sales Delivery from TORDENIA Sales Shipping {0}.{1} = {2}",
                    "TORDENIA_SSHH",
                    "DocEntry",
                    docEntry
                ), e);
                var selbenixV33Provider = new TordeniaSelbenixV33ShippingProvider(Connection);
                selbenixV33Provider.SetShippingResultOnError(docEntry,e.Message);
            }
            // Reached only through the catch block, because success returns 1 inside the try.
            return 0;
        }
        /// <summary>
        /// The view carries line-level columns such as LineNum, so one DocEntry can appear on
        /// several rows. DISTINCT yields each DocEntry once, and ORDER BY processes the records in
        /// ascending DocEntry order. The table and column names are escaped by the DbTool for its
        /// own database.
        /// </summary>
        private static string GetQuery(string viewName, DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            query.Select.
                Distinct.
                EscTableColumnName(viewName, "DocEntry").
                CRLF.From.
                EscTableName(viewName).
                CRLF.OrderBy.EscTableColumnName(viewName,"DocEntry");
            return query.ToString();
        }
    }
}
