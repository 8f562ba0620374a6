#region UsedNamespaces

using System.Reflection;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;

#endregion UsedNamespaces

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for downloading and uploading attachments.
    /// </summary>
    public class SboAttachmentProvider : SboProvider
    {
        #region logging
        /// <summary>
        /// Attachment provider. It accepts only an SboConnection.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SboAttachmentProvider(SboConnection conn)
        {
            this.Connection = conn;
        }
        #endregion

        #region methods
        /// <summary>
        /// Checks the type of the connection object.
        /// </summary>
        protected override void ValidateConnectionType()
        {
            // The base checks run first. After that, the connection must be an SboConnection.
            base.ValidateConnectionType();

            Validate.IsOfType(this.Connection, "Connection", typeof(SboConnection));
        }
        #endregion
    }
}
