using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Reflection;
using System.Globalization;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// The abstract <see cref="TordeniaDataInternalKeyProvider&lt;T&gt;"/> class defines the base class for all native add-on data providers which define all basic functionality corresponding to getting, adding and updating an SboDataInternalKey type object.
    /// </summary>
    /// <typeparam name="T">The type of business object managed by the provider. This type must inherit from the SboDataInternalKey class.</typeparam>
    public abstract class TordeniaDataInternalKeyProvider<T> : TordeniaBOProviderInternalDb<T>
        where T : TordeniaDataInternalKey, new()
    {
        /// <summary>
        /// Instantiate the LogInternal class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates a new instance of the <see cref="TordeniaDataInternalKeyProvider&lt;T&gt;"/> class.
        /// </summary>		
        protected TordeniaDataInternalKeyProvider() : base() { }

        protected TordeniaDataInternalKeyProvider(TordeniaDbConnection conn) : base(conn) { }

        /// <summary>
        /// Instantiates a new BO corresponding to the provider.
        /// </summary>
        /// <returns>The new BO</returns>
        /// <exception cref="FensanixException">Thrown if an unknown exception occurs</exception>
        public override T GetNewBO()
        {
            T tmpType = base.GetNewBO();
            // A new record starts as not cancelled, whatever the base class sets.
            tmpType.Canceled = false;

            return tmpType;
        }

        /// <summary>
        /// Gets the BO defined by the given key.
        /// </summary>
        /// <param name="key">The key defining the BO.</param>
        /// <returns>If the BO is found the BO otherwise null</returns>
        /// <exception cref="FensanixException">Thrown if an unknown exception occurs.</exception>
        public T GetBO(int key)
        {
            return GetBO(key, false);
        }

        /// <summary>
        /// Gets the BO defined by the given key.
        /// </summary>
        /// <param name="key">The key defining the BO.</param>
        /// <param name="updateLock">Indication if we need to lock the BO in the database</param>
        /// <returns>If the BO is found the BO otherwise null</returns>
        /// <exception cref="FensanixException">Thrown if an unknown exception occurs.</exception>
        public virtual T GetBO(int key, bool updateLock)
        {
            // The invariant culture keeps the key free of group separators or culture-specific
            // digits, so 1234 becomes "1234" on every machine.
            return GetBO(key.ToString(CultureInfo.InvariantCulture), updateLock);
        }

        /// <summary>
        /// Checks if bo with provided key exists in the database
        /// </summary>
        /// <args name="key">identifier of the object</args>
        /// <returns>Retrun true if the bo with the provided key exists</returns>
        /// <exception cref="FensanixException">When no connection to SqlServer provided or when key cannot be converted to type string.</exception>
        public override bool DoesBOExists(string key)
        {
            // Convert.ToInt32 throws on text that is not a number and returns 0 for null, so a
            // null key checks for key 0.
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Checks if bo with provided key exists in the database
        /// </summary>
        /// <args name="key">identifier of the object</args>
        /// <returns>Retrun true if the bo with the provided key exists</returns>
        /// <exception cref="FensanixException">When no connection to SqlServer provided or when key cannot be converted to type string.</exception>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(T), key);
        }

        /// <summary>
        /// Gets the collection of BOs defined by primary keys.
        /// </summary>
        /// <param name="keys">primary keys</param>
        /// <returns>the collection of found BOs otherwise an empty collection</returns>
        /// <exception cref="FensanixException">An unknown exception occurs.</exception>
        public Collection<T> GetBOs(Collection<int> keys)
        {
            Collection<T> result = new Collection<T>();
            // An empty list would produce "IN ( )", which is not valid SQL, so it returns early
            // with an empty collection.
            if (keys.Count == 0)
                return result;

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            whereClause.Append(" IN ( ");

            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                    whereClause.Append(",");
                // The keys are ints, so they go into the SQL text directly; for keys 3, 7 the
                // clause reads InternalKey IN ( 3,7 ).
                whereClause.Append(keys[i]);
            }

            whereClause.Append(" ) ");

            // No order is requested, so the result order follows the database, not the order of
            // keys; duplicate keys yield one row each.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, this.Connection, typeof(T), whereClause.ToString(), null, false, result);

            return result;
        }
    }
}
