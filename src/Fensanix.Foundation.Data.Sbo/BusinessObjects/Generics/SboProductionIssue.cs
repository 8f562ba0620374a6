using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Generic SboProductionIssue.
    /// </summary>
    [SboObjectType(SboObjectType.oInventoryGenExit)]
	[SboTableDefinitionAttribute("OIGE")]
    public abstract class SboProductionIssue<T> : SboDocument<T> where T : SboProductionIssueLine, new()
    {
        #region Constructors
        /// <summary>
        /// Creates an instance of <see cref="SboProductionIssue{T}"/>.
        /// </summary>
        protected SboProductionIssue()
        { }
        #endregion
    }
}
