using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    /// <summary>
    /// Base of the pick list proposal helpers: a provider that works on the connection it is given.
    /// </summary>
    public abstract class PickListProposalHelperBase : SboProvider
    {
        protected PickListProposalHelperBase()
        {
        }

        protected PickListProposalHelperBase(TordeniaDbConnection conn)
            : base(conn)
        {
        }
    }
}
