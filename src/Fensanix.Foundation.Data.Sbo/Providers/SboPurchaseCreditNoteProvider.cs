#region UsedNamespaces

using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Type-specific provider class for SboPurchaseCreditNote BO.
    /// </summary>
    public class SboPurchaseCreditNoteProvider : Generics.SboPurchaseCreditNoteProvider<SboPurchaseCreditNote, SboPurchaseCreditNoteLine>
    {
        #region constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SboPurchaseCreditNoteProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">Database connection to database with SboPurchaseCreditNote object.</param>
        public SboPurchaseCreditNoteProvider(SboConnection conn)
        {
            // Binds the generic purchase credit note provider to its header and line types.
            this.Connection = conn;
        }
        #endregion
    }
}
