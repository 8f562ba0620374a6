using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Validations;
using Fensanix.Foundation.Diagnostics;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Provider for TordeniaBusinessObjects with private database key - InternalKey (works in internal db).
    /// </summary>
    public abstract class TordeniaDataInternalKeyProvider<T> : TordeniaBOProviderInternalDb<T> where T : TordeniaDataInternalKey, new()
    {
        #region Protected Methods

        protected TordeniaDataInternalKeyProvider()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns a new <see cref="TordeniaDataInternalKey"/> object that is populated with the available default values.
        /// </summary>
        /// <returns></returns>
        public override T GetNewBO()
        {
            var bo = base.GetNewBO();
            bo.Canceled = false;
            return bo;
        }

        /// <summary>
        /// Returns a <see cref="TordeniaDataInternalKey"/> object that is populated with the available values and 'UpdateLock' property is false.
        /// </summary>
        public T GetBO(int key)
        {
            return GetBO(key, false);
        }

        /// <summary>
        /// Returns a <see cref="TordeniaDataInternalKey"/> object that is populated with the available values.
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <param name="updateLock">is update lock</param>
        public virtual T GetBO(int key, bool updateLock)
        {
            return GetBO(key.ToString(CultureInfo.InvariantCulture), updateLock);
        }

        /// <summary>
        /// Checks does exists TordeniaDataInternalKey with given key
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <returns>True if exists, otherwise false</returns>
        public override bool DoesBOExists(string key)
        {
            // Convert.ToInt32 throws FormatException or OverflowException for text that is not an
            // int; null yields 0 and looks up key 0.
            return DoesBOExists(Convert.ToInt32(key));
        }

        /// <summary>
        /// Checks does exists TordeniaDataInternalKey with given key
        /// </summary>
        /// <param name="key">Key of the record</param>
        /// <returns>True if exists, otherwise false</returns>
        public bool DoesBOExists(int key)
        {
            return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, Connection, typeof(T), key);
        }

        /// <summary>
        /// Returns a list of <see cref="TordeniaDataInternalKey"/>.
        /// </summary>
        /// <param name="keys">Key</param>
        public Collection<T> GetBOs(Collection<int> keys)
        {
            // An empty key list returns an empty collection without a query, since "IN ( )" is not
            // valid SQL.
            Collection<T> returnValue = new Collection<T>();
            if (keys.Count == 0)
            {
                return returnValue;
            }

            StringBuilder whereClause = new StringBuilder();
            whereClause.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            whereClause.Append(" IN ( ");
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                {
                    whereClause.Append(",");
                }
                // Keys are ints, so appending them directly cannot inject text; keys 3, 7 and 9
                // give "IN ( 3,7,9 ) ".
                whereClause.Append(keys[i]);
            }
            whereClause.Append(" ) ");

            // Duplicate keys in the list still return each matching record once, because IN
            // matches rows rather than list entries.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof (T), whereClause.ToString(), null, false, returnValue);
            return returnValue;
        }
        #endregion

        #region Private Data
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
