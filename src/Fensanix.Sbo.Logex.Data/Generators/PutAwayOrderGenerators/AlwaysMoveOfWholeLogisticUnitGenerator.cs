/*
 * Implements the put-away order generator contract by passing a purchase delivery note straight to
 * the shared whole-logistic-unit move-order routine in PutAwayGeneratorBase. It forwards this
 * provider's connection, the note's document entry tagged as a purchase delivery note, and every
 * caller argument unchanged, with the final flag fixed to true. Set the connection through the
 * second constructor or otherwise before calling the method.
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


    public class AlwaysMoveOfWholeLogisticUnitGenerator : SboProvider, IPutAwayOrderGenerator
    {
        public AlwaysMoveOfWholeLogisticUnitGenerator()
        {
        }

        /// <summary>
        /// Stores the connection that the generate method later hands to the shared routine.
        /// </summary>
        public AlwaysMoveOfWholeLogisticUnitGenerator(SboConnection conn)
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
            // Differs from the Try variant's call only in the last argument, which is true here.
            PutAwayGeneratorBase.GenerateMoveOrderForWholeLogisticUnit(Connection, purchaseDeliveryNoteDocEntry, SboLinkDocumentType.PurchaseDeliveryNote, priority, dueDate, checkForExisting, currentLocation, true);
        }
    }
}
