/*
 * Contract for the same three lookups as the open-documents screen contract: an order-by string, a
 * view name and a localization key. Here they are chosen by one of three proposal-manager options.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController
{
    /// <summary>
    /// Sales is the first member, so it is this enum's default value.
    /// </summary>
    public enum PicklistProposalManagerOptions
    {
        Sales,
        Transfer,
        Production
    }

    public interface IPicklistProposalManagerController
    {
        TordeniaDbConnection Connection { set; }

        string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            PicklistProposalManagerOptions option);

        string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            PicklistProposalManagerOptions option);

        string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            PicklistProposalManagerOptions option);
    }
}
