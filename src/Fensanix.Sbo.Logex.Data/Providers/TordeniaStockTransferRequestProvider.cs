/*
 * Adds stock transfer request documents through the base SBO provider, first choosing the document
 * series from the first line whose item is not a logistic carrier.
 * AddStockTransferRequestForProductionOrder walks production order lines and reuses open requests
 * already linked to a line. For the remaining lines it builds new XML requests inside one
 * transaction, and it returns the DocEntry values of every request involved.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using SAPbobsCOM;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System.Transactions;
using Validate = Fensanix.Foundation.Validate;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaStockTransferRequestProvider : SboStockTransferRequestProvider<TordeniaStockTransferRequest, TordeniaStockTransferRequestLine>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaStockTransferRequestProvider()
            : base()
        {
        }

        /// <summary>
        /// Calls the parameterless base constructor, then assigns the connection to the Connection
        /// property.
        /// </summary>
        public TordeniaStockTransferRequestProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        [System.CLSCompliant(false)]
        protected override TordeniaStockTransferRequest ConvertSboObjectToBO(IStockTransfer obj, bool isNewDocument)
        {
            // A null SBO object gives null instead of a wrapped document.
            if (obj != null)
                return new TordeniaStockTransferRequest(obj, isNewDocument);
            return null;
        }

        public override TordeniaStockTransferRequestLine GetNewAddedStockTransferRequestLine(TordeniaStockTransferRequest doc)
        {
            return base.GetNewAddedStockTransferRequestLine(doc);
        }

        public override string AddBO(TordeniaStockTransferRequest bo)
        {
            var prGeneral = new TordeniaGeneralProvider(Connection);
            var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            string objectCode = bo.DocObjectCode;
            // Expects at least one line. The first non-carrier item decides the series, and the
            // first line's item is the fallback when every line is a logistic carrier. Example:
            // lines [carrier P1, item A, item B] give A.
            string itemcode = bo.Lines[0].ItemCode;
            foreach (TordeniaStockTransferRequestLine line in bo.Lines)
            {
                if (!itemConnectionsProvider.IsLogisticCarrier(line.ItemCode))
                {
                    itemcode = line.ItemCode;
                    break;
                }
            }

            // The series changes only when GetDocumentSeries returns a value; otherwise the series
            // already on bo is kept.
            var series = prGeneral.GetDocumentSeries(objectCode, itemcode);
            if (series != null)
                bo.Series = series.Value;
            return base.AddBO(bo);
        }

        /// <summary>
        /// Applies the same series rule as AddBO to the XML row and its line rows, using
        /// docObjectType instead of the document's own object code.
        /// </summary>
        public override string AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
        {
            var prGeneral = new TordeniaGeneralProvider(Connection);
            var itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

            string itemcode = documentLines[0].ItemCode;
            foreach (var line in documentLines)
            {
                if (!itemConnectionsProvider.IsLogisticCarrier(line.ItemCode))
                {
                    itemcode = line.ItemCode;
                    break;
                }
            }

            var series = prGeneral.GetDocumentSeries(docObjectType, itemcode);
            if (series != null)
                document.Series = series.Value;
            return base.AddBOXml(document, documentLines, docObjectType, serializeBO);
        }

        /// <summary>
        /// Returns null when there are no lines at all, and an empty collection when no line needs
        /// a transfer. Lines whose source warehouse is empty, or equal to the resolved warehouse by
        /// ordinal case-sensitive comparison, are skipped.
        /// </summary>
        public Collection<int> AddStockTransferRequestForProductionOrder(IDictionary<string, TordeniaParameterValue> parameters, TordeniaSalesOrderLinesWithNotLockedQuantityView productionOrderLines, string tordeniaWarehouseCode, string destinationLocation, bool newProposalForEachOrder)
        {
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));

            Collection<int> result = new Collection<int>();
            if (productionOrderLines.RecordCount < 1)
                return null;

            var docGenerator = new TordeniaXmlStockTransferRequest();
            var data = docGenerator.BO;

            // All requests are added inside one scope. Complete is reached only if every add
            // succeeds; otherwise disposing the scope without it rolls the transaction back.
            using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                var whsCode = new TordeniaOseWarehouseProvider(Connection).GetSboWarehouseCodeForTordeniaWarehouse(tordeniaWarehouseCode);

                // Both header warehouses are set to the resolved warehouse; each line carries its
                // own source in FromWarehouseCode.
                data.Head.FromWarehouse = whsCode;
                data.Head.ToWarehouse = whsCode;

                productionOrderLines.MoveFirst();
                while (!productionOrderLines.EoF)
                {
                    if (!string.IsNullOrEmpty(productionOrderLines.SboWhsCode) &&
                        string.Compare(whsCode, productionOrderLines.SboWhsCode, StringComparison.Ordinal) != 0)
                    {
                        int? docEntry = null;
                        string queryForExistingOpenProposal = SboCommands.GetQueryGetInventoryTransferRequestForProductionLinePicking(productionOrderLines.DocEntry, productionOrderLines.LineNum, Connection.DbTool);
                        using (var rs = SboRecordsetHelperCommon.RunQuery(s_log, queryForExistingOpenProposal, Connection))
                        {
                            if (!rs.EoF)
                            {
                                // An open request already covering this production line is reused:
                                // its DocEntry is added once and no new line is built.
                                docEntry = rs.GetTypedValue<int?>("DocEntry");
                            }
                        }

                        if (docEntry == null)
                        {
                            // New lines go into one request for the call, or into one request per
                            // order when newProposalForEachOrder is set. Quantity is the quantity
                            // not yet locked.
                            if (newProposalForEachOrder && data.StockTransfer_Lines.Count > 0 &&
                                data.StockTransfer_Lines[data.StockTransfer_Lines.Count - 1].U_TORDENIA_PRDE != productionOrderLines.DocEntry)
                            {
                                // The split compares only with the last added line, so lines of
                                // one order must be adjacent. Example: orders 10, 10, 11 give two
                                // requests, one posted here when 11 is reached and one by the
                                // final add. Orders 10, 11, 10 give three.
                                result.Add(Convert.ToInt32(AddBOXml(data.Head, data.StockTransfer_Lines, ((int)BoObjectTypes.oStockTransfer).ToString(), docGenerator.Serialize)));
                                docGenerator = new TordeniaXmlStockTransferRequest();
                                data = docGenerator.BO;
                                data.Head.FromWarehouse = whsCode;
                                data.Head.ToWarehouse = whsCode;
                            }
                            var newRow = data.GetNewAddedStockTransferLine();
                            newRow.ItemCode = productionOrderLines.ItemCode;
                            newRow.WarehouseCode = whsCode;
                            newRow.FromWarehouseCode = productionOrderLines.SboWhsCode;
                            newRow.Quantity = productionOrderLines.NotLockedQuantity;
                            newRow.UnitsOfMeasurment = productionOrderLines.QuantityPerUom;
                            newRow.U_TORDENIA_PRDE = productionOrderLines.DocEntry;
                            newRow.U_TORDENIA_PRDL = productionOrderLines.LineNum;
                        }
                        else if (!result.Contains(docEntry.Value))
                        {
                            result.Add(docEntry.Value);
                        }
                    }
                    productionOrderLines.MoveNext();
                }

                // Posts the request still being built; the key returned by AddBOXml is parsed as
                // an integer DocEntry.
                if (data.StockTransfer_Lines.Count > 0)
                {
                    int docEntry = Convert.ToInt32(AddBOXml(data.Head, data.StockTransfer_Lines, ((int)BoObjectTypes.oStockTransfer).ToString(), docGenerator.Serialize));
                    result.Add(docEntry);
                }

                transaction.Complete();
            }

            return result;
        }
    }
}
