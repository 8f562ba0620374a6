/*
 * Turns a purchase document line into a reception batch number by handing the work to a
 * configurable generator class. The company properties point, through their extension codes and
 * extension records, to generator type names. These are resolved once and kept in static fields,
 * so every provider instance and connection in the process shares them. A generation call first
 * makes sure both types are loaded. It then creates the selected generator, gives it this
 * provider's connection and the parameter values stored under the same property code, and returns
 * the generator's result unchanged.
 */
using System;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaBatchNumberReceptionProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Generator types are cached per extension code for the whole process; ClearCache resets
        /// them so changed configuration is reread.
        /// </summary>
        private static readonly TordeniaDictionary<string,Type> s_batchNumberGeneratorReceptionTypes =
            new TordeniaDictionary<string,Type>();
        /// <summary>
        /// Set only by LoadCompanyBatchNumberGeneratorsReception and reset by ClearCache; the
        /// second field below follows the same rule for the second generator.
        /// </summary>
        static Type s_companyBatchNumber1GeneratorReceptionType;
        static Type s_companyBatchNumber2GeneratorReceptionType;

        public TordeniaBatchNumberReceptionProvider()
        {
        }
        /// <summary>
        /// Every helper provider this class creates reuses Connection, so an instance made with the
        /// parameterless constructor needs Connection assigned before it generates anything.
        /// </summary>
        public TordeniaBatchNumberReceptionProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// The fields are static, so clearing from any instance forces every instance to reload on
        /// its next generation call.
        /// </summary>
        public void ClearCache()
        {
            s_batchNumberGeneratorReceptionTypes.Clear();
            s_companyBatchNumber1GeneratorReceptionType = null;
            s_companyBatchNumber2GeneratorReceptionType = null;
        }

        /// <summary>
        /// A property without an extension code falls back to the EMBAGEN generator.
        /// </summary>
        private static string GetBatchNumberReceptionCode(string code)
        {
            return code ?? "EMBAGEN";
        }
        /// <summary>
        /// Both reception generators are always loaded together, reading properties BATCH1RC and
        /// BATCH2RC.
        /// </summary>
        private void LoadCompanyBatchNumberGeneratorsReception()
        {
            var propertyProvider = new TordeniaPropertyProvider(Connection);
            var bObj = propertyProvider.GetBO("BATCH1RC");
            var bObj2 = propertyProvider.GetBO("BATCH2RC");

            s_companyBatchNumber1GeneratorReceptionType = GetBatchNumberGeneratorType(GetBatchNumberReceptionCode(bObj.ExtensionCode));
            s_companyBatchNumber2GeneratorReceptionType = GetBatchNumberGeneratorType(GetBatchNumberReceptionCode(bObj2.ExtensionCode));
        }
        /// <summary>
        /// Looks up the cache first and reads the extension record only on a miss. For example, a
        /// property with no extension code maps to "EMBAGEN". The first call reads that record,
        /// resolves its type name and stores it under "EMBAGEN". Later calls, including the lookup
        /// for the other property if it also maps there, return it without a query.
        /// </summary>
        private Type GetBatchNumberGeneratorType(string code)
        {
            Type type;

            if (!s_batchNumberGeneratorReceptionTypes.TryGetValue(code, out type))
            {
                var extenProvider = new TordeniaExtensionProvider(Connection);
                var prop = extenProvider.GetBO(code);
                if (prop == null)
                { 
                    // An extension code with no extension record fails the whole generation
                    // instead of falling back.
                    throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.ExtensionNotFoundWithCode(s_log, code));
                }

                // An unresolvable type name is cached as null too.
                type = TypeResolver.GetType(prop.Type, false);
                s_batchNumberGeneratorReceptionTypes.Add(code, type);
            }

            return type;
        }

        public GeneratedBatchNumberReception GenerateBatchNumber1ForReception(DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode)
        {
            return GenerateBatchNumberForReception(true, purchaseDocRef, lineNum, itemCode, cardCode);
        }


        public GeneratedBatchNumberReception GenerateBatchNumber2ForReception(DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode)
        {
            return GenerateBatchNumberForReception(false, purchaseDocRef, lineNum, itemCode, cardCode);
        }

        /// <summary>
        /// The flag only chooses which cached type and which property code to use; loading and
        /// parameter lookup are otherwise identical for both generators.
        /// </summary>
        GeneratedBatchNumberReception GenerateBatchNumberForReception(bool useFirstBatchnumberGenerator, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode)
        {
            
            // Reloads when either cached type is null, so a cached null keeps causing reloads and
            // then fails at CreateInstance.
            if (s_companyBatchNumber1GeneratorReceptionType == null
                || s_companyBatchNumber2GeneratorReceptionType == null)
            {
                LoadCompanyBatchNumberGeneratorsReception();
            }
            Type type;
            string propCode;
            if (useFirstBatchnumberGenerator)
            {
                type = s_companyBatchNumber1GeneratorReceptionType;
                propCode = "BATCH1RC";
            }
            else
            {
                type = s_companyBatchNumber2GeneratorReceptionType;
                propCode = "BATCH2RC";
            }

            // A new generator instance is made for every batch number, so generators keep no state
            // between calls.
            IBatchNumberGeneratorReception generator = (IBatchNumberGeneratorReception)Activator.CreateInstance(type);
            // The connection is assigned before any generator method runs, so the generator works
            // through the same connection as this provider.
            generator.Connection = Connection;
            var parValueProvider = new TordeniaParameterValueProvider(Connection);
         
            // Parameter values are looked up by the same property code that selected the generator
            // type, so each generator gets its own configured parameters.
            var par = parValueProvider.GetParameterValuesAsDictionary(propCode, true, true, false, true);
            // The check skips building the format arguments when debug logging is off.
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat(
                    "Start generation of the reception batchnumber using the generator '{0}' for the purchaseDocRef '{1}', lineNum '{2}', itemCode '{3}', cardCode '{4}'"
                    , type.FullName, purchaseDocRef, lineNum, itemCode, cardCode);
            }

            // Batch number rules, numbering and any database access are left entirely to the
            // generator; this provider only logs and passes the result through.
            GeneratedBatchNumberReception batchNumberResponse = generator.GenerateBatchNumberForReception(par, purchaseDocRef, lineNum, itemCode, cardCode);
            if(s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("GenerateBatchNumberForReception - The batch number of type '{0}' returned '{1}' for batch number.", type.FullName, batchNumberResponse.BatchNumber);
            }
            return batchNumberResponse;
        }
    }
}
