/*
 * For each of seven open-document types, the controller returns three strings chosen from the
 * parameters: an order-by string, a view name and a localization key. Connection is set-only.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController
{
    /// <summary>
    /// Route is the first member, so it is this enum's default value.
    /// </summary>
    public enum OpenDocumentsScreenDocumentType
    {
        Route,
        PickList,
        PickListProposal,
        MoveOrder,
        TordeniaSalesShipping,
        Container,
        WeighOrder
    }

    public interface IOpenDocumentsScreenController
    {        
        TordeniaDbConnection Connection { set; }

        string GetOrderBy(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            OpenDocumentsScreenDocumentType documentType);

        string GetViewName(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            OpenDocumentsScreenDocumentType documentType);

        string GetLocalizationKey(TordeniaDictionary<string, TordeniaParameterValue> parameters,
            OpenDocumentsScreenDocumentType documentType);
    }
}
