/*
 * Tests the item "ask diversion" user field and the revision numbers table on a company database.
 * OpenWithSetup opens a connection and creates the item user fields and the revision table before
 * each test uses a provider. AddItem and the revision test write through their providers inside
 * InTransaction, then read back either with the provider's GetBO or with a raw recordset query.
 * Item and row codes carry a random GUID fragment, so repeated runs on the same database do not
 * clash on keys.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.QualaRex;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects;
using Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.QualaRex.Providers;
using Xunit;

namespace Fensanix.Tests.CustomersC
{
    /// <summary>
    /// QualaRex's item flag and revision numbers on the company database that stubs/db/setup.sh makes; the
    /// item field and the table are made as QualaRex's own set-up (AddUpdateScript.QualaRex) makes them.
    /// </summary>
    public class QualaRexTests
    {
        /// <summary>
        /// The user fields and the table must exist before a provider reads or writes them, so
        /// every test opens its connection through here.
        /// </summary>
        static SboConnection OpenWithSetup()
        {
            var connection = Customers.IxneTorTests.OpenCompany();
            new SboUserFieldMDProvider(connection).AddUpdateUserFields(typeof(TordeniaItem));
            connection.DbTool.CreateUpdateTableNotInTransaction(typeof(TordeniaRevisionNumbersTable));
            return connection;
        }

        /// <summary>
        /// The connection is enlisted in the ambient transaction before work runs. The write
        /// commits only when Complete is reached; if work throws, disposing the scope rolls it
        /// back.
        /// </summary>
        internal static void InTransaction(SboConnection connection, Action work)
        {
            using (var scope = new TransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                work();
                scope.Complete();
            }
        }

        static string AddItem(SboConnection connection, bool? askDiversion)
        {
            var provider = new TordeniaItemProvider(connection);
            using (var item = provider.GetNewBO())
            {
                // "QR" plus the first 10 hex digits of a GUID gives a 12-character code.
                item.ItemCode = "QR" + Guid.NewGuid().ToString("N").Substring(0, 10);
                item.ItemName = "QualaRex item";
                // With null the flag is never set, so the item keeps the new object's default
                // value.
                if (askDiversion.HasValue)
                    item.AskDiversion = askDiversion.Value;
                InTransaction(connection, () => provider.AddBO(item));
                return item.ItemCode;
            }
        }

        [Fact]
        public void ItemProvider_StoresAndReadsTheAskDiversionFlag()
        {
            using (var connection = OpenWithSetup())
            {
                string asked = AddItem(connection, true);
                string plain = AddItem(connection, null);

                var provider = new TordeniaItemProvider(connection);
                using (var item = provider.GetBO(asked))
                    Assert.True(item.AskDiversion);
                // This item was added with a null flag; it must read back as false.
                using (var item = provider.GetBO(plain))
                    Assert.False(item.AskDiversion);
            }
        }

        [Fact]
        public void AskDiversionQuery_GivesTheFlagOfEachListedItem()
        {
            using (var connection = OpenWithSetup())
            {
                string asked = AddItem(connection, true);
                string plain = AddItem(connection, false);

                // Add throws on a repeated key, so each item code may appear only once in the
                // result.
                var flags = new Dictionary<string, string>();
                using (var rs = SboRecordsetHelper.RunQuery(LogProvider.GetLogger(typeof(QualaRexTests)),
                    SboCommands.GetAskDiversionsByItemCodes(new List<string> { asked, plain }, connection.DbTool), connection))
                {
                    // The loop walks the recordset from the first row until EoF.
                    for (rs.MoveFirst(); !rs.EoF; rs.MoveNext())
                        flags.Add(rs.GetTypedValue<string>("ItemCode"), rs.GetTypedValue<string>("U_TORDENIA_RS_ASK_DIVERSION"));
                }
                // The field holds text, so the flag comes back as "Y" for true and "N" for false;
                // the two dictionaries are compared by key and value, not by row order.
                Assert.Equal(new Dictionary<string, string> { { asked, "Y" }, { plain, "N" } }, flags);
            }
        }

        [Fact]
        public void RevisionNumbersProvider_KeepsTheDiversionNumberOfAPickListItem()
        {
            using (var connection = OpenWithSetup())
            {
                var provider = new TordeniaRevisionNumbersProvider(connection);
                // "RN" plus 10 hex digits keeps the code unique; the same value is also used as
                // Name.
                string code = "RN" + Guid.NewGuid().ToString("N").Substring(0, 10);
                using (var bo = provider.GetNewBO())
                {
                    bo.Code = code;
                    bo.Name = code;
                    bo.PickListDocEntry = 7;
                    bo.ItemCode = "ITEM1";
                    bo.DiversionNumber = "DV-0042";
                    InTransaction(connection, () => provider.AddBO(bo));
                }

                using (var bo = provider.GetBO(code))
                {
                    Assert.Equal(7, bo.PickListDocEntry);
                    Assert.Equal("ITEM1", bo.ItemCode);
                    Assert.Equal("DV-0042", bo.DiversionNumber);
                    // Canceled is never set before the add, so it must read back as false.
                    Assert.False(bo.Canceled);
                }
            }
        }
    }
}
