/*
 * Adds and renames saved queries and wraps raw COM query objects as SboUserQuery. Both added
 * methods check names against a map of query IDs to full names that the caller passes in. Their
 * duplicate checks are only as current as that map.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	/// <summary>
	/// Saved query provider. Every query name it writes starts with the prefix "TORDENIA_".
	/// </summary>
	public class SboUserQueryProvider: SboUserQueryProvider<SboUserQuery>
	{
		#region Constructors
		public SboUserQueryProvider() : base()
		{}

		public SboUserQueryProvider(SboConnection conn): base()
		{
			Connection = conn;
		}
		#endregion

		#region Methods
		#region Overrides
		/// <summary>
		/// Null gives null, and any object that does not implement IUserQueries is rejected before
		/// the cast.
		/// </summary>
		protected override SboUserQuery ConvertSboObjectToBO(object obj)
		{
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(IUserQueries));

			return new SboUserQuery((IUserQueries)obj);
		}
		#endregion

		#region Additional Methods
		public void UpdateUserQuery(TordeniaDictionary<int, string> queriesById, int userCategory, int userQueryId, string userQueryName)
		{
			// The check is against the prefixed name. For example, "Stock" is compared as
			// "TORDENIA_Stock".
			string userQueryNameAndHeader = "TORDENIA_" + userQueryName;
			if (queriesById.ContainsValue(userQueryNameAndHeader))
			{
				// The rename is refused only when the name belongs to a different ID. Renaming a
				// query to the name it already has goes ahead.
				if (queriesById.Where(x => x.Value == userQueryNameAndHeader).FirstOrDefault().Key != userQueryId)
				{
					throw new Exception("Query name '" + userQueryNameAndHeader + "' already exists.");
				}
			}
			SboUserQuery query = GetBO(userQueryId, userCategory);
			query.Name = userQueryNameAndHeader;
			// Both flags are passed as false.
			UpdateBO(query, false, false);
		}

		public Int32 AddUserQuery(TordeniaDictionary<int, string> queriesById, int userCategory, string userQueryName, string userQuery)
		{
			string userQueryNameAndHeader = "TORDENIA_" + userQueryName;
			// A name already in the map returns that query's existing ID, and nothing is added.
			// The query text is not compared.
			if (queriesById.ContainsValue(userQueryNameAndHeader))
			{
				return queriesById.Where(x => x.Value == userQueryNameAndHeader).FirstOrDefault().Key;
			}
			SboUserQuery userQueryBO = GetNewBO();
			userQueryBO.Name = userQueryNameAndHeader;
			userQueryBO.Query = userQuery;
			userQueryBO.Category = userCategory;
			// The key string is cut at its first tab. For example, "15\t2" gives 15, and "15"
			// gives 15.
			return Convert.ToInt32(this.AddBO(userQueryBO).Split('\t')[0]);
		}
		#endregion

		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
		#endregion
	}
}
