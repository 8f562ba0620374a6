/*
 * Licensing checks that need no license server: a client pointed at a loopback port where nothing
 * listens, the provider with no server configured, the URL built from license parameters, and the
 * config XML round trip. The failing client is awaited through OnLicenseFailed before its licence
 * state is queried, so ClientIsLicensed sees the finished request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Licensing.Controllers;
using Fensanix.Foundation.Licensing.Data;
using Fensanix.Foundation.Licensing.Providers;
using Xunit;

namespace Fensanix.Tests.Services
{
    public class LicensingTests
    {
        [Fact]
        public void Client_WithoutLicenseServer_IsRefused()
        {
            // Starting and stopping a listener on port 0 yields a port where nothing listens, so
            // the licence request's connection is expected to fail.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            var client = new TordeniaLicenseServerClient();
            var failed = new ManualResetEvent(false);
            client.OnLicenseFailed += (s, e) => failed.Set();
            try
            {
                client.LicenseServerAddress = "127.0.0.1:" + port;
                client.Start(new List<string> { "AddOnUser" }, "user1");
                // The failure may take time to surface, hence the 30 s bound.
                Assert.True(failed.WaitOne(30000), "licence request did not fail");

                List<KeyValuePair<int, string[]>> errors;
                Assert.False(client.ClientIsLicensed("AddOnUser", out errors));
                // The errors list carries the communication failure as an
                // ExceptionOnServerCommunication key.
                Assert.Contains(errors, e => e.Key == FensanixErrorCodes.ExceptionOnServerCommunication);
            }
            finally { client.Close(); }
        }

        [Fact]
        public void GetLicense_WithoutConfiguredServer_ReturnsNoLicense()
        {
            // With null for the server, GetLicense returns a null license and the message as its
            // second item, instead of throwing.
            var result = ElderixLicensingProvider.GetLicense(null, false, 40000);
            Assert.Null(result.Item1);
            Assert.Equal("License server is not configured", result.Item2);
        }

        [Fact]
        public void LicenseUrl_SanitisesDatabaseNameAndListsModules()
        {
            var p = new ElderixLicenseParameters("123", "45", "PROD", "a&b=\"c", 2, 3, "srv", new Version(1, 2),
                new Dictionary<string, int> { { "A", 2 }, { "B", 5 } }, true);
            string url = p.GenerateUrl();
            // The first two arguments are joined with _BOY_, so 123 and 45 give 123_BOY_45.
            Assert.Contains("CustomerIdentifier=123_BOY_45", url);
            // Each of &, = and " in a&b="c becomes an underscore: a, &→_, b, =→_, "→_, c gives
            // a_b__c.
            Assert.Contains("&DbName=a_b__c&", url);
            // Modules are written as name;count pairs, so A=2 and B=5 give A;2;B;5, followed by
            // Show=true from the last argument.
            Assert.EndsWith("&ProductModules=A;2;B;5&Show=true", url);

            var noModules = new ElderixLicenseParameters("1", "2", "P", "db", 0, 0, "s", new Version(1, 0), null, false);
            // A null module dictionary leaves the ProductModules parameter out entirely.
            Assert.DoesNotContain("ProductModules", noModules.GenerateUrl());
        }

        [Fact]
        public void LicenseConfig_ReadsAssignmentsUsersAndDefaultPort()
        {
            const string xml = "<TordeniaLicenseConfigData><LicenseConfig Type=\"AddOnUser\"><Assignments Name=\"anna\" /></LicenseConfig>"
                + "<WebApiLicenseConfigs><Users User=\"api\"><Password>x</Password><Disabled>true</Disabled></Users></WebApiLicenseConfigs>"
                + "<UseManualLicense>true</UseManualLicense></TordeniaLicenseConfigData>";
            var config = TordeniaLicenseConfigData.ReadXml(xml);
            Assert.Equal("anna", config.LicenseConfigs[0].Assignments[0].Name);
            Assert.True(config.WebApiLicenseConfigs.Users[0].Disabled);
            Assert.True(config.UseManualLicensing);
            // No port element is present, so the port reads as 40000. Writing 40123 and reading it
            // back shows the port survives serialization.
            Assert.Equal(40000, config.SAPLicenseServerPort);

            config.SAPLicenseServerPort = 40123;
            Assert.Equal(40123, TordeniaLicenseConfigData.ReadXml(config.WriteXml()).SAPLicenseServerPort);
        }
    }
}
