/*
 * Registers the scale definition table, inserts two rows for a fresh instance code, starts the
 * service as a separate process in SBO mode for that instance, and connects to its listener on
 * port 9991. One row names its provider type in its own column and points at a
 * ScaleStandInProcess. The other row carries "type|settings" in its settings column and points at
 * a free port that nothing listens on. The test expects a weight event from the first row and an
 * error result from the second, and disposes the service process in finally.
 */
using System;
using System.Xml.Linq;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Tests.Customers;
using Fensanix.Tests.LogexServices;
using Xunit;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// The scale service's mode "SBO": the scales of its instance come from the company's @TORDENIA_SCLD
    /// (provider type and settings, or "type|settings" in the settings) and are served to clients of its
    /// listener on port 9991, as the service's is.
    /// </summary>
    public class ScaleServiceSboTests
    {
        [Fact]
        public void Sbo_ServesTheScalesOfItsInstanceFromTheCompany()
        {
            // "SC" plus eight upper-case hex digits, e.g. "SC0F3A9B12", so the rows are
            // "SC0F3A9B12M" and "SC0F3A9B12A" and do not collide with other runs.
            string instance = "SC" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            ScaleServiceProcess service = null;
            using (var scale = new ScaleStandInProcess("3.25"))
            using (var connection = IxneTorTests.OpenCompany())
            {
                try
                {
                    // The business object's table definition is applied before any rows are
                    // inserted into @TORDENIA_SCLD.
                    new SboUserTableMDProvider(connection).AddUpdateBO(typeof(TordeniaScaleDefinition));
                    // The provider type goes in its own column, and the settings hold only the
                    // connection string.
                    IxneTorTests.RunQuery(connection, "INSERT INTO \"@TORDENIA_SCLD\" (\"Code\", \"Name\", \"U_TORDENIA_INID\", \"U_TORDENIA_ProvType\", \"U_TORDENIA_SETT\") VALUES " +
                        "('" + instance + "M', 'M', '" + instance + "', 'MettlerToledoScale', '" + scale.ConnStr + "')");
                    // No provider type column is filled; the settings carry type and connection
                    // joined by "|".
                    IxneTorTests.RunQuery(connection, "INSERT INTO \"@TORDENIA_SCLD\" (\"Code\", \"Name\", \"U_TORDENIA_INID\", \"U_TORDENIA_SETT\") VALUES " +
                        "('" + instance + "A', 'A', '" + instance + "', 'AnD_HV_Scale|tcp://127.0.0.1:" + ScaleStandInProcess.FreeLoopbackPort() + "')");

                    // The arguments are key/value pairs for appSettings: InstanceID is the fresh
                    // code and Mode is "SBO".
                    service = new ScaleServiceProcess("InstanceID", instance, "Mode", "SBO");

                    // Port 9991 is fixed, so only one such test can run on a machine at a time.
                    using (var client = new ScaleServiceCommandTests.ServiceClient(9991))
                    {
                        // Nothing is requested here; the test waits up to 15 seconds for a weight
                        // event the service sends on its own.
                        XElement weight = client.Receive(m => (string)m.Attribute("cmd") == "event:cur-weight" && (string)m.Attribute("name") == instance + "M");
                        // The ScaleStandInProcess replies "3.25", which the service reports as
                        // "3.250". The null-conditional makes a timed-out Receive fail this
                        // assertion instead of throwing.
                        Assert.Equal("3.250", (string)weight?.Attribute("net"));
                        // For the row whose port nothing listens on, the test expects error 50007.
                        Assert.Equal("50007", (string)client.Result("cur-weight", instance + "A").Attribute("error"));
                    }
                }
                finally
                {
                    // service is still null if the process failed to start, hence the
                    // null-conditional.
                    service?.Dispose();
                }
            }
        }
    }
}
