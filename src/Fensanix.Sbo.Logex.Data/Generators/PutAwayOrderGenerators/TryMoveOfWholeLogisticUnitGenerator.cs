/*
 * Implements the put-away order generator contract by passing a purchase delivery note to the
 * shared whole-logistic-unit move-order routine in PutAwayGeneratorBase. It forwards this
 * provider's connection, the note's document entry tagged as a purchase delivery note, and every
 * caller argument unchanged, with the final flag fixed to false. Set the connection before calling
 * the method.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayOrderGenerators
{
    using System;
    using System.Reflection;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Sbo.Logex.Data.Generators.PutAwayGenerator;

    public class TryMoveOfWholeLogisticUnitGenerator : SboProvider, IPutAwayOrderGenerator
    {
        public TryMoveOfWholeLogisticUnitGenerator()
        {
        }

        public TryMoveOfWholeLogisticUnitGenerator(SboConnection conn)
        {
            Connection = conn;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        public void GeneratePutAwayOrdersUsingPurchaseDeliveryNote(int purchaseDeliveryNoteDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
        {
            // Same call as in the Always variant except that the last argument is false; what that
            // flag changes is decided inside PutAwayGeneratorBase.
            PutAwayGeneratorBase.GenerateMoveOrderForWholeLogisticUnit(Connection, purchaseDeliveryNoteDocEntry, SboLinkDocumentType.PurchaseDeliveryNote, priority, dueDate, checkForExisting, currentLocation, false);
        }
    }
}
