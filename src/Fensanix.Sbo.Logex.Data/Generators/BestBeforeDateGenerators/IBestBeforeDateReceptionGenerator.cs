/*
 * Contract for a reception best-before date from parameters, an item code and an optional base
 * date, where the nullable return allows no date. CheckIfAllowToCalculateBasedOnManufacturingDate
 * gives a yes-or-no answer from the parameters alone, and Connection is set-only.
 */
using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators
{
    public interface IBestBeforeDateReceptionGenerator
    {
        DateTime? GenerateReceptionBestBeforeDate(TordeniaDictionary<string, TordeniaParameterValue> parameters, string itemCode, DateTime? baseDate, out bool isUserAllowedToChange);

        bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters,out bool isUserAllowedToChange);
        TordeniaDbConnection Connection { set; }

        bool CheckIfAllowToCalculateBasedOnManufacturingDate(TordeniaDictionary<string, TordeniaParameterValue> parameters);
    
    }
}
