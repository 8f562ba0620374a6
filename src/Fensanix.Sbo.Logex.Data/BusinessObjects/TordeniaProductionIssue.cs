namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Production issue whose lines are typed as TordeniaProductionIssueLine.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaProductionIssueProvider), false)]

    public class TordeniaProductionIssue : SboProductionIssue<TordeniaProductionIssueLine> 
    {
        public TordeniaProductionIssue() { }
    }

}
