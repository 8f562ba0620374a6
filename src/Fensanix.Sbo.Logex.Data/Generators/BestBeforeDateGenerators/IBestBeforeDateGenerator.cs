/*
 * Contract for computing best-before dates for production and disassembly orders, each identified
 * by document entry, and for an item alone. The three generators return a nullable DateTime, so
 * null is a possible answer, and each reports through an out flag whether the user may change it.
 * GetGeneratorParameters returns a bool plus four out flags.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators
{
    public interface IBestBeforeDateGenerator
    {
        DateTime? GenerateBestBeforeDateForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange);

        DateTime? GenerateBestBeforeDateForDisassembly(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, string itemCode, out bool isUserAllowedToChange);

        /// <summary>
        /// Unlike the other generators, this one takes no parameter dictionary, only an item code.
        /// </summary>
        DateTime? GenerateProductionBestBeforeDate(string itemCode, out bool isUserAllowedToChange);

        bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder,out bool generateBBDOnEveryReceipt);
        TordeniaDbConnection Connection { set; }
    }
}
