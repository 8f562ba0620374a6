#region UsedNamespaces

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboSalesCreditNote BO.
    /// </summary>
    public class SboSalesCreditNoteProvider : Generics.SboSalesCreditNoteProvider<SboSalesCreditNote, SboSalesCreditNoteLine>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboSalesCreditNoteProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">Database connection to database with SboSalesCreditNote object.</param>
        public SboSalesCreditNoteProvider(SboConnection conn)
        {
            // Binds the generic sales credit note provider to its header and line types.
            this.Connection = conn;
        }
        #endregion
    }
}
