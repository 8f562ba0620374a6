/*
 * Groups two settable collections, document references and integer logistic unit values, with no
 * behavior.
 */
using System.Collections.ObjectModel;

 namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    public class CreatedPurchaseDeliveries
    {
        /// <summary>
        /// Neither collection is initialized here, so both stay null until assigned.
        /// </summary>
        public Collection<DocumentRef> DocumentReferences { get; set; }
        public Collection<int> LogisticUnits { get; set; }
    }
}
