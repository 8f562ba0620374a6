using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PutAwayGenerator;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Generators.PutAwayReceiveFromWhsGenerator
{
    /// <summary>
    /// Provides methods for putaway receive from warehouse generator functionality.
    /// </summary>
    public class PutAwayReceiveFromWhsGenerator : SboProvider, IPutAwayReceiveFromWhsGenerator
    {
        #region Fields
        /// <summary>
        /// A static instance of the logger that will write logs to a file.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PutAwayReceiveFromWhsGenerator class.
        /// </summary>
        public PutAwayReceiveFromWhsGenerator() { }

        /// <summary>
        /// Initializes a new instance of the PutAwayReceiveFromWhsGenerator class.
        /// </summary>
        /// <param name="conn">Holds a connection to the database.</param>
        public PutAwayReceiveFromWhsGenerator(SboConnection conn) { this.Connection = conn; }
        #endregion

        #region Methods
        /// <summary>
        /// Generates move orders for the put away of a stock transfer received from another warehouse.
        /// </summary>
        /// <param name="parameters">Extension parameters.</param>
        /// <param name="stockTransferDocEntry">Document entry of the stock transfer.</param>
        /// <param name="priority">Priority of the move orders.</param>
        /// <param name="dueDate">Due date of the move orders.</param>
        /// <param name="checkForExisting">Indicates whether existing move orders are checked.</param>
        /// <param name="currentLocation">Current location of the goods.</param>
        public void GeneratePutAwayForReceiveFromWhs(TordeniaDictionary<string, TordeniaParameterValue> parameters, int stockTransferDocEntry, int priority, DateTime? dueDate, bool checkForExisting, string currentLocation)
        {
            // The generation type parameter selects how move orders are made; any other value,
            // including a missing one, matches no case and no move orders are generated.
            switch (TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PA-MOT"))
            {
                case "GENERATE":
                    {
                        // The last argument false moves every logistic unit on the stock transfer,
                        // not only full pallets.
                        PutAwayGeneratorBase.GenerateMoveOrderForWholeLogisticUnit(base.Connection, stockTransferDocEntry, SboLinkDocumentType.StockTransfer, priority, dueDate, checkForExisting, currentLocation, false);
                    }
                    break;
                case "GENERATE_FULL_PALLETS":
                    {
                        // The last argument true limits generation to full pallets; everything
                        // else on the stock transfer stays where it is.
                        PutAwayGeneratorBase.GenerateMoveOrderForWholeLogisticUnit(base.Connection, stockTransferDocEntry, SboLinkDocumentType.StockTransfer, priority, dueDate, checkForExisting, currentLocation, true);
                    }
                    break;
            }
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Provides constants for identifying the extension properties.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// Contains an identifier for the extension code.
            /// </summary>
            public const String ExtCode = "DPARFWG";

            /// <summary>
            /// Contains an identifier for the extension parameter "Generation type".
            /// </summary>
            public const string ExtParamGerenrationType = ExtCode + ".PA-MOT";
        }

        /// <summary>
        /// Provides constants for identifying the extension groups.
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// Extension group identifier for general extension group.
            /// </summary>
            public const String General = "General";
        }
        #endregion
    }
}
