/*
 * Checks two parts of one customer's pick-list code. The first is the SQL text for empty dynamic
 * pick locations, built with a HanaTool that has no connection. The second is that
 * PickListControllerFF reads its static pick-type lists again after a failed first read. That test
 * clears both lists by reflection and fails one call on a connection that was never opened. It
 * then calls again on an opened company where a new pick-list type exists.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Cydetix.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Cydetix's dynamic pick locations, read from its own views.
    /// </summary>
    public class CydetixTests
    {
        [Fact]
        public void EmptyDynamicPickLocationsAreFilteredOnlyForAGivenWarehouse()
        {
            var dbTool = new HanaTool(null, CultureInfo.InvariantCulture);

            string all = Fensanix.Sbo.Logex.Cydetix.SboCommands.GetListOfAllEmptyDynamicPickLocations(null, dbTool);
            // The warehouse is written as a literal with its quote doubled, so W'1 becomes 'W''1'.
            // With null, the query has no WHERE at all.
            string one = Fensanix.Sbo.Logex.Cydetix.SboCommands.GetListOfAllEmptyDynamicPickLocations("W'1", dbTool);

            Assert.DoesNotContain("WHERE", all);
            Assert.Contains("TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF", one);
            Assert.Contains("'W''1'", one);
        }

        [Fact]
        public void PickTypesAreReadAgainAfterAFailedFirstRead()
        {
            // These static caches are shared by every controller instance, so they are cleared to
            // start from an unread state whatever ran before.
            foreach (string field in new[] { "s_listOfItemPickTypes", "s_listOfBulkPickTypes" })
                typeof(PickListControllerFF).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var controller = new PickListControllerFF();
            var parameters = new PickListControllerParameters(new System.Collections.Generic.Dictionary<string, TordeniaParameterValue>());
            string type = "I" + Guid.NewGuid().ToString("N").Substring(0, 7);

            // the company cannot be reached for the first pick list
            controller.Connection = new SboConnection(ToolJob.ConnectionString);
            Assert.ThrowsAny<Exception>(() => controller.MakePicklistReady(parameters, new TordeniaPickList { PickListType = type }));

            using (SboConnection connection = Customers.IxneTorTests.OpenCompany())
            {
                new SboUserTableMDProvider(connection).AddUpdateBO(typeof(TordeniaPickListType));
                ToolJob.Run(connection, "INSERT INTO \"@TORDENIA_PLTY\" (\"Code\", \"Name\", \"U_TORDENIA_ItemPickPLTY\") VALUES (@1, @1, @1)", type);
                controller.Connection = connection;
                // the list has no destination, so making it ready fails after the type has chosen its settings
                Record.Exception(() => controller.MakePicklistReady(parameters, new TordeniaPickList { PickListType = type }));
            }

            // The new type was inserted as its own item-pick type. This order-by value is set only
            // if the second call read the lists again instead of keeping the failed first result.
            Assert.Equal("*BIGGEST PALLET FIRST*", parameters.CustomStockOrderBy);
        }
    }
}
