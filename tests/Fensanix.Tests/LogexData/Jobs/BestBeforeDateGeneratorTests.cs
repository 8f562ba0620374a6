/*
 * Tests the settings of the two best-before date generators as they read them from a parameter
 * set, and the expiry-term queries they rely on. A setting that is missing from the set keeps the
 * generator's default, and a code listed in the set is read as true.
 */
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;
using Xunit;

namespace Fensanix.Tests.LogexData.Jobs
{
    // DefaultBestBeforeDateGenerator and BestBeforeDateReceptionGenerator: their settings and the expiry terms they read.
    public class BestBeforeDateGeneratorTests
    {
        /// <summary>
        /// Builds a parameter set in which each given code is set to true and every other code is
        /// missing.
        /// </summary>
        private static TordeniaDictionary<string, TordeniaParameterValue> Parameters(params string[] trueCodes)
        {
            var parameters = new TordeniaDictionary<string, TordeniaParameterValue>();
            foreach (string code in trueCodes)
                parameters.Add(code, new TordeniaParameterValue(code, null, true));
            return parameters;
        }

        [Fact]
        public void ProductionSettingsAreOffUnlessSetWhileReceptionLetsTheUserChangeTheDateByDefault()
        {
            var production = new DefaultBestBeforeDateGenerator();
            // An empty set leaves all four production settings false.
            production.GetGeneratorParameters(Parameters(), out bool userChange, out bool duringProduction, out bool saveOnOrder, out bool everyReceipt);
            Assert.False(userChange || duringProduction || saveOnOrder || everyReceipt);

            // The settings come in under the generator's own extension codes.
            production.GetGeneratorParameters(Parameters(DefaultBestBeforeDateGenerator.IDs.ExtParamGenerateOnEveryReceipt, DefaultBestBeforeDateGenerator.IDs.ExtParamOnChangeSaveOnProductionOrder),
                out userChange, out duringProduction, out saveOnOrder, out everyReceipt);
            // Only the two codes passed are switched on; the other two stay false.
            Assert.True(everyReceipt && saveOnOrder);
            Assert.False(userChange || duringProduction);

            var reception = new BestBeforeDateReceptionGenerator();
            // Unlike production, reception reports the user may change the date even when no
            // parameter is set.
            Assert.True(reception.GetGeneratorParameters(Parameters(), out bool receptionUserChange));
            Assert.True(receptionUserChange);
            // Calculating from the manufacturing date stays off unless its code is present.
            Assert.False(reception.CheckIfAllowToCalculateBasedOnManufacturingDate(Parameters()));
            Assert.True(reception.CheckIfAllowToCalculateBasedOnManufacturingDate(Parameters(BestBeforeDateReceptionGenerator.IDs.ExtParamAllowToCalculateBasedOnManufacturingDate)));
        }

        [Fact]
        public void ExpiryTermsAreTakenFromTheItemsProductionOrReceptionDefinition()
        {
            DbTool hana = new HanaTool(null, CultureInfo.InvariantCulture);
            // The production query method is not public, so it is looked up and invoked through
            // reflection.
            MethodInfo productionQuery = typeof(SboCommands).GetMethod("GetQueryGetExpiryDefinitionForProduction", BindingFlags.Static | BindingFlags.NonPublic);
            // The item code contains an apostrophe so the test can check quoting: "I'1" must end
            // up as N'I''1'.
            string production = (string)productionQuery.Invoke(null, new object[] { "I'1", hana });
            string reception = SboCommands.GetExpiryDefinitionForReception("I'1", hana);

            // Both queries share the defaulting of missing expiry fields and the item filter; they
            // differ only in which item field they join on.
            foreach (string query in new[] { production, reception })
            {
                // Missing parts count as nothing to add and no end-of-month.
                Assert.Contains("(\"@TORDENIA_EXDE\".\"U_TORDENIA_DAYS\",0) AS \"U_TORDENIA_DAYS\"", query);
                Assert.Contains("(\"@TORDENIA_EXDE\".\"U_TORDENIA_ENDM\",'N') AS \"U_TORDENIA_ENDM\"", query);
                Assert.EndsWith("\"ItemCode\" = N'I''1'", query);
            }
            Assert.Contains("\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"U_TORDENIA_EXDP\" = \"@TORDENIA_EXDE\".\"Code\"", production);
            Assert.Contains("\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"U_TORDENIA_EXDR\" = \"@TORDENIA_EXDE\".\"Code\"", reception);
        }
    }
}
