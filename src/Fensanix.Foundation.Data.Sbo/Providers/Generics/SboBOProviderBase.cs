using System.Reflection;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// The <see cref="SboBOProviderBase&lt;T&gt;"/> is the base class to be derived by every SBO BO provider except for BPs.
    /// </summary>
    /// <typeparam name="T">The derived <see cref="SboBusinessObject"/>.</typeparam>
    public abstract class SboBOProviderBase<T> : SboBOProvider<T>
        where T : SboBusinessObject
    {
        /// <summary>
        /// Instantiate the LogInternal class.
        /// </summary>
        private static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Sealed so that derived providers cannot replace the base connection check.
        /// </summary>
        protected sealed override void ValidateConnectionType()
        {
            base.ValidateConnectionType();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SboBOProviderBase&lt;T&gt;"/> class.
        /// </summary>
        protected SboBOProviderBase() : base() { }

        /// <summary>
        /// The key stays a string here; derived providers with numeric keys override this to
        /// convert it first.
        /// </summary>
        public override bool DoesBOExists(string key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(T), key);
        }
    }
}
