/*
 * Finds the OSE type record that describes a given business-object type, and lists all OSE types
 * ordered by name. Both methods run the TordeniaOseType view through the view provider. They
 * dispose the recordset in a finally block, so it is released even when conversion or the
 * duplicate check throws.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.Reflection;
using System.Text;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaOseTypeProvider : TordeniaUserTableMasterDataProvider<TordeniaOseType>
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public TordeniaOseTypeProvider()
		{
		}

		public TordeniaOseTypeProvider(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		/// <summary>
		/// Builds a LIKE filter on BusinessObjectType from the escaped full type name followed by
		/// ", %". For example, System.String matches stored values that begin with "System.String,
		/// ", but not values for other types that merely share that prefix, such as
		/// System.StringComparer.
		/// </summary>
		private string GetWhereClauseCodeForBOType(Type boType)
		{
			StringBuilder whereClauseBuilder = new StringBuilder(255);
			whereClauseBuilder.Append(SqlCommandHelper.EscapeColumnName("BusinessObjectType"));
			whereClauseBuilder.Append(" LIKE ");
			whereClauseBuilder.Append(SqlCommandHelper.FormatColumnValue($"{SqlCommandHelper.EscapeColumnValue(boType.ToString())}, %", this.Connection.DbCultureInfo));

			return whereClauseBuilder.ToString();
		}

		public TordeniaOseType GetCodeForBOType(Type boType)
		{
			ISboRecordset rs = null;
			try
			{
				string whereClause = GetWhereClauseCodeForBOType(boType);

				rs = GetViewProvider().RunView(typeof(TordeniaOseType), whereClause, null);

				// Zero matches gives null and one gives the converted record. More than one throws
				// an error that includes the WHERE clause used.
				switch (rs.RecordCount)
				{
					case 0:
						return null;

					case 1:
						return TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<TordeniaOseType>(rs);

					default:
						throw new FensanixException(Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFoundByQuery(s_log, whereClause, rs.RecordCount));
				}
			}
			finally
			{
				rs?.Dispose();
			}
		}

		public CollectionWithDispose<TordeniaOseType> GetAllBOTypes()
		{
			ISboRecordset rs = null;
			try
			{
				// No filter, so every type is returned, sorted by the escaped Name column.
				rs = GetViewProvider().RunView(typeof(TordeniaOseType), null, SqlCommandHelper.EscapeColumnName("Name"));
				return TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetToBOCollection<TordeniaOseType>(rs);
			}
			finally
			{
				rs?.Dispose();
			}
		}
	}
}
