/*
 * Ties an attachment provider to an SboConnection and narrows the connection check: the base
 * validation runs first, then the held Connection must be an SboConnection.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboAttachmentProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public SboAttachmentProvider(SboConnection conn)
            : base() 
        {
            Connection = conn ;
        }


        protected override void ValidateConnectionType() 
        {
            base.ValidateConnectionType();
            // Runs after the base check, so a connection must pass both.
            Validate.IsOfType(Connection, "Connection", typeof(SboConnection));
        }
    }
}
