/*
 * Tests the SBO data layer. Offline tests cover business objects described by attributes, mapped
 * from recordset rows and into SELECT text for each dialect, plus direct connections chosen by
 * server type, column convertors, object-type codes, the external recordset cursor and SBO time
 * values. Live tests use a company opened through ToolsJobs.ToolJob to cover a provider round
 * trip, pooled sessions, the pool's lock, cached parameter values and history logging. TestBo is
 * the shared object, and Rows wraps a DataTable in a TordeniaRecordsetExternal. Live writes run
 * inside Stock.StockTests.InTransaction and use random codes, so that rows from earlier runs do
 * not collide.
 */
using System;
using System.Data;
using System.Globalization;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    /// <summary>
    /// Table TORDENIA_TEST at style version 2; CreateDate is used only up to version 1, so it is
    /// left out of reads and selects; Active and Stamp go through convertors.
    /// </summary>
    [SboTableDefinition("TORDENIA_TEST")]
    [SboBusinessObject(typeof(object), TordeniaBoStyleVersion = 2)]
    public class TestBo : SboBusinessObject
    {
        [SboColumnDefinition(IsPrimaryKey = true, CanBeNull = false)]
        public string Code { get; set; }

        [SboColumnDefinition("Active", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool Active { get; set; }

        [SboColumnDefinition("Qty")]
        public double Qty { get; set; }

        [SboColumnDefinition("CreateDate", UsedUpToBoStyleVersion = 1)]
        public DateTime? CreateDate { get; set; }

        [SboColumnDefinition("Stamp", SboBOColumnConverterType = typeof(SboDateTimeConvertor))]
        public DateTime? Stamp { get; set; }
    }

    [Collection("DataSbo")]
    public class DataSboTests
    {
        private static TordeniaRecordsetExternal Rows(params object[][] rows)
        {
            // The columns match TestBo except CreateDate: Active is a Y/N string, Qty is a decimal
            // while the property is a double, and Stamp is text for the date convertor.
            var table = new DataTable();
            table.Columns.Add("Code", typeof(string));
            table.Columns.Add("Active", typeof(string));
            table.Columns.Add("Qty", typeof(decimal));
            table.Columns.Add("Stamp", typeof(string));
            foreach (var row in rows)
                table.Rows.Add(row);
            return new TordeniaRecordsetExternal(table);
        }

        [Fact]
        public void AttributesDescribeTheBusinessObject()
        {
            BusinessObjectInfo info = BusinessObjectsInfo.Instance[typeof(TestBo)];
            Assert.Equal("TORDENIA_TEST", info.TableName);
            Assert.Equal(2, info.TordeniaBoStyleVersion);
            Assert.False(info.LogHistoryAllowed);
            // A column attribute without a name takes the name of its property.
            Assert.Equal("Code", info.PrimaryKeys[0].ColumnDefinition.ColumnName);
        }

        [Fact]
        public void RowIsMappedThroughTheColumnAttributesAndConvertors()
        {
            // The Stamp text carries .006, which becomes 6 milliseconds; 2.5m arrives as the
            // double 2.5.
            using (var rs = Rows(new object[] { "A1", "Y", 2.5m, "2020-01-02T03:04:05.006" }))
            {
                // CreateDate is not in the row: a column of an older style version must not be read.
                var bo = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<TestBo>(rs);
                Assert.Equal("A1", bo.Code);
                Assert.True(bo.Active);
                Assert.Equal(2.5, bo.Qty);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5, 6), bo.Stamp);
                rs.MoveNext();
                // Past the only row the conversion returns null rather than throwing.
                Assert.Null(TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<TestBo>(rs));
            }
            // A null Stamp is allowed, and "N" reads as false.
            using (var rs = Rows(new object[] { "A", "N", 1m, null }, new object[] { "B", "Y", 2m, null }))
            {
                var all = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetToBOCollection<TestBo>(rs);
                Assert.Equal(new[] { "A", "B" }, new[] { all[0].Code, all[1].Code });
                Assert.False(all[0].Active);
            }
        }

        [Fact]
        public void SelectFollowsTheStyleVersionAndTheDialect()
        {
            BusinessObjectInfo info = BusinessObjectsInfo.Instance[typeof(TestBo)];
            DbQueryBuilder hana = new HanaTool(null, CultureInfo.InvariantCulture).GetQueryBuilder();
            // The limit 5 becomes TOP 5; Stamp is selected as text with milliseconds through
            // TO_VARCHAR, so the date convertor can parse it back.
            TordeniaInternalBusinessObjectHelper.AddSelectFromStatementGetBO(hana, info, false, 5, false);
            Assert.Equal("SELECT TOP 5 \"Code\", \"Active\", \"Qty\", TO_VARCHAR( \"Stamp\", 'YYYY-MM-DD HH24:MI:SS.FF3' ) AS \"Stamp\"\r\n FROM \"TORDENIA_TEST\"", ((string)hana).Trim());

            DbQueryBuilder sql = new SqlTool(null, CultureInfo.InvariantCulture).GetQueryBuilder();
            // A limit of 0 adds no TOP; on SQL Server, Stamp is turned into text with CONVERT
            // style 126 (ISO 8601), and CreateDate is left out under style version 2.
            TordeniaInternalBusinessObjectHelper.AddSelectFromStatementGetBO(sql, info, false, 0, false);
            Assert.StartsWith("SELECT \"Code\"", ((string)sql).Trim());
            Assert.Contains("CONVERT( VARCHAR(40), \"Stamp\", 126 ) AS \"Stamp\"", (string)sql);
            Assert.DoesNotContain("CreateDate", (string)sql);
        }

        [Fact]
        public void DirectConnectionFollowsTheServerType()
        {
            // The server type alone chooses the connection class: HANA, or an MSSQL version for
            // SQL Server; DB_2 is not supported.
            var hana = new SboConnectionString { ServerType = SboServerType.HANA, Server = "NDB@hana:30015", CompanyDB = "SBODEMO", DbUserName = "u", DbPassword = "p" };
            using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(hana))
            {
                Assert.IsType<TordeniaDbConnectionHana>(connection);
                Assert.Equal(TordeniaDbConnectionType.Direct, connection.ConnectionType);
            }
            var sql = new SboConnectionString { ServerType = SboServerType.MSSQL2016, Server = "sql", CompanyDB = "SBODEMO", DbUserName = "u", DbPassword = "p" };
            using (var connection = TordeniaDbConnectionMgr.GetDirectConnection(sql))
            {
                Assert.IsType<TordeniaDbConnectionSql>(connection);
            }
            Assert.Throws<NotSupportedException>(() => TordeniaDbConnectionMgr.GetDirectConnection(new SboConnectionString { ServerType = SboServerType.DB_2 }));
        }

        [Fact]
        public void ConvertorsMapColumnValuesBothWays()
        {
            var boolean = new SboBooleanConvertor();
            // Null reads as false, and so does lowercase "y", so only the exact "Y" reads as true;
            // a non-string value throws, and a null property writes null.
            Assert.Equal(false, boolean.ConvertColumnToBOProperty(null));
            Assert.Equal(false, boolean.ConvertColumnToBOProperty("y"));
            Assert.Equal("Y", boolean.ConvertBOPropertyToColumn(true));
            Assert.Null(boolean.ConvertBOPropertyToColumn(null));
            Assert.Throws<FensanixException>(() => boolean.ConvertColumnToBOProperty(1));

            var tree = new SboItemTreeTypeConvertor();
            // An unknown code such as "X" falls back to NoBom.
            Assert.Equal(SboItemTreeType.Assembly, tree.ConvertColumnToBOProperty("A"));
            Assert.Equal(SboItemTreeType.NoBom, tree.ConvertColumnToBOProperty("X"));
            Assert.Equal("I", tree.ConvertBOPropertyToColumn(SboItemTreeType.Ingredient));

            var status = new SboDocStatusConvertor();
            Assert.Equal(SboDocStatus.Open, status.ConvertColumnToBOProperty("O"));
            Assert.Equal(SboDocStatus.Close, status.ConvertColumnToBOProperty("C"));

            var dateTime = new SboDateTimeConvertor();
            // The text must include a time; a date alone throws.
            Assert.Equal(new DateTime(2021, 12, 31, 23, 59, 58), dateTime.ConvertColumnToBOProperty("2021-12-31 23:59:58"));
            Assert.Throws<FensanixException>(() => dateTime.ConvertColumnToBOProperty("2021-12-31"));
        }

        [Fact]
        public void ObjectTypeAttributeKeepsTheNameAndTheValueIsTheDiApiCode()
        {
            // The attribute stores the object type by name; parsing that name gives an
            // SboObjectType whose number equals the DI API's oOrders, which becomes the code
            // string "17".
            var attribute = (SboObjectTypeAttribute)Attribute.GetCustomAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics.SboSalesOrder<>), typeof(SboObjectTypeAttribute));
            SboObjectType parsed;
            Assert.True(Enum.TryParse(attribute.ObjectType, out parsed));
            Assert.Equal((int)SAPbobsCOM.BoObjectTypes.oOrders, (int)parsed);
            Assert.Equal("17", SboHelper.ConvertObjectTypeToString(parsed));
            // IsSameObjectType compares an enum member with a numeric code string.
            Assert.True(SboHelper.IsSameObjectType(SboObjectType.oInventoryGenExit, "60"));
            // SboFieldType members share their numbers with the DI API's BoFieldTypes.
            Assert.Equal((int)SAPbobsCOM.BoFieldTypes.db_Numeric, (int)SboFieldType.Numeric);
        }

        [Fact]
        public void ExternalRecordsetCursorStopsAtBothEnds()
        {
            using (var empty = Rows())
            {
                // An empty recordset is at both BoF and EoF at once.
                Assert.True(empty.BoF && empty.EoF);
            }
            using (var rs = Rows(new object[] { "A", "Y", 1.5m, DBNull.Value }, new object[] { "B", "N", 2m, "x" }))
            {
                // A decimal column value comes back as a double, and DBNull comes back as null.
                Assert.Equal(1.5, rs["Qty"]);
                Assert.Null(rs["Stamp"]);
                rs.MoveNext();
                rs.MoveNext();
                Assert.True(rs.EoF);
                // After stepping past the end, the cursor still reads the last row.
                Assert.Equal("B", rs["Code"]);
                rs.MovePrevious();
                rs.MovePrevious();
                // Stepping back past the start sets BoF while the first row stays readable.
                Assert.True(rs.BoF);
                Assert.Equal("A", rs.GetTypedValue<string>(0));
                // Assert.Throws matches the exact type, so the failure is a plain Exception.
                Assert.Throws<Exception>(() => rs.RedoOriginalQuery());
            }
        }

        [Fact]
        public void SboTimeIsHoursAndMinutes()
        {
            var time = new DateTime(2022, 3, 4, 14, 5, 59);
            // The SBO time is hours × 100 + minutes, so 14:05:59 gives 1405 and the seconds are
            // dropped.
            Assert.Equal(1405, time.ConvertTimeToSboTime());
            // 930 sets 9:30:00 and keeps the original date.
            Assert.Equal(new DateTime(2022, 3, 4, 9, 30, 0), time.GetDateTimeWithSboTime(930));
            // Only the date part is kept.
            Assert.Equal(new DateTime(2022, 3, 4), time.ConvertDateToSboDate());
        }

        [Fact]
        public void UomGroupIsAddedAndReadBackThroughItsProvider()
        {
            using (var connection = ToolsJobs.ToolJob.OpenCompany())
            {
                var provider = new Fensanix.Foundation.Data.Sbo.Providers.SboUomGroupProvider(connection);
                // The "UG" prefix plus 8 uppercase hex characters keeps each run's code distinct.
                string code = "UG" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
                string key = null;
                Stock.StockTests.InTransaction(connection, () =>
                {
                    using (SboUomGroup group = provider.GetNewBO())
                    {
                        group.Code = code;
                        group.Name = "Group " + code;
                        key = provider.AddBO(group);
                    }
                });
                // The key returned by AddBO reads the group back once its transaction is over.
                using (SboUomGroup group = provider.GetBO(key))
                {
                    Assert.Equal(code, group.Code);
                    Assert.Equal("Group " + code, group.Name);
                }
            }
        }

        [Fact]
        public void PooledSessionOfAConnectionEnlistedInTwoTransactionsInARow_IsHandedOutOnce()
        {
            // A pool of its own (the pool size is part of its key), as the update tool's connection commits its steps.
            string pool = ToolsJobs.ToolJob.ConnectionString + ";MaxPoolSize=9";
            using (var held = new SboConnection(pool))
            {
                held.Open();
                // Two transactions run in a row on the held connection before two more connections
                // open from the same pool; each must get its own Company object, so no session is
                // handed out twice.
                Stock.StockTests.InTransaction(held, () => { });
                Stock.StockTests.InTransaction(held, () => { });
                using (var first = new SboConnection(pool))
                using (var second = new SboConnection(pool))
                {
                    first.Open();
                    second.Open();
                    Assert.NotSame(first.Company, second.Company);
                }
            }
        }

        [Fact]
        public void CompanysTimeTemplateGivesItsClockFormat()
        {
            // The company of stubs/db/setup.sh has the 24-hour time template.
            using (var connection = ToolsJobs.ToolJob.OpenCompany())
            {
                Assert.Equal(Fensanix.Foundation.Utilities.AMPMTypes.Format_24, new Fensanix.Foundation.Data.Sbo.Providers.SboCompanyProvider(connection).GetTimeTemplate());
            }
        }

        [Fact]
        public void RenamingAPooledSessionsIdentifierWaitsForThePoolsLock()
        {
            // The collection type is internal, so it is reached by reflection; the constructor
            // arguments are only what it needs to be created here.
            Type type = typeof(SboConnection).Assembly.GetType("Fensanix.Foundation.Data.Sbo.SboConnectionCollection");
            object collection = Activator.CreateInstance(type, new object[] { null, 0, 1 });
            System.Threading.Tasks.Task renaming;
            // The collection hands out and takes back sessions under this lock.
            lock (collection)
            {
                renaming = System.Threading.Tasks.Task.Run(() => type.GetMethod("RenameTransactionIdentifierLocalConnection").Invoke(collection, new object[] { "a", "b" }));
                // While the lock is held, the rename must not finish within 500 ms.
                Assert.False(renaming.Wait(500));
            }
            // Once the lock is released, the rename must complete.
            Assert.True(renaming.Wait(10000));
        }

        [Fact]
        public void ParameterValuesOfAPropertyComeFilledAfterAnUnfilledRead()
        {
            using (var connection = ToolsJobs.ToolJob.OpenCompany())
            {
                var provider = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider(connection);
                // The cache is cleared first, so the read without filled values is the one that
                // populates it.
                Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                Assert.Null(provider.GetParameterValuesAsDictionary("PLPGEN", false)["PPGG-ER"].ParameterValueObject);

                // Reading again with filling on must not return the unfilled entry that the
                // previous read cached.
                var filled = provider.GetParameterValuesAsDictionary("PLPGEN", true, true);
                Assert.False(Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<bool>(filled, "PPGG-ER"));
            }
        }

        /// <summary>
        /// A reason's table logs its name when a reason is added and its sequence number only when one is
        /// updated (the history configuration, as its form saves it); adding two reasons records their names.
        /// </summary>
        [Fact]
        public void AddedObjectLogsTheColumnsConfiguredForAdding()
        {
            using (var connection = ToolsJobs.ToolJob.OpenCompany())
            {
                var configs = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaHistoryConfigProvider(connection);
                // The history configuration is added only when none exists, so repeated runs reuse
                // the stored one.
                if (configs.GetHistoryConfigForTableName("TORDENIA_REAS") == null)
                {
                    Stock.StockTests.InTransaction(connection, () =>
                    {
                        using (TordeniaHistoryConfig config = configs.GetNewBO())
                        {
                            config.TableName = "TORDENIA_REAS";
                            TordeniaHistoryConfigLine name = configs.GetNewAddedHistoryConfigLine(config);
                            name.ColumnName = "Name";
                            name.LogWhenAdd = true;
                            TordeniaHistoryConfigLine sequence = configs.GetNewAddedHistoryConfigLine(config);
                            sequence.ColumnName = "SequenceNumber";
                            sequence.LogWhenUpdate = true;
                            configs.AddBO(config);
                        }
                    });
                }

                var reasons = new Fensanix.Sbo.Logex.Data.Providers.TordeniaReasonProvider(connection);
                // A random suffix gives each run two new reason codes.
                string suffix = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
                foreach (string code in new[] { "RA" + suffix, "RB" + suffix })
                {
                    Stock.StockTests.InTransaction(connection, () =>
                    {
                        using (var reason = reasons.GetNewBO())
                        {
                            reason.Code = code;
                            reason.Name = "Reason " + code;
                            reason.SequenceNumber = 7;
                            reasons.AddBO(reason);
                        }
                    });
                    // History rows are found by table name and primary key, passed as the
                    // parameters @1 and @2.
                    using (var rs = SboRecordsetHelper.RunQuery(Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(DataSboTests)),
                        "SELECT \"ColumnName\", \"NewValue\" FROM \"TORDENIA_HIST\" WHERE \"TableName\" = @1 AND \"PrimaryKey\" = @2",
                        connection, new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>
                        {
                            new System.Collections.Generic.KeyValuePair<string, object>("@1", "TORDENIA_REAS"),
                            new System.Collections.Generic.KeyValuePair<string, object>("@2", code),
                        }))
                    {
                        // Exactly one history row is expected, for Name with its new value; the
                        // sequence number is not logged, since it is configured for updates only.
                        Assert.False(rs.EoF);
                        Assert.Equal("Name", rs.GetTypedValue<string>("ColumnName"));
                        Assert.Equal("Reason " + code, rs.GetTypedValue<string>("NewValue"));
                        rs.MoveNext();
                        Assert.True(rs.EoF);
                    }
                }
            }
        }
    }
}
