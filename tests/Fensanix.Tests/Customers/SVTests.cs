using System.Globalization;
using Fensanix.Foundation.Data.HanaClient;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// How SV's warehouse automation controller finds the automation area of an input location.
    /// </summary>
    public class SVTests
    {
        [Fact]
        public void InputLocationIsBoundOnceForEachOfTheTwoInputColumns()
        {
            var query = Fensanix.Sbo.Logex.SV.SboCommands.GetWACodeForInputLocation("IN'1", new HanaTool(null, CultureInfo.InvariantCulture));

            Assert.Equal(2, query.ParameterValues.Count);
            Assert.All(query.ParameterValues, p => Assert.Equal("IN'1", p.Value));
            Assert.DoesNotContain("IN'1", query.ToString());
        }
    }
}
