/*
 * Master-data provider for TordeniaExtension records. It runs a localized query listing the
 * extensions of one type. It also resolves the .NET Type named by an extension record, caching the
 * result in two static fields shared by every instance. The cache holds only the most recently
 * requested code, so alternating between codes reloads the record from the database each time.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class TordeniaExtensionProvider : TordeniaUserTableMasterDataProvider<TordeniaExtension>
	{
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    #region Constructors

		public TordeniaExtensionProvider()
        {
        }

		public TordeniaExtensionProvider(TordeniaDbConnection conn)
		{
			Connection = conn;
		}

	    #endregion

        public TordeniaExtensionView GetLocalizedExtensionsOfType(CultureInfo culture, string extensionType)
        {
            // The query is built with both the caller's culture, which picks the localized texts,
            // and the connection's DbCultureInfo, which formats values for the database.
            TordeniaCommandProviderInternal tordeniaHandlingUnitProvider = new TordeniaCommandProviderInternal(Connection);
            return tordeniaHandlingUnitProvider.RunQuery<TordeniaExtensionView>(SboCommands.GetQueryGetAllExtensionsOfTypeLocalized(culture, extensionType, Connection.DbCultureInfo));
        }
	    /// <summary>
	    /// Shared across all instances: the type resolved for the most recently requested code.
	    /// </summary>
	    private static Type s_type = null;
	    /// <summary>
	    /// Code whose lookup filled s_type; compared on each call to decide whether the cached type
	    /// can be reused.
	    /// </summary>
	    private static string s_typeCode = null;

        public Type GetTypeForExpense(string additionalExpensesGeneratorCode)
	    {
	        // The record is reloaded when nothing is cached or the code differs. For example,
	        // calls with "A", "A", "B", "A" load the record three times. A code whose record is
	        // missing or whose type cannot be resolved leaves s_type null, so every repeat call
	        // for it queries again.
	        if (s_type == null || s_typeCode != additionalExpensesGeneratorCode)
	        {
	            s_type = null;
	            s_typeCode = additionalExpensesGeneratorCode;
	            using (var tordeniaExtension = GetBO(additionalExpensesGeneratorCode))
	            {
	                if (tordeniaExtension != null)
	                {
	                    string typeString = tordeniaExtension.Type;
	                    // Type.GetType with only a name returns null instead of throwing when the
	                    // type cannot be found. That case is logged and null is returned to the
	                    // caller.
	                    s_type = Type.GetType(typeString);

	                    if (s_type == null)
	                    {
	                        s_log.ErrorFormat("The Additional Expenses Generator of type '{0}' can NOT be found.", typeString);
	                    }
	                }
	            }
	        }

	        return s_type;
	    }	
	}
}
