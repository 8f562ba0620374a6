/*
 * Checks that creating a contact employee on a supplier partner keeps the wrapper's contact count
 * equal to the DI object's own count, and leaves the card type unchanged.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.DataSbo
{
    [Collection("DataSbo")]
    public class SboBusinessPartnerTests
    {
        private class WrappedPartner : SboBusinessPartner
        {
            public WrappedPartner(IBusinessPartners bp) : base(bp) { }

            /// <summary>
            /// Reads the count straight from the wrapped DI object rather than through the
            /// wrapper's own counting.
            /// </summary>
            public int DiContactCount => SboObject.ContactEmployees.Count;
        }

        [Fact]
        public void AddedContactEmployeeCountsAsTheDiObjectDoes()
        {
            var bp = new WrappedPartner((IBusinessPartners)new Company().GetBusinessObject(BoObjectTypes.oBusinessPartners));
            bp.CardType = SboCardType.Supplier;

            new SboContactEmployee(bp);

            Assert.Equal(bp.DiContactCount, bp.ContactEmployeesCount);
            Assert.Equal(SboCardType.Supplier, bp.CardType);
        }
    }
}
