using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;

namespace Fensanix.Tests.DataSbo
{
    /// <summary>
    /// An add-on gives the connection manager only its DI API company; the direct connection string
    /// comes from the Logex plug-in's handler (the company's stored database login). Without one, a
    /// Direct request fails, except while the add-on starts (or runs without that login), when it
    /// falls back to the add-on's DI API connection.
    /// </summary>
    [Collection("SboGui")]
    public class DirectConnectionTests
    {
        private class TestAddOn : SboAddOn
        {
            public TestAddOn(UI.Application application) : base("DirectTest", false, "", application, null) { }
        }

        [Fact]
        public void DirectRequestWithoutADatabaseLoginFallsBackToTheAddOnsConnectionOnlyInStartingMode()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            var user = User.StartClient("Server=127.0.0.1;Database=SBOTEST;DbServerType=dst_HANADB;UserName=manager;CompanyName=Test;DbUserName=SBOTEST;DbPassword="
                + (Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix"));
            using (var addOn = new TestAddOn(user.Application))
            {
                var e = Assert.Throws<FensanixException>(() => TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct));
                Assert.Equal(41116, e.Error.ErrorCode);

                TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = true;
                try
                {
                    using (var conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                        Assert.Same(addOn.SboConnection, conn);
                }
                finally
                {
                    TordeniaDbConnectionMgr.GI.IsAddOnStartingMode = false;
                }
            }
        }
    }
}
