using Fensanix.Foundation.Data.Sbo;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    public class SboServerTypeTests
    {
        [Fact]
        public void HanaConnectionStringRoundTrips()
        {
            var cs = SboConnectionString.ParseStringToObject("Server=NDB@hana:30015;ServerType=hana;CompanyDB=SBODEMO");
            Assert.Equal(SboServerType.HANA, cs.ServerType);
            Assert.Contains("ServerType=HANA", cs.ToString());
        }
    }
}
