using System;
using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider that adds stock transfer documents.
    /// </summary>
    public interface ITordeniaStockTransferProvider
    {
        /// <summary>
        /// Gets/Sets the connection.
        /// </summary>
        TordeniaDbConnection Connection
        {
            // Must be set before AddBOXml is called so the document can be added through it.
            get;
            set;
        }

        /// <summary>
        /// Adds the document using its xml representation.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="documentLines">The document lines.</param>
        /// <param name="docObjectType">The object type of the document.</param>
        /// <param name="serializeBO">Serializes the business object.</param>
        /// <returns></returns>
        string AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, string docObjectType, Func<string> serializeBO);
    }
}
