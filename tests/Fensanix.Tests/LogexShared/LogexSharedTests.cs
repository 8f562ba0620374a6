/*
 * Checks request and data objects shared by the two product lines: paging validation,
 * DataAnnotations rules, and how Json.NET reads and writes them. Each test builds an object
 * directly or deserializes short JSON. It then either validates through Invalid or inspects
 * members and serialized text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using Fensanix.Sbo.Logex.Shared.Enums;
using Newtonsoft.Json;
using Xunit;
using Garratec = Fensanix.Sbo.Garratec.Shared.DataObjects;

namespace Fensanix.Tests.LogexShared
{
    public class LogexSharedTests
    {
        /// <summary>
        /// Runs every annotation on every property (the last argument) and returns the member names
        /// of all failures. An empty list means valid, and a name appears twice if two rules fail
        /// on one member.
        /// </summary>
        static List<string> Invalid(object o)
        {
            var results = new List<ValidationResult>();
            Validator.TryValidateObject(o, new ValidationContext(o), results, true);
            return results.SelectMany(r => r.MemberNames).ToList();
        }

        /// <summary>
        /// Each row gives offset, limit and the word the exception message must start with, or null
        /// when the window is valid. Both missing and 0 with 50 pass; a limit without an offset, an
        /// offset without a limit, a negative offset and a zero limit fail.
        /// </summary>
        [Theory]
        [InlineData(null, null, null)]
        [InlineData(0, 50, null)]
        [InlineData(10, null, "Limit")]
        [InlineData(null, 10, "Offset")]
        [InlineData(-1, 10, "Offset")]
        [InlineData(0, 0, "Limit")]
        public void PagingWindowIsCheckedInBothRequestBases(int? offset, int? limit, string failing)
        {
            var logex = new GetMoveOrderHeadersParams { Offset = offset, Limit = limit };
            var garratec = new Garratec.PickListRequest { Offset = offset, Limit = limit };
            // The same window runs through both request bases, so each row also asserts that the
            // two implementations agree.
            foreach (Action validate in new Action[] { logex.ValidatePagingParameters, garratec.ValidatePagingParameters })
            {
                // Record.Exception returns null when the call does not throw, which is what the
                // valid rows assert.
                var ex = Record.Exception(validate);
                if (failing == null)
                    Assert.Null(ex);
                else
                    Assert.StartsWith(failing, ex.Message);
            }
        }

        [Fact]
        public void SalesOrderValidatesThroughAnnotations()
        {
            var order = new AddSalesOrderParams { DocDueDate = DateTime.Today, CardCode = "C001" };
            Assert.Empty(Invalid(order));
            order.CardCode = "";
            // An empty card code makes CardCode the only failing member.
            Assert.Equal(new[] { "CardCode" }, Invalid(order));
        }

        [Fact]
        public void ReasonTreatsEmptyTextAsMissing()
        {
            var reason = new ReasonInfo { ReasonCode = "", ReasonFreeText = "damaged" };
            // The setter stores an empty string as null, which is what makes the Required rule on
            // the code fail.
            Assert.Null(reason.ReasonCode);
            Assert.Equal(new[] { "ReasonCode" }, Invalid(reason));
        }

        [Fact]
        public void MissingNullableKeyFailsRequiredButMissingIntDoesNot()
        {
            // An empty JSON object leaves the nullable key null, so Required fails on it.
            var toLuid = JsonConvert.DeserializeObject<MovePartialItemToLuidParams>("{}");
            Assert.Equal(new[] { "DestinationLogisticUnitIdentKey" }, Invalid(toLuid));

            var stockLine = JsonConvert.DeserializeObject<MovePartialStockLineWithBaseDocParams>(
                "{'DestinationLocationCode':'A1','MoveItemInfoForPartialStockLine':{}}");
            // The int key can never be null, so Required cannot fail on it, and the absent value
            // just stays 0.
            Assert.Empty(Invalid(stockLine));
            Assert.Equal(0, stockLine.InventoryKey);
        }

        [Fact]
        public void EnumsTravelAsNames()
        {
            var json = JsonConvert.SerializeObject(new PickListObject { DocStatus = DocumentStatus.Closed, PickListStatus = PickListStatus.ForcedClosed });
            Assert.Contains("\"DocStatus\":\"Closed\"", json);
            Assert.Contains("\"PickListStatus\":\"ForcedClosed\"", json);
            // Reading works by name too, both inside an object and for a bare enum value.
            Assert.Equal(PickListStatus.PartiallyPicked, JsonConvert.DeserializeObject<PickListObject>("{'PickListStatus':'PartiallyPicked'}").PickListStatus);
            Assert.Equal(MoveOrderType.PutAwayProduction, JsonConvert.DeserializeObject<MoveOrderType>("\"PutAwayProduction\""));
        }

        [Fact]
        public void UnnamedEnumValueTravelsAsNumberAndUnknownNameIsRejected()
        {
            // The combined flags have no name of their own, so the string converter writes the
            // number instead.
            Assert.Equal("3", JsonConvert.SerializeObject(MoveInOneTime.CannotBeMovedInOneTime | MoveInOneTime.CanBeInOneTime));
            // A name not defined in the enum makes deserialization throw instead of falling back
            // to a default.
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<DocumentLineStatus>("\"Cancelled\""));
        }

        [Fact]
        public void SalesOrderJsonFillsGetterOnlyMembersInPlace()
        {
            var order = JsonConvert.DeserializeObject<AddSalesOrderParams>(
                "{'CardCode':'C1','ShipTo':{'City':'Gent'},'Lines':[{'ItemCode':'I1','Quantity':2}],'UserFields':[{'Name':'U_X','Value':1}]}");
            // ManagedBP and BillTo are absent from the JSON, yet ManagedBP reads true and BillTo
            // is not null. Lines and UserFields are filled into the collections the object already
            // holds.
            Assert.True(order.ManagedBP);
            Assert.Equal("Gent", order.ShipTo.City);
            Assert.NotNull(order.BillTo);
            Assert.Equal("I1", Assert.Single(order.Lines).ItemCode);
            // Json.NET reads a JSON integer into an object-typed value as a long, hence 1L.
            Assert.Equal(1L, Assert.Single(order.UserFields).Value);

            var garratec = JsonConvert.DeserializeObject<Garratec.SboSalesOrderData>(
                "{'ManagedBP':false,'BillTo':{'GLN':'54'},'Lines':[{'ItemCode':'I2'}],'UserFields':{'U_Y':'v'}}");
            Assert.False(garratec.ManagedBP);
            Assert.Equal("54", garratec.BillTo.GLN);
            Assert.Equal("I2", Assert.Single(garratec.Lines).ItemCode);
            Assert.Equal("v", garratec.UserFields["U_Y"]);
        }

        [Fact]
        public void GoodsReceiptLineDefaultsQuantityPerUomToOne()
        {
            var line = JsonConvert.DeserializeObject<LogisticUnitItemGoodReceipt>("{'ItemCode':'I1','Quantity':10,'ListOfPackagingTypes':null}");
            // With no QuantityPerUom in the JSON it is 1, and an explicit null list comes out
            // empty rather than null.
            Assert.Equal(1, line.QuantityPerUom);
            Assert.Empty(line.ListOfPackagingTypes);
            Assert.Empty(Invalid(line));
        }
    }
}
