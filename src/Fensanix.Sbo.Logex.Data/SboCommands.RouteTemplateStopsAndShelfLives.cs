using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		#region Route template stop queries

		/// <summary>
		/// Builds the query for the stops of one route template, with the customer name and a
		/// single-line ship-to address for each stop.
		/// </summary>
		internal static string GetQueryGetAllRouteTemplateStopsWithCardNameAndAddress(string routeTemplateCode, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_RTTL", "Sequence", "Sequence");
			queryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OCRD", "CardCode", "CardCode");
			queryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "OCRD", "CardName", "CardName");
			queryBuilder.Append(", ");
			SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_RTTL", "InternalKey", "InternalKey");
			queryBuilder.Append(", ");
			queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("CRD1", "Address", "ShipToCode"));

			// The space-after flag covers only the address expression and is reset to NONE before
			// the FROM part is built.
			queryBuilder.Flags(QBF.SPACE_AFTER);

			// Each separator is concatenated inside IFNULL together with its part, so a null part
			// drops its separator too. For example, Street "Main 1", Block null and City "Gent"
			// give "Main 1, Gent".
			queryBuilder.Append(", IFNULL( ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "Street");
			queryBuilder.Append(", '' ) || IFNULL( '  ' || ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "Block");
			queryBuilder.Append(", '' ) || IFNULL( ', ' || ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "City");
			queryBuilder.Append(", '' ) || IFNULL( '  ' || ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "State");
			queryBuilder.Append(", '' ) || IFNULL( '  ' || ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "ZipCode");
			queryBuilder.Append(", '' ) || IFNULL( ', ' || ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "Country");
			queryBuilder.Append(", '' )");
			queryBuilder.AppendFormat(" AS {0}", SqlCommandHelper.EscapeColumnName("ShipToAddress"));

			queryBuilder.Flags(QBF.CLEAR);

			queryBuilder.Append("FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTTL"));
			queryBuilder.Append("INNER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("OCRD"));
			queryBuilder.Append("ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTTL", "CardCode");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "OCRD", "CardCode");
			// The outer join keeps stops whose ship-to code has no matching address row. In that
			// case the address columns come back null, and ShipToAddress comes back as ''.
			queryBuilder.Append(" LEFT OUTER JOIN ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("CRD1"));
			queryBuilder.Append("ON ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTTL", "CardCode");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "CardCode");
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTTL", "ShipToCode");
			queryBuilder.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "Address");
			// AdresType 'S' is part of the ON clause and not the WHERE. Moving it would filter out
			// stops without an address instead of leaving the address columns null.
			queryBuilder.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "CRD1", "AdresType");
			queryBuilder.Append(" = ", queryBuilder.AsString("S"));
			queryBuilder.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_RTTL", "ParentCode");
			// A null or empty template code selects the stops whose ParentCode is NULL, because =
			// never matches NULL in SQL.
			if (string.IsNullOrEmpty(routeTemplateCode))
				queryBuilder.Append(" IS NULL");
			else
				queryBuilder.Append(" = ", queryBuilder.AsString(routeTemplateCode));

			return queryBuilder.ToString();
		}

		#endregion

		#region TORDENIA_LUNT

		/// <summary>
		/// Get select query for getting all different item codes with quantity on logistic unit
		/// </summary>
		/// <param name="logisticUnitIdentKey">Logistic Unit IdentKey</param>
		/// <param name="cultureDatabase">Hana database culture info</param>
		/// <returns>Select query</returns>
		public static string GetQueryGetDifferentItemsOnLogisticUnit(int logisticUnitIdentKey, System.Globalization.CultureInfo cultureDatabase)
		{
			StringBuilder queryResult = new StringBuilder(255);
			// Wrapping the grouped query makes the computed Quantity alias usable as a column in
			// the outer WHERE.
			queryResult.Append("SELECT * FROM ("); //START
			queryResult.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_INVT", "ItemCode");
			queryResult.Append(", ");
			queryResult.Append(" CASE ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_INVT", "ItemCode");
			queryResult.Append(" WHEN (");
			queryResult.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_LUID", "LogisticCarrierCode");
			queryResult.Append(" FROM ");
			queryResult.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
			queryResult.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_LUID", "InternalKey");
			queryResult.Append(" = ");
			queryResult.Append(SqlCommandHelper.FormatAndEscapeColumnValue(logisticUnitIdentKey, cultureDatabase));
			queryResult.Append(" )");
			// The logistic carrier is stored as an item on its own unit, so when the item code
			// equals the carrier code of this unit, one is taken off the summed quantity. For
			// example, a carrier line with quantity 1 becomes 0, and 5 becomes 4.
			queryResult.Append(" THEN SUM(");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_INVT", "Quantity");
			queryResult.Append(")-1 ELSE SUM(");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_INVT", "Quantity");
			queryResult.Append(") END");
			queryResult.Append(" AS ");
			queryResult.Append(SqlCommandHelper.EscapeColumnName("Quantity"));

			queryResult.Append(" FROM ");
			queryResult.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			queryResult.Append(" WHERE ");
			queryResult.Append(SqlCommandHelper.EscapeTableName("LogUnitIdentKey"));
			queryResult.Append(" = ");
			queryResult.Append(SqlCommandHelper.FormatAndEscapeColumnValue(logisticUnitIdentKey, cultureDatabase));
			queryResult.Append(" GROUP BY ");

			queryResult.Append(SqlCommandHelper.EscapeTableName("ItemCode"));
			// The outer SELECT is there because the Quantity alias cannot be used in a WHERE at
			// its own level. Filtering on > 0 drops item lines that are left at zero, such as a
			// lone carrier after the minus one.
			queryResult.Append(") AS NEWTABLE WHERE ");
			queryResult.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
			queryResult.Append(" > 0");

			return queryResult.ToString();
		}

		#endregion

		#region TORDENIA_ICSL

		/// <summary>
		/// Get shelf life query for seeking shelf life defined on item, business partner and country code level
		/// </summary>
		/// <param name="itemCode">item code</param>
		/// <param name="cardCode">business partner code</param>
		/// <param name="countryCode">country code</param>
		/// <param name="cultureDatabase">culture of the database</param>
		/// <returns>Get shelf life query</returns>
		public static string GetQueryGetShelfLifeItemBusinessPartnerCountryCode(string itemCode, string cardCode, string countryCode, System.Globalization.CultureInfo cultureDatabase, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			queryBuilder.Append("SELECT ").
				Append(SqlCommandHelper.EscapeColumnName("InternalKey")).
				Append(" FROM ").
				Append(SqlCommandHelper.EscapeTableName("TORDENIA_ICSL")).
				Append(" WHERE ").
				Append(SqlCommandHelper.EscapeTableName("ItemCode")).Append(" = ").Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
			queryBuilder.Flags(QBF.SPACE_AFTER);
			// IFNULL on both sides makes a null and an empty string count as equal. This is an
			// exact match for one rule row, with no fallback to generic rows, unlike the
			// shelf-life list queries.
			queryBuilder.AppendFormat(" AND IFNULL({0}, '') = IFNULL({1}, '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CardCode"), queryBuilder.AsString(cardCode));
			queryBuilder.AppendFormat(" AND IFNULL({0}, '') = IFNULL({1}, '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"), queryBuilder.AsString(countryCode));
			queryBuilder.Flags(QBF.CLEAR);

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Get shelf life query. The returned query generates dataset that contains item business partner and country code shelf life lines
		/// </summary>
		/// <param name="itemCode">item code</param>
		/// <param name="cardCode">business partner code</param>
		/// <param name="countryCode">country code</param>
		/// <returns>Get shelf life query</returns>
		public static DbQueryBuilder GetQueryGetShelfLivesItemBusinessPartnerAndCountryCode(string itemCode, string cardCode, string countryCode, DbTool dbTool)
		{
			// Returns the builder itself rather than a string, because the item, card and country
			// codes are bound as parameters and must travel with the query.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.Append("SELECT ").
				Append(SqlCommandHelper.EscapeColumnName("InternalKey")).Append(", ").
				Append(SqlCommandHelper.EscapeColumnName("ShelfLife")).
				Append(" FROM ").
				Append(SqlCommandHelper.EscapeTableName("TORDENIA_ICSL")).
				Append(" WHERE ").
				Append(SqlCommandHelper.EscapeTableName("ItemCode")).Append(" = ");
			queryBuilder.ParameterWithValue(itemCode);
			// A row with a blank card code is a generic rule and matches every business partner,
			// so both specific and generic rows come back.
			queryBuilder.Append(" AND (").EscTableColumnName("TORDENIA_ICSL", "CardCode").Eq.ParameterWithValue(cardCode);
			queryBuilder.AppendFormat(" OR {0}({1}, '') = '')", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CardCode"));
			// With no country given, only rules with a blank country qualify. Country-specific
			// rules must not apply to a partner with no country.
			if (string.IsNullOrEmpty(countryCode))
				queryBuilder.AppendFormat(" AND {0}({1}, '') = ''", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"));
			else
			{
				queryBuilder.Append(" AND (").EscTableColumnName("TORDENIA_ICSL", "CountryCode").Eq.ParameterWithValue(countryCode);
				queryBuilder.AppendFormat(" OR {0}({1}, '') = '')", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"));
			}
			// Blank sorts lowest, so DESC on card code and then country code puts the most
			// specific rule first. For example, the order is (C1, BE), then (C1, blank), then
			// (blank, blank).
			queryBuilder.Append("\r\n ORDER BY ");
			queryBuilder.AppendFormat(" {0}({1}, '') DESC", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CardCode"));
			queryBuilder.Append(", ").AppendFormat(" {0}({1}, '') DESC", queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"));

			return queryBuilder;
		}

		/// <summary>
		/// Get shelf life query. The returned query generates dataset that contains business partner and country code shelf life header rows
		/// </summary>
		/// <param name="cardCode">business partner code</param>
		/// <param name="countryCode">country code</param>
		/// <returns>Get shelf life query</returns>
		public static string GetQueryGetShelfLivesBusinessPartnerAndCountryCode(string cardCode, string countryCode, DbTool dbTool)
		{
			// Reads the header rows for the partner and country, giving the shelf-life code per
			// rule and not per item.
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

			queryBuilder.Append("SELECT ").
				Append(SqlCommandHelper.EscapeColumnName("Code")).Append(", ").
				Append(SqlCommandHelper.EscapeColumnName("U_ShelfLf")).
				Append(" FROM ").
				Append(SqlCommandHelper.EscapeTableName("@TORDENIA_CSSL"));
			queryBuilder.Flags(QBF.SPACE_AFTER);
			// A blank U_CardCode acts as a wildcard that matches any partner.
			queryBuilder.AppendFormat(" WHERE ({0} = {1} OR IFNULL({0}, '') = '')", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_CSSL", "U_CardCode"), queryBuilder.AsString(cardCode));
			if (string.IsNullOrEmpty(countryCode))
				queryBuilder.AppendFormat(" AND IFNULL({0}, '') = ''", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_CSSL", "U_Country"));
			else
			{
				queryBuilder.AppendFormat(" AND ({0} = {1} OR IFNULL({0}, '') = '')", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_CSSL", "U_Country"), queryBuilder.AsString(countryCode));
			}
			queryBuilder.Flags(QBF.CLEAR);
			// The order is the same as for the item rules: partner-specific rows first, then
			// country-specific, then fully generic ones.
			queryBuilder.Append("\r\n ORDER BY ");
			queryBuilder.Flags(QBF.SPACE_AFTER);
			queryBuilder.AppendFormat(" IFNULL({0}, '') DESC", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_CSSL", "U_CardCode"));
			queryBuilder.Append(", ").AppendFormat(" IFNULL({0}, '') DESC", SqlCommandHelper.EscapeTableColumnName("@TORDENIA_CSSL", "U_Country"));
			queryBuilder.Flags(QBF.CLEAR);

			return queryBuilder.ToString();
		}
		#endregion

		#region QualityStatusForItemAndBusinessPartner

		/// <summary>
		/// Get the quality status connected to an item and a business partner 
		/// </summary>
		/// <param name="itemCode">Item code</param>
		/// <param name="cardCode">Business partner code</param>
		/// <returns>String of the query</returns>
		public static string GetQualityStatusForItemAndBusinessPartner(string itemCode, string cardCode, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			queryBuilder.Append("SELECT ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("QualityStatusCode"));
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
			queryBuilder.Append(", ");
			queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
			queryBuilder.Append("\r\n  FROM ");
			queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IBPQ"));
			queryBuilder.Append("\r\n  WHERE ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_IBPQ", "ItemCode");
			queryBuilder.Append(" = ");
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
			queryBuilder.Append("\r\n  AND ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_IBPQ", "CardCode");
			queryBuilder.Append(" = ");
			// The item and the partner must both match exactly, and a blank card code is not
			// treated as a generic row here.
			queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbTool.CultureInfo));
			return queryBuilder.ToString();
		}

		#endregion

		/// <summary>
		/// Queryt for feathcing default shelf life codes by item codes
		/// </summary>
		/// <param name="itemCodes">List of item codes</param>
		/// <param name="dbTool">DB dependent tool that provides querying capabilities</param>
		/// <returns>Select query</returns>
		public static string GetQueryGetDefaultShelfLivesByItems(List<string> itemCodes, DbTool dbTool)
		{
			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			queryBuilder.Append("SELECT ").Append(SqlCommandHelper.EscapeColumnName("ItemCode"))
				.Append(", ").Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_SLID"))
				.Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));

			// The default shelf-life lookup reads with NOLOCK, so it does not wait on locks held
			// by other sessions.
			queryBuilder.Append(queryBuilder.WITH_NOLOCK);

			queryBuilder.AppendFormat(" WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), queryBuilder.AsOwnType(itemCodes));

			return queryBuilder.ToString();
		}

		/// <summary>
		/// Queryt for feathcing item shelf life
		/// </summary>
		/// <param name="itemCodes">List of item codes</param>
		/// <param name="cardCode">Business partner code</param>
		/// <param name="countryCode">Country code of the business partner</param>
		/// <param name="dbTool">DB dependent tool that provides querying capabilities</param>
		/// <returns>Select query</returns>
		public static string GetQueryGetShelfLivesItemBusinessPartnerAndCountryCode(IList<string> itemCodes, string cardCode, string countryCode, DbTool dbTool)
		{
			Foundation.Validate.IsNotNull(itemCodes, "ItemCodes");
			// The card code must not be null. The country code may be null, which leaves out the
			// country filter.
			Foundation.Validate.IsNotNull(cardCode, "CardCode");

			DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
			// Returns every candidate shelf-life rule for a set of items, for the given partner
			// and country or for blank wildcards.
			queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "ItemCode"));
			queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "ShelfLife"));
			queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ICSL"));
			// Every code in the list goes into a single IN list.
			queryBuilder.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "ItemCode"), queryBuilder.AsOwnType(itemCodes));
			queryBuilder.Flags(QBF.SPACE_AFTER);

			if (cardCode != null)
			{
				queryBuilder.AppendFormat(" AND ({0} = {1} OR IFNULL({0}, '') = '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CardCode"), queryBuilder.AsString(cardCode));
			}

			// A null country code adds no country condition at all, so rules for every country
			// come back. An empty string instead matches only a blank country or exactly ''.
			if (countryCode != null)
			{
				queryBuilder.AppendFormat(" AND ({0} = {1} OR IFNULL({0}, '') = '')", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"), queryBuilder.AsString(countryCode));
			}

			queryBuilder.Flags(QBF.CLEAR);
			// Ordering by ItemCode first groups the rows per item, and within each item the most
			// specific rule comes first.
			queryBuilder.Append("\r\n ORDER BY ");
			SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ICSL", "ItemCode");
			queryBuilder.Flags(QBF.SPACE_AFTER);
			queryBuilder.Append(", ").AppendFormat(" IFNULL({0}, '') DESC", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CardCode"));
			queryBuilder.Append(", ").AppendFormat(" IFNULL({0}, '') DESC", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ICSL", "CountryCode"));
			queryBuilder.Flags(QBF.CLEAR);

			return queryBuilder.ToString();
		}

		#region TORDENIA_OSCH

		/// <summary>
		/// Gets the query to fetch the OSE type code from the code
		/// </summary>
		/// <param name="oseCode">Code of the OSE (@TORDENIA_OSEL.U_Code)</param>
		/// <param name="cultureDatabase">Culture of the database</param>
		/// <returns>Select query</returns>
		public static string GetQueryGetOSETypeFromCode(string oseCode, System.Globalization.CultureInfo cultureDatabase)
		{
			// Resolves a structure element code to its type and the business object type of that
			// type. The inner join drops elements whose type is not found.
			StringBuilder queryResult = new StringBuilder(255);
			queryResult.Append("SELECT ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_OSEL", "TypeCode");
			queryResult.Append(", ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_OSET", "BusinessObjectType");
			queryResult.Append(" FROM ");
			queryResult.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
			queryResult.Append(" INNER JOIN ");
			queryResult.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSET"));
			queryResult.Append(" ON ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_OSEL", "TypeCode");
			queryResult.Append(" = ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_OSET", "Code");
			queryResult.Append(" WHERE ");
			SqlCommandHelper.AddTableColumnName(queryResult, "TORDENIA_OSEL", "Code");
			queryResult.Append(" = ");
			queryResult.Append(SqlCommandHelper.FormatAndEscapeColumnValue(oseCode, cultureDatabase));

			return queryResult.ToString();
		}

		#endregion

		#region TORDENIA_OSCS

		/// <summary>
		/// Get the where clause for search in Organization structure header table, based on Parent code. Because hiearchic dataset(in Structure detail user control)
		/// need to use it to read header values like LU capacity, company code etc. Necessary that "TORDENIA_OSCH" (<see cref="SboTableNames.OrganizationStructureHeader"/>) should be included in Query.
		/// </summary>
		/// <param name="parentCode">Parent Code of organization structure</param>
		/// <param name="dbCulture">Database culture</param>
		/// <returns>Where clause</returns>
		public static string GetWhereClauseOrganizationStructureView(string parentCode, System.Globalization.CultureInfo dbCulture)
		{
			// Returns only the condition without WHERE, so the caller can add it to a query that
			// already includes the structure header table.
			StringBuilder queryResult = new StringBuilder(255);
			queryResult.Append(SqlCommandHelper.EscapeColumnName("ParentCode"));
			// A null parent code has to be compared with IS, because = NULL is never true in SQL.
			if (parentCode == null)
				queryResult.Append(" IS ");
			else
				queryResult.Append(" = ");
			queryResult.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parentCode, dbCulture));

			return queryResult.ToString();
		}

		/// <summary>
		/// Get the order by clause for search in Organization structure header table, based on "Business Object Type" and "Code" ordering. 
		/// Order by is not part of the query construction, because this attributes(in view) are only defined in the presentation view(OrganizationStructureView.cs),
		/// so it query construction only can set that one of the columns doesn't have AS e.g. "OSET"."BusinessObjectType" , "OSEL"."Code"
		/// </summary>
		/// <returns>Order by clause</returns>
		internal static string GetOrderByClauseOrganizationStructureView()
		{
			// The names are left unqualified on purpose. They have to resolve against the aliases
			// of the presentation view, not against the underlying tables.
			StringBuilder queryResult = new StringBuilder(255);
			queryResult.Append(SqlCommandHelper.EscapeColumnName("BusinessObjectType"));
			queryResult.Append(" , ");
			queryResult.Append(SqlCommandHelper.EscapeColumnName("Code"));
			
			return queryResult.ToString();
		}
		#endregion
	}
}
