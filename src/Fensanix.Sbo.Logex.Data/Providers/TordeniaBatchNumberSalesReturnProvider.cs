/*
 * Produces batch numbers for the sales return process through a generator class that is chosen by
 * configuration rather than compiled in. On first use, GenerateBatchNumberForSalesReturn reads the
 * "BATCHSRC" property. If that property has an extension code, GetBatchNumberGeneratorType looks
 * up the extension and resolves its type, and the result is kept in static fields shared by every
 * instance. Each call then creates a fresh generator, hands it the connection and the "BATCHSRC"
 * parameter values, and returns its result. ClearCache empties the static state so that the next
 * call reloads the configuration.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators;
using System;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for the methods to generate the batch numbers.
    /// </summary>
    public class TordeniaBatchNumberSalesReturnProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Resolved generator types keyed by extension code; being static, the cache is shared
        /// across all provider instances and connections until ClearCache runs.
        /// </summary>
        private static readonly TordeniaDictionary<string, Type> s_batchNumberGeneratorSalesReturnTypes = new TordeniaDictionary<string, Type>();
        /// <summary>
        /// Null means either not loaded yet or no extension configured; because the two cases look
        /// the same, a company without a generator re-reads the property on every call.
        /// </summary>
        private static Type s_companyBatchNumber1GeneratorSalesReturnType = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaBatchNumberSalesReturnProvider() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn">Connection to use with the provider.</param>
        public TordeniaBatchNumberSalesReturnProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Cleares the cache of the provider.
        /// </summary>
        public void ClearCache()
        {
            // Clearing both forces the next GenerateBatchNumberForSalesReturn to re-read
            // "BATCHSRC" and resolve the extension again.
            s_batchNumberGeneratorSalesReturnTypes.Clear();
            s_companyBatchNumber1GeneratorSalesReturnType = null;
        }

        /// <summary>
        /// Loads the extensions for the batchnumber generation.
        /// </summary>
        private void LoadCompanyBatchNumberGeneratorsSalesReturn()
        {
            TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(Connection);
            var salesReturnBatchSrcProperty = propertyProvider.GetBO("BATCHSRC");

            // A null or empty extension code leaves the type null, which later sends the caller
            // down the manual-entry path.
            if (!String.IsNullOrEmpty(salesReturnBatchSrcProperty.ExtensionCode))
            {
                s_companyBatchNumber1GeneratorSalesReturnType = GetBatchNumberGeneratorType(salesReturnBatchSrcProperty.ExtensionCode);
            }
        }

        /// <summary>
        /// Returns the type of the extension for the batchnumber generation for sales return process.
        /// </summary>
        /// <param name="code">Code of the extension.</param>
        private Type GetBatchNumberGeneratorType(string code)
        {
            Type type;
            // A code already in the cache skips the extension lookup and type resolution entirely.
            if (!s_batchNumberGeneratorSalesReturnTypes.TryGetValue(code, out type))
            {
                var tordeniaExtensionProvider = new TordeniaExtensionProvider(Connection);

                var extension = tordeniaExtensionProvider.GetBO(code);
                if (extension == null)
                {
                    // An unknown code throws and nothing is cached, so a later call with the same
                    // code queries the extension table again.
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionNotFoundWithCode(s_log, code));
                }

                type = TypeResolver.GetType(extension.Type, false);

                // Whatever TypeResolver returned is cached under the code, so later calls reuse it
                // without resolving again.
                s_batchNumberGeneratorSalesReturnTypes.Add(code, type);
            }
            return type;
        }

        /// <summary>
        /// Generates the next batch number for sales return process.
        /// </summary>
        /// <param name="itemCode">Code of the item.</param>
        /// <param name="cardCode">Code of the business partner.</param>
        public GeneratedBatchAndBestBeforeDateInfo GenerateBatchNumberForSalesReturn(bool useFirstBatchnumberGenerator, string itemCode, string cardCode)
        {

            // Lazy load: the property and extension are read only while no type is cached.
            if (s_companyBatchNumber1GeneratorSalesReturnType == null)
            {
                LoadCompanyBatchNumberGeneratorsSalesReturn();
            }
            GeneratedBatchAndBestBeforeDateInfo generatedBatchNumber;
            // Still null after loading means no generator is configured, so an empty result is
            // returned that lets the user type the batch number.
            if (s_companyBatchNumber1GeneratorSalesReturnType == null)
            {
                generatedBatchNumber = new GeneratedBatchAndBestBeforeDateInfo();
                generatedBatchNumber.IsUserAllowedToChangeBatchNumber = true;
                return generatedBatchNumber;
            }
            var generatorType = s_companyBatchNumber1GeneratorSalesReturnType;
            // The configured type must have a public parameterless constructor and implement
            // IBatchNumberGeneratorSalesReturn; otherwise Activator or the cast throws.
            var batchNumberGenerator = (IBatchNumberGeneratorSalesReturn)Activator.CreateInstance(generatorType);
            batchNumberGenerator.Connection = Connection;
            // Parameter values are read on every call, not cached, so changes to "BATCHSRC"
            // parameters take effect without ClearCache.
            var properties = new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("BATCHSRC", true, false, false, true);

            if (s_log.IsDebugEnabled) { s_log.DebugFormat("Start generation of the sales return batchnumber using the generator '{0}' for itemCode '{1}', cardCode '{2}'", generatorType.FullName, itemCode, cardCode); }
            generatedBatchNumber = batchNumberGenerator.GenerateBatchNumberForSalesReturn(properties, itemCode, cardCode);
            if (s_log.IsDebugEnabled) { s_log.DebugFormat("GenerateBatchNumberForSalesReturn - The batch number of type '{0}' returned '{1}' for batch number.", generatorType.FullName, generatedBatchNumber.BatchNumber); }
            return generatedBatchNumber;
        }
    }
}
