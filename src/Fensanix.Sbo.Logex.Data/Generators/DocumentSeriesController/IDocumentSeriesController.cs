/*
 * Declares a document series lookup keyed by parameters, object type and first item code.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.DocumentSeriesController
{
    public interface IDocumentSeriesController
    {
        TordeniaDbConnection Connection { set; }

        /// <summary>
        /// The result is nullable, so callers must handle a result with no value.
        /// </summary>
        int? GetDocumentSeries(TordeniaDictionary<string, TordeniaParameterValue> parameters, string objectType, string firstItemCode);
    }
}
