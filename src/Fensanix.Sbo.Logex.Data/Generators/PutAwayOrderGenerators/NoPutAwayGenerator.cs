/*
 * Satisfies the put-away order generator contract while producing nothing: the generate method
 * returns at once, so choosing this generator leaves a purchase delivery note without put-away
 * orders. The constructors only store an optional connection, which no shown member reads.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayOrderGenerators
{
    using System;
    using System.Reflection;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Diagnostics;

    public class NoPutAwayGenerator : SboProvider, IPutAwayOrderGenerator
    {
        public NoPutAwayGenerator()
        {
        }

        public NoPutAwayGenerator(SboConnection conn)
        {
            Connection = conn;
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }

        /// <summary>
        /// All five arguments are ignored, including checkForExisting, so no lookup of existing
        /// orders happens either.
        /// </summary>
        public void GeneratePutAwayOrdersUsingPurchaseDeliveryNote(int purchaseDeliveryNoteDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
        {
            return; //do nothing
        }
    }
}
