/*
 * Sends pick list proposals to a load-planning web service and records the answer.
 * PackToStackAssist loads the proposals, reads one FulFilBT value per DocEntry through a single
 * query, and builds one request per proposal. For each request, ProcessStackAssist skips proposals
 * that already have a unit, posts the XML as a form-encoded call with credentials, and parses the
 * reply. Only a reply with no unloaded products and exactly one container adds a unit, inside its
 * own transaction. Both methods need Connection, which only the one-argument constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.StackAssist;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Providers;
using System.Text;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using System.Globalization;

namespace Fensanix.Sbo.Logex.MiviRex.Providers
{
    /// <summary>
    /// Turns pick list proposals into load-planning requests and records a single-container reply
    /// as a picking logistic unit of object type "TORDENIA_PLPH".
    /// </summary>
    public class TordeniaStackAssist
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        TordeniaDbConnection Connection { get; set; }

        public TordeniaStackAssist()
        {
        }

        public TordeniaStackAssist(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Requests follow the provider's proposal order, one per proposal, each listing every
        /// proposal line as a product.
        /// </summary>
        public List<SAStackAssistOrder> PackToStackAssist(List<int> plDocEntries)
        {
            List<SAStackAssistOrder> lStackAssist = new List<SAStackAssistOrder>();

            List<TordeniaPickListProposal> lpPickListProposals = new TordeniaPickListProposalProvider(Connection).GetPickListProposals(plDocEntries);

            // Rows of this query supply DocEntry and the FulFilBT column that becomes ExceptionId.
            var _fullfilTypesSql = SboCommands.GetStackAssistInfo(plDocEntries, Connection.DbTool);

            TordeniaDictionary<int, string> dfulfiltypes = new TordeniaDictionary<int, string>();

            using (var rs = SboRecordsetHelper.RunQuery(s_log, _fullfilTypesSql, Connection))
            {
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");

                    string fullfilbt = rs.GetTypedValue<string>(TordeniaSalesOrderTableMiviRex.Columns.FulFilBT.NAME);

                    // Only the first row per DocEntry is kept: rows (5, "A") then (5, "B") leave 5
                    // mapped to "A".
                    if (!dfulfiltypes.ContainsKey(docEntry))
                    {
                        dfulfiltypes.Add(docEntry, fullfilbt);
                    }

                    rs.MoveNext();
                }
            }


            // prepare stack assist orders
            foreach (TordeniaPickListProposal ppp in lpPickListProposals)
            {

                var saorder = new SAStackAssistOrder();
                saorder.Order = new SAOrder();
                // DocEntry is nullable. Reading .Value throws InvalidOperationException when a
                // proposal has none, which ends the whole call.
                saorder.Order.PONumber = ppp.DocEntry.Value;
                // Proposals with no matching row keep ExceptionId null, so the element is left out
                // of the XML.
                if (dfulfiltypes.ContainsKey(ppp.DocEntry.Value))
                {
                    saorder.Order.ExceptionId = dfulfiltypes[ppp.DocEntry.Value];
                }
                // Created even for a proposal without lines, which then serializes as an empty
                // Products element.
                saorder.Order.Products = new SAProducts();
                saorder.Order.Products.Product = new List<SAProduct>();

                foreach (TordeniaPickListProposalLine pppl in ppp.Lines)
                {
                    var saproduct = new SAProduct
                    {
                        ProductID = pppl.ItemCode,
                        Description = pppl.ItemDescription,
                        Quantity = pppl.Quantity
                    };

                    saorder.Order.Products.Product.Add(saproduct);
                }

                lStackAssist.Add(saorder);
            }

            return lStackAssist;

        }



        /// <summary>
        /// Rebuilds the requests from the given DocEntries on every call. Rerunning it therefore
        /// relies on the existence check below to avoid duplicate units.
        /// </summary>
        internal void ProcessStackAssist(List<int> plpDocEntries, string userName, string userPassword, string url)
        {
            List<SAStackAssistOrder> stackAssistOrders = PackToStackAssist(plpDocEntries);

            // One client at the given URL is reused for every request.
            RestApiCient wstest = new RestApiCient(new Uri(url), null);
            var pickingLogisticUnitProv = new TordeniaPickingLogisticUnitProvider(Connection);

            foreach (SAStackAssistOrder stackAssistOrder in stackAssistOrders)
            {
                // A proposal counts as processed once any "TORDENIA_PLPH" unit exists for its DocEntry;
                // only the first one found is named in the log.
                var existingOrders = pickingLogisticUnitProv.GetPickingLogisticUnitsByDocEntriesObjectType(
                    new List<int> { stackAssistOrder.Order.PONumber }, "TORDENIA_PLPH", null);

                if (existingOrders.Count == 0)
                {
                    // The XML travels as the "filecontent" form field next to the credentials, not
                    // as the request body.
                    string stackassistRequest = RestXmlSerializer.XmlSerialize(stackAssistOrder, Encoding.UTF8);
                    s_log.Debug($"Stack Assist request for {stackAssistOrder.Order.PONumber}: {stackassistRequest}");
                    List<KeyValuePair<string, string>> lPars = new List<KeyValuePair<string, string>>();
                    //URL params
                    lPars.Add(new KeyValuePair<string, string>("username", userName));
                    lPars.Add(new KeyValuePair<string, string>("password", userPassword));
                    lPars.Add(new KeyValuePair<string, string>("syn", "1"));
                    lPars.Add(new KeyValuePair<string, string>("filecontent", stackassistRequest));

                    var result = wstest.DoUrlEncodedAction(lPars, null);
                    s_log.Debug($"Stack Assist response for {stackAssistOrder.Order.PONumber}: {result}");

                    // process stack assist XML results, create picking logisitc units
                    if (result.Contains("StackAssistLoad") && result.Contains("xml"))
                    {
                        XDocument xdoc = XDocument.Parse(result);
                        List<XElement> lContainers = xdoc.Descendants("Container").ToList();
                        // Checked before the container count: any UnloadedProduct element anywhere
                        // in the reply means no unit is created, whatever the number of
                        // containers.
                        if (xdoc.Descendants("UnloadedProduct").ToList().Count() > 0)//check for unloaded items
                        {
                            s_log.Info($"There are some unloaded items for the proposal {stackAssistOrder.Order.PONumber}");

                        }
                        else if (lContainers.Count() == 1)
                        {
                            var loadedOrder = lContainers.First();

                            // A missing ContainerId attribute or Totalweight element makes .Value
                            // throw on a null reference.
                            string logisticCarrier = loadedOrder.Attribute("ContainerId").Value;
                            string weight = loadedOrder.Element("Totalweight").Value;

                            var newPLU = pickingLogisticUnitProv.GetNewBO();
                            newPLU.ObjectType = "TORDENIA_PLPH";
                            // The existence check matches on ObjectType plus DocEntry, so saving
                            // this unit makes later runs skip the proposal.
                            newPLU.DocEntry = stackAssistOrder.Order.PONumber;
                            newPLU.LogisticCarrierCode = logisticCarrier;
                            // Invariant parsing reads "12.5" as 12.5 and treats a comma as a
                            // thousands separator, so "1,250" becomes 1250.
                            newPLU.PackageWeight = double.Parse(weight, CultureInfo.InvariantCulture);
                            newPLU.WeightUom = "KG";

                            s_log.Info($"Processed picklist proposal {stackAssistOrder.Order.PONumber}. Result is LogisticCarrier {logisticCarrier}, weight {weight}");

                            // The connection must be enlisted in the ambient transaction for AddBO
                            // to join it. Leaving the scope without Complete rolls the add back.
                            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                Connection.EnlistTransaction(Transaction.Current);

                                //Add picking logistic units
                                pickingLogisticUnitProv.AddBO(newPLU);

                                scope.Complete();
                            }
                        }
                        else
                        {
                            // Zero or several containers: the proposal stays unlinked and is sent
                            // again on the next run.
                            s_log.Info($"Not linking proposal {stackAssistOrder.Order.PONumber}. Number of containers is not 1");
                        }
                    }
                    else
                    {
                        // This also leaves the proposal unlinked, so the next run retries it.
                        s_log.Warn($"Invalid response from stack assist from proposal {stackAssistOrder.Order.PONumber}: {result}");
                    }
                }
                else
                {
                    s_log.Info($"Picklist proposal {stackAssistOrder.Order.PONumber} is already processed and is linked to Picking logistic unit {existingOrders[0].DocEntry}");
                }
            }
        }
    }
}
