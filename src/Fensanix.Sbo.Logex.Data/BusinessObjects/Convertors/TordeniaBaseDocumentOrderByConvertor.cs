using Fensanix.Foundation;
using TordeniaOrderBy = Fensanix.Sbo.Logex.Data.SearchParams.BaseDocumentOrderBy;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Tordenia base document order by convertor for UI to backed
    /// </summary>
    public static class TordeniaBaseDocumentOrderByConvertor
    {
        /// <summary>
        /// Gets the base document order by parameter.
        /// </summary>
        /// <param name="baseDocumentOrderByCode">The base document order by code.</param>
        /// <param name="defaultOrderBy">The default order by.</param>
        /// <returns>Base document order by parameter</returns>
        public static TordeniaOrderBy GetBaseDocumentOrderByParam(string baseDocumentOrderByCode, TordeniaOrderBy defaultOrderBy)
        {            
            // A null code throws. An empty or unknown code does not throw and falls back to the
            // default.
            Validate.IsNotNull(baseDocumentOrderByCode, "baseDocumentOrderByCode");           

            if (baseDocumentOrderByCode == "DocDueDate")
            {
                return TordeniaOrderBy.DocDueDate;
            }

            // Matching is case-sensitive, so this code has to be spelled "Docentry" exactly.
            // "DocEntry" returns the default.
            if (baseDocumentOrderByCode == "Docentry")
            {
                return TordeniaOrderBy.DocEntry;
            }

            if (baseDocumentOrderByCode == "LineDeliveryDate_DocEntry")
            {
                return TordeniaOrderBy.LineDeliveryDate_DocEntry;
            }

            // The caller decides the fallback, so an unrecognised code never raises an error.
            return defaultOrderBy;

        }

    }
}
