/*
 * Resolves convertor codes to IConvertor instances using two static caches shared by every
 * instance of this provider. One maps codes to the CONVERT extension records read from the
 * database; the other maps codes to the convertor objects already created. GetConvertor checks the
 * instance cache first. If the code is not there, it loads all extension records once, resolves
 * the stored type name with Type.GetType, and creates the object through its parameterless
 * constructor. ClearCache empties both caches, so the next lookup reloads the records from the
 * database.
 */
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class TordeniaConvertorProvider : SboProvider
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Because this is static, a created convertor is shared across all providers and
        /// connections. Entries are added only by GetConvertor and removed only by ClearCache.
        /// </summary>
        private static TordeniaDictionary<string, IConvertor> s_convertors = new TordeniaDictionary<string, IConvertor>();
        /// <summary>
        /// Null means the records are not loaded yet. GetConvertorsBOs fills this on first use, and
        /// ClearCache resets it to null to force a reload.
        /// </summary>
        private static TordeniaDictionary<string, TordeniaExtension> s_convertorsBO = null;

        public TordeniaConvertorProvider()
            : base()
        {
        }

        public TordeniaConvertorProvider(TordeniaDbConnection conn)
            : this()
        {
            Connection = conn;
        }

        
        /// <summary>
        /// Clears all known convertors (wrt code) to convertor types and convertor info business objects
        /// </summary>
        public void ClearCache()
        {
            if (s_convertorsBO != null)
            {
                s_convertorsBO.Clear();
            }
            s_convertorsBO = null;
            // The instance cache is cleared as well, so convertors built from old type names are
            // created again on the next GetConvertor call.
            s_convertors.Clear();
        }

        public Collection<TordeniaExtension> GetAllConvertors()
        {
            Collection<TordeniaExtension> retVal = new Collection<TordeniaExtension>();

            // This selects only extension records of type CONVERT. The result is not cached here,
            // so every call to this method queries the database.
            string where = SboCommands.GetWhereClauseGetExtensionsOfType("CONVERT", Connection.DbCultureInfo);

            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaExtension), where, null, false, retVal);

            return retVal;
        }

        private TordeniaDictionary<string, TordeniaExtension> GetConvertorsBOs()
        {
            if (s_convertorsBO == null)
            {
                // The dictionary is built in a local and assigned to the static field only once it
                // is complete, so an exception while loading leaves s_convertorsBO null and the
                // next call tries again.
                TordeniaDictionary<string, TordeniaExtension> convertorsBO = new TordeniaDictionary<string, TordeniaExtension>();

                foreach (TordeniaExtension convertor in GetAllConvertors())
                {
                    convertorsBO.Add(convertor.Code, convertor);
                }
                
                s_convertorsBO = convertorsBO;
            }

            return s_convertorsBO;
        }

        
        /// <summary>
        /// Gets the convertor for the given convertor code.
        /// </summary>
        /// <param name="convertorCode">Code of the convertor</param>
        /// <returns>Convertor instance of the inherited type defined for the code</returns>
        public IConvertor GetConvertor(string convertorCode)
        {
            IConvertor convertorInstance;
            
            // A cached instance is returned as it is, so every caller asking for the same code
            // shares one convertor object.
            if (s_convertors.TryGetValue(convertorCode, out convertorInstance))
            {
                s_log.DebugFormat("GetConvertor - Convertor '{0}' found in the cache for convertor with code '{1}'", convertorInstance, convertorCode);
            }
            else
            {
                //Not in cache
                s_log.DebugFormat("GetConvertor - No convertor found for convertor with code '{0}'."
                    + " Trying to get the convertor type from the cache.", convertorCode);

                TordeniaExtension tordeniaExtension;

                if (GetConvertorsBOs().TryGetValue(convertorCode, out tordeniaExtension))
                {
                    // Type.GetType returns null for a name it cannot resolve. That case is turned
                    // into a FensanixException naming the type, and nothing is cached.
                    Type convertorType = Type.GetType(tordeniaExtension.Type);

                    if (convertorType == null)
                    {
                        throw new FensanixException(FensanixErrors.ConvertorTypeCouldNotBeCreated(s_log, tordeniaExtension.Type));
                    }

                    // The type needs a public parameterless constructor and must implement
                    // IConvertor. Otherwise Activator or the cast throws before anything is added
                    // to the cache.
                    convertorInstance = (IConvertor)Activator.CreateInstance(convertorType);

                    s_log.DebugFormat("GetConvertor - Convertor '{0}' created for convertor with code '{1}' and adding to cache.", convertorInstance, convertorCode);
                    s_convertors.Add(convertorCode, convertorInstance);
                }
                else
                {
                    // An unknown code throws rather than returning null. The miss is not cached,
                    // so a later call checks the loaded records again.
                    throw new FensanixException(FensanixErrors.ConvertorWithSboCodeNotFound(s_log, convertorCode));
                }
            }

            return convertorInstance;
        }
    }
}
