/*
 * Prepares the company for WSBO mode. It adds a scale definition whose settings point at a
 * ScaleStandInProcess and whose two command lines give the weigh command and the reply pattern,
 * then inserts a row for the scale into @TORDENIA_SCWR. It starts the service as a separate
 * process with that scale and a 500 ms polling interval. It then reads the row every half second
 * for up to 20 seconds until it holds 12.5 kg. Shared setup is guarded, so reruns on one company
 * create the tables and the scale element type only once, while each run uses a fresh scale code.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.Customers;
using Fensanix.Tests.LogexServices;
using Xunit;

namespace Fensanix.Tests.Scale
{
    /// <summary>
    /// The scale service's mode "WSBO": the scales named in its settings are read from the company with the
    /// product's scale definitions (scale, its commands, the organizational element it is), polled through
    /// the generic scale provider, and each weight is written to the scale's row of @TORDENIA_SCWR.
    /// Its listener takes port 9991, as the service's does.
    /// </summary>
    public class ScaleServiceWeighWithSboTests
    {
        [Fact]
        public void WeighWithSbo_WritesTheStandInsWeightToTheScalesWeighResult()
        {
            // The one code serves as the definition's code and name, the @TORDENIA_SCWR row's key
            // and the service's Scales setting.
            string code = "SC" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            ScaleServiceProcess service = null;
            using (var scale = new ScaleStandInProcess("12.5"))
            using (var connection = IxneTorTests.OpenCompany())
            {
                try
                {
                    // the tables the database update makes (on a company it has not brought up to date, whose
                    // element tables no view reads), an element type for scales and the scale itself
                    if (!Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper.CheckIfTableExist(null, "TORDENIA_OSEL", connection))
                    {
                        // A single check on TORDENIA_OSEL guards all four table creations, so they
                        // are made together or not at all.
                        connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaOseTypeTable));
                        connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaOseGeneralTable));
                        connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaOseScaleTable));
                        connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaOseScaleCommandTable));
                    }
                    // The weigh-result table definition must be in place before the row insert
                    // below.
                    new SboUserTableMDProvider(connection).AddUpdateBO(typeof(TordeniaScaleWeighResult));
                    // The assembly-qualified type name is stored in BusinessObjectType and matched
                    // exactly by the count query.
                    string scaleType = typeof(TordeniaOseScale).FullName + ", Fensanix.Sbo.Logex.Data";
                    // The element type row is inserted only when none exists yet, so reruns do not
                    // add a second 'SCALE' code.
                    if (Convert.ToInt32(IxneTorTests.RunQuery(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSET\" WHERE \"BusinessObjectType\" = '" + scaleType + "'").Fields.Item(0).Value) == 0)
                        IxneTorTests.RunQuery(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"Canceled\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") " +
                            "VALUES ('SCALE', 'Scale', 'N', 1, CURRENT_DATE, 0, 1, '" + scaleType + "')");

                    var provider = new TordeniaOseScaleProvider(connection);
                    TordeniaOseScale definition = provider.GetNewBO();
                    definition.Code = code;
                    definition.Name = code;
                    // ScaleDefinition holds the connection string of the ScaleStandInProcess.
                    definition.ScaleDefinition = scale.ConnStr;
                    // Command lines are added to the definition and saved together with it by
                    // AddBO.
                    TordeniaOseScaleCommand weigh = provider.GetNewAddedScaleCommandLine(definition);
                    weigh.CommandType = TordeniaScaleCommandType.GetWeight;
                    // The same backslash-escaped text as the generic scale's WeighCommand setting
                    // in ScaleProviderReadingTests.
                    weigh.CommandFormat = "W\\r\\n";
                    TordeniaOseScaleCommand reply = provider.GetNewAddedScaleCommandLine(definition);
                    reply.CommandType = TordeniaScaleCommandType.WeightReturn;
                    // The named groups weight and uom are the parts of the reply the weigh result
                    // is built from.
                    reply.CommandFormat = "(?<weight>[-0-9.]+) (?<uom>[a-z]+)\\r\\n";
                    using (var transaction = new TransactionScope())
                    {
                        // The connection is enlisted in the scope's ambient transaction. Complete
                        // before the scope is disposed commits AddBO's changes; without it they
                        // would be rolled back.
                        connection.EnlistTransaction(Transaction.Current);
                        provider.AddBO(definition);
                        transaction.Complete();
                    }
                    // The row the service is expected to write into; only its key and name are set
                    // here.
                    IxneTorTests.RunQuery(connection, "INSERT INTO \"@TORDENIA_SCWR\" (\"Code\", \"Name\") VALUES ('" + code + "', '" + code + "')");

                    // Key/value pairs for appSettings: mode WSBO, only this scale, polling on,
                    // every 500 ms.
                    service = new ScaleServiceProcess("InstanceID", "SCALE-TEST", "Mode", "WSBO", "Scales", code, "SkipPolling", "false", "PollingInterval", "500");

                    string weight = null;
                    // 20 seconds leaves room for the process start and several 500 ms polls.
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (weight != "12.5 kg" && DateTime.Now < end)
                    {
                        Thread.Sleep(500);
                        var rs = IxneTorTests.RunQuery(connection, "SELECT \"U_TORDENIA_WEIGH\", \"U_TORDENIA_WUOM\" FROM \"@TORDENIA_SCWR\" WHERE \"Code\" = '" + code + "'");
                        // The number goes through double and the invariant culture, so a stored
                        // 12.50 reads "12.5"; joined with the unit "kg" this gives "12.5 kg".
                        weight = Convert.ToDouble(rs.Fields.Item(0).Value).ToString(CultureInfo.InvariantCulture) + " " + rs.Fields.Item(1).Value;
                    }
                    // When the deadline passes first, the last reading is what this assertion
                    // reports.
                    Assert.Equal("12.5 kg", weight);
                }
                finally
                {
                    // service is still null if the process never started, hence the
                    // null-conditional.
                    service?.Dispose();
                }
            }
        }
    }
}
