using System.Globalization;
using Fensanix.Foundation.Data.HanaClient;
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
            string one = Fensanix.Sbo.Logex.Cydetix.SboCommands.GetListOfAllEmptyDynamicPickLocations("W'1", dbTool);

            Assert.DoesNotContain("WHERE", all);
            Assert.Contains("TORDENIA_EMPTY_DYNAMIC_PICK_LOCATION_FF", one);
            Assert.Contains("'W''1'", one);
        }
    }
}
