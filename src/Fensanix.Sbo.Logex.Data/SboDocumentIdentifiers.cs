using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Object type codes the pick list controller writes as base type of the documents it makes;
    /// each stands for the code of the same object in <see cref="TordeniaObjectTypes"/>.
    /// </summary>
    public static class SboDocumentIdentifiers
    {
        public const string TORDENIA_PLHE = TordeniaObjectTypes.TordeniaPickList;
    }
}
