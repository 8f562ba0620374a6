/*
 * Base for the SAP Business One providers: it holds the database connection, re-validates the
 * connection's type on every assignment and exposes it as an SboConnection. It also keeps lists of
 * extension parameters and their valid values, which subclasses fill through the virtual Fill
 * methods and link through dependencies looked up by parameter code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public abstract class SboProvider : ISboProvider
    {
        /// <summary>
        /// Backing field for Connection. It is written before validation, so it holds the new value
        /// even when validation throws.
        /// </summary>
        private TordeniaDbConnection m_connection;

        #region members
        public TordeniaExtensionType ExtensionType;

        public TordeniaExtension Extension;

        public TordeniaProperty Property;

        /// <summary>
        /// Collection of all available parameters
        /// </summary>
        public List<TordeniaExtensionParameter> ExtensionParameters =
            new List<TordeniaExtensionParameter>();

        /// <summary>
        /// Collection of all available valid values for ExtensionParameters
        /// </summary>
        public List<TordeniaParameterValidValues> ParameterValidValues =
            new List<TordeniaParameterValidValues>();
        #endregion

        protected SboProvider()
        {
        }

        /// <summary>
        /// Sets Connection (and so checks its type).
        /// </summary>
        protected SboProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Hook for subclasses to reject unsuitable connections. The base version accepts any
        /// connection, including null.
        /// </summary>
        protected virtual void ValidateConnectionType()
        {
        }

        public TordeniaDbConnection Connection
        {
            get
            {
                return m_connection;
            }
            set
            {
                m_connection = value;
                try
                {
                    this.ValidateConnectionType();
                }
                catch (Exception ex)
                {
                    // Keeps the original failure as the inner exception and names the runtime
                    // subclass, not SboProvider.
                    throw new FensanixException("ValidateConnectionType() failed for " + GetType().FullName, ex);
                }
            }
        }

        public SboConnection SboConnection
        {
            get
            {
                // Prefers the connection itself when it is an SboConnection, then its
                // SecondaryConnection. The last fallback casts the connection itself and throws
                // InvalidCastException if it is not one. Connection must be set before this is
                // read.
                return (SboConnection)((m_connection as SboConnection)
                        ?? m_connection.SecondaryConnection ?? m_connection);
            }
        }

        /// <summary>
        /// Follows InnerException recursively to the innermost exception; for example, an exception
        /// wrapping one with message "inner" returns "inner".
        /// </summary>
        protected static string GetErrorMessage(Exception ex)
        {
            if (ex.InnerException == null)
            {
                return ex.Message;
            }
            return GetErrorMessage(ex.InnerException);
        }

        /// <summary>
        /// Uses the first parameter whose Code matches, so ExtensionParameters must already contain
        /// it, normally after FillExtensionParameters. Otherwise a plain Exception is thrown.
        /// </summary>
        protected void AddExtensionParameterDependency(string extensionParameterCode, string triggerValue, string requiredExtensionParameterCode, string requiredExtensionParameterValue)
        {
            TordeniaExtensionParameter extensionParameter = ExtensionParameters.FirstOrDefault(x => x.Code == extensionParameterCode);
            if (extensionParameter != null)
            {
                extensionParameter.Dependencies.Add(new ExtensionParameterDependency(triggerValue, requiredExtensionParameterCode, requiredExtensionParameterValue));
            }
            else
            {
                throw new Exception($"TordeniaExtensionParameter with code '{extensionParameterCode}' doesn't exist in {nameof(ExtensionParameters)} list.");
            }
         
        }

        protected virtual void FillExtensionParameterProperties()
        {
        }

        protected virtual void FillExtensionParameters()
        {
        }

        protected virtual void FillParameterValidValues()
        {
        }
    }
}
