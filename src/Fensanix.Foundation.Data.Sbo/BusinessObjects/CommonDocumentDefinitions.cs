using Fensanix.Foundation.Core;
using Fensanix.Foundation.Data.Common.DataContainers.Dtos;
using Fensanix.Foundation.Data.DbClient.DbQueryBuilder;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Dtos;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Document status
    /// </summary>
    public enum SboDocStatus { Close = (int)BoDocumentStatus.bost_Close //! Closed
        , Open = (int)BoDocumentStatus.bost_Open    //! Open (default)
    }

    /// <summary>
    /// line status for document line
    /// </summary>
    public enum TordeniaDocumentLineStatus { Open = 1, Closed = 2 }

    /// <summary>
    /// document status for document
    /// </summary>
    public enum TordeniaDocumentStatus { Open = 1, Closed = 2 }


}
