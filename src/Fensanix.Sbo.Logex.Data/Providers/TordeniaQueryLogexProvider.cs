using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Query provider for SBO
    /// </summary>
    public class TordeniaQueryLogexProvider : TordeniaQueryProvider
    {
        #region constructors
        /// <summary>
        /// Basic constructor.
        /// </summary>
        public TordeniaQueryLogexProvider() : base()
        {
        }



        #endregion
    }
}
