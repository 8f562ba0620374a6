using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Batch numbers and best-before dates for what a production order produces, made by the
    /// generators set on properties BATCHPC and BBDPRDGE.
    /// </summary>
    public partial class TordeniaGeneralProvider
    {
        /// <summary>
        /// The best-before date for the product of the order; null when no generator is set or it
        /// gives none.
        /// </summary>
        public DateTime? GenerateBestBeforeDateForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            TordeniaDictionary<string, TordeniaParameterValue> parameters;
            var generator = this.GetProductionGenerator("BBDPRDGE", out parameters) as IBestBeforeDateGenerator;
            if (generator == null)
            {
                return null;
            }

            generator.Connection = this.Connection;
            return generator.GenerateBestBeforeDateForProduction(parameters, productionOrderDocEntry, out isUserAllowedToChange);
        }

        /// <summary>
        /// The batch number for the product of the order; null when no generator is set or it gives
        /// none.
        /// </summary>
        public string GenerateBatchNumberForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            TordeniaDictionary<string, TordeniaParameterValue> parameters;
            var generator = this.GetProductionGenerator("BATCHPC", out parameters) as IBatchNumberGeneratorProduction;
            if (generator == null)
            {
                return null;
            }

            generator.Connection = this.Connection;
            return generator.GenerateBatchNumberForProduction(parameters, productionOrderDocEntry, out isUserAllowedToChange);
        }

        /// <summary>
        /// Batch number and best-before date for the product of the order, with what the generators
        /// allow the user to change and what is to be saved on the order.
        /// </summary>
        public GeneratedBatchAndBestBeforeDateInfo GetBatchAndBestBeforeDateForProduction(int productionOrderDocEntry)
        {
            var info = new GeneratedBatchAndBestBeforeDateInfo();
            bool isUserAllowedToChange;
            bool isUserAllowedToChangeDuringProduction;
            bool saveOnProductionOrder;

            TordeniaDictionary<string, TordeniaParameterValue> parameters;
            var batchNumberGenerator = this.GetProductionGenerator("BATCHPC", out parameters) as IBatchNumberGeneratorProduction;
            if (batchNumberGenerator != null)
            {
                batchNumberGenerator.Connection = this.Connection;
                info.BatchNumber = batchNumberGenerator.GenerateBatchNumberForProduction(parameters, productionOrderDocEntry, out isUserAllowedToChange);
                info.IsUserAllowedToChangeBatchNumber = isUserAllowedToChange;
                info.HasBatchNumber = !string.IsNullOrEmpty(info.BatchNumber);
                batchNumberGenerator.GetGeneratorParameters(parameters, out isUserAllowedToChange, out isUserAllowedToChangeDuringProduction, out saveOnProductionOrder);
                info.SaveBatchNumberOnProductionOrder = saveOnProductionOrder;
            }

            var bestBeforeDateGenerator = this.GetProductionGenerator("BBDPRDGE", out parameters) as IBestBeforeDateGenerator;
            if (bestBeforeDateGenerator != null)
            {
                bool generateBBDOnEveryReceipt;
                bestBeforeDateGenerator.Connection = this.Connection;
                info.BestBeforeDate = bestBeforeDateGenerator.GenerateBestBeforeDateForProduction(parameters, productionOrderDocEntry, out isUserAllowedToChange);
                info.IsUserAllowedToChangeBestBeforeDate = isUserAllowedToChange;
                info.HasBestBeforeDate = info.BestBeforeDate.HasValue;
                bestBeforeDateGenerator.GetGeneratorParameters(parameters, out isUserAllowedToChange, out isUserAllowedToChangeDuringProduction, out saveOnProductionOrder, out generateBBDOnEveryReceipt);
                info.SaveBestBeforeDateOnProductionOrder = saveOnProductionOrder;
                info.GenerateBBDOnEveryReceipt = generateBBDOnEveryReceipt;
            }

            return info;
        }

        /// <summary>
        /// A new instance of the generator set on the property, with the property's parameters;
        /// null when the property, its extension or its type is missing.
        /// </summary>
        private object GetProductionGenerator(string propertyCode, out TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            parameters = null;
            TordeniaProperty property = new TordeniaPropertyProvider(this.Connection).GetBO(propertyCode);
            if (property == null || string.IsNullOrEmpty(property.ExtensionCode))
            {
                return null;
            }

            using (TordeniaExtension extension = new TordeniaExtensionProvider(this.Connection).GetBO(property.ExtensionCode))
            {
                if (extension == null)
                {
                    return null;
                }

                Type generatorType = TypeResolver.GetType(extension.Type);
                if (generatorType == null)
                {
                    s_log.ErrorFormat("GetProductionGenerator - The generator of type '{0}' set on property '{1}' can NOT be found.", extension.Type, propertyCode);
                    return null;
                }

                parameters = new TordeniaParameterValueProvider(this.Connection).GetParameterValuesAsDictionary(propertyCode, true, true, true, true);
                return Activator.CreateInstance(generatorType);
            }
        }
    }
}
