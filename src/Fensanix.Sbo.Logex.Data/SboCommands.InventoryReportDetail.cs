/*
 * Builds SQL SELECT text for inventory lookups and returns it as a string. There are three
 * queries: a filtered, sorted detail report over a view the caller names; the distinct
 * transactional info keys of one item that match batch attribute selections; and stock rows for a
 * pallet, SSCC or item joined to item, location, warehouse, transactional info, pallet, master
 * pallet and unit-of-measure data. Each query is assembled in a query builder taken from the
 * passed DbTool, so value formatting and server-specific syntax come from that builder. The report
 * query and the item-key query share AddBatchAttributesWhereClause, which appends an IN sub-select
 * over the batch attribute table. Filters are added in a fixed order, and each one is joined to
 * the ones before it with AND only when an earlier condition exists.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.DataObjects;

using QryBuilder = Fensanix.Foundation.Data.DbClient.DbQueryBuilder;
using SqlCommandHelper = Fensanix.Foundation.Data.SqlClient.SqlCommandHelper;
using SboRecordsetHelper = Fensanix.Foundation.Data.Sbo.Utilities.SboRecordsetHelper;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns SELECT * over viewName, with a WHERE built from every filled-in field of
        /// parameters and an ORDER BY of sortFields. All conditions are ANDed. They collect in a
        /// second builder, so the WHERE keyword is written only when at least one condition was
        /// produced. For example, ItemCodeFrom "A100" with no ItemCodeTo and BarCode "123" yields
        /// WHERE ItemCode = 'A100' AND CodeBars = '123', with both columns qualified by viewName.
        /// </summary>
        internal static string GetQueryInventoryReportDetail(InventoryReportParams parameters, string viewName, string sortFields, DbTool dbTool)
        {
            QryBuilder qryBuilder = dbTool.GetQueryBuilder();

            qryBuilder.Append("SELECT * FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName(viewName));

            // count is the number of conditions already in qryBuilder2; each later block tests it
            // to decide whether a leading " AND " is needed.
            int count = 0;
            QryBuilder qryBuilder2 = dbTool.GetQueryBuilder();

            // Item code rule: From and To together give an inclusive range, From alone gives
            // equality, and To without From adds no condition. This is the first block, so it
            // never needs an AND prefix.
            if (!string.IsNullOrEmpty(parameters.ItemCodeFrom))
            {
                if (!string.IsNullOrEmpty(parameters.ItemCodeTo))
                {
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "ItemCode");
                    qryBuilder2.Append(" >= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.ItemCodeFrom));
                    qryBuilder2.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "ItemCode");
                    qryBuilder2.Append(" <= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.ItemCodeTo));

                    count++;
                }
                else
                {
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "ItemCode");
                    qryBuilder2.Append(" = ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.ItemCodeFrom));

                    count++;
                }
            }

            if (parameters.ItemGroups != null && parameters.ItemGroups.Count > 0)
            {
                // This block raises count before the test, so count > 1 means an earlier condition
                // exists. That gives the same result as the test-then-increment pattern used by
                // the other blocks.
                count++;
                if (count > 1)
                {
                    qryBuilder2.Append(" AND ");
                }
                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "ItmsGrpCod");
                // A null or empty group list is skipped by the check above, so an empty IN ( )
                // never reaches the query.
                qryBuilder2.AppendFormat(" IN ( {0} )", qryBuilder2.AsOwnType(parameters.ItemGroups));
            }

            if (!string.IsNullOrEmpty(parameters.BarCode))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "CodeBars");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.BarCode));

                count++;
            }

            // Storage location follows the item code rule: both bounds give an inclusive range,
            // From alone gives equality, and To alone adds nothing.
            if (!string.IsNullOrEmpty(parameters.StorageLocationFrom))
            {
                if (!string.IsNullOrEmpty(parameters.StorageLocationTo))
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "StorLocCode");
                    qryBuilder2.Append(" >= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.StorageLocationFrom));
                    qryBuilder2.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "StorLocCode");
                    qryBuilder2.Append(" <= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.StorageLocationTo));

                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "StorLocCode");
                    qryBuilder2.Append(" = ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.StorageLocationFrom));

                    count++;
                }
            }

            // Uses the same increment-then-test pattern as the item group block; the warehouse
            // codes become an IN list.
            if (parameters.SboWarehouses != null && parameters.SboWarehouses.Count > 0)
            {
                count++;
                if (count > 1)
                {
                    qryBuilder2.Append(" AND ");
                }
                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "Warehouse");
                qryBuilder2.AppendFormat(" IN ( {0} )", qryBuilder2.AsOwnType(parameters.SboWarehouses));
            }

            // Batch number follows the same From/To rule, applied to the BatchNumber1 column.
            if (!string.IsNullOrEmpty(parameters.BatchNumberFrom))
            {
                if (!string.IsNullOrEmpty(parameters.BatchNumberTo))
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BatchNumber1");
                    qryBuilder2.Append(" >= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.BatchNumberFrom));
                    qryBuilder2.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BatchNumber1");
                    qryBuilder2.Append(" <= ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.BatchNumberTo));

                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BatchNumber1");
                    qryBuilder2.Append(" = ");
                    qryBuilder2.Append(qryBuilder2.AsString(parameters.BatchNumberFrom));

                    count++;
                }
            }

            // The best before bounds are nullable dates; a To date without a From date adds no
            // condition. The values go through AsOwnType as DateTime values, not through AsString
            // as text.
            if (parameters.BestBeforeDateFrom != null)
            {
                if (parameters.BestBeforeDateTo != null)
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BestBeforeDate");
                    qryBuilder2.Append(" >= ");
                    qryBuilder2.Append(qryBuilder2.AsOwnType(parameters.BestBeforeDateFrom.Value));
                    qryBuilder2.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BestBeforeDate");
                    qryBuilder2.Append(" <= ");
                    qryBuilder2.Append(qryBuilder2.AsOwnType(parameters.BestBeforeDateTo.Value));

                    count++;
                }
                else
                {
                    if (count > 0)
                    {
                        qryBuilder2.Append(" AND ");
                    }

                    SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "BestBeforeDate");
                    qryBuilder2.Append(" = ");
                    qryBuilder2.Append(qryBuilder2.AsOwnType(parameters.BestBeforeDateFrom.Value));

                    count++;
                }
            }

            if (!string.IsNullOrEmpty(parameters.SSCC))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "SSCC");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.SSCC));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.LUID))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "LUID");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.LUID));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.SupplierPalletNumber))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "SupplierLogUnitID");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.SupplierPalletNumber));

                count++;
            }

            // The supplier filter applies only when IncludePurchaseDeliveryData is true; otherwise
            // a filled-in Supplier is ignored.
            if (!string.IsNullOrEmpty(parameters.Supplier) && parameters.IncludePurchaseDeliveryData)
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "CardCode");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.Supplier));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.QualityStatus))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "QualityStatus");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.QualityStatus));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.ItemTransactionalInfoKey))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "ItriKey");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.ItemTransactionalInfoKey));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.MasterSSCC))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "MasterSSCC");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.MasterSSCC));

                count++;
            }

            if (!string.IsNullOrEmpty(parameters.MasterLUID))
            {
                if (count > 0)
                {
                    qryBuilder2.Append(" AND ");
                }

                SqlCommandHelper.AddTableColumnName(qryBuilder2, viewName, "MasterLUID");
                qryBuilder2.Append(" = ");
                qryBuilder2.Append(qryBuilder2.AsString(parameters.MasterLUID));

                count++;
            }

            // The helper applies the batch attribute restriction to the view's ItriKey column. An
            // empty operand is passed when no earlier condition exists, so the sub-select is not
            // preceded by AND. count is not raised afterwards, and no later block depends on it.
            if (parameters.ListOfBatchAttributes != null && parameters.ListOfBatchAttributes.Count > 0)
            {
                var operand = "";

                if (count > 0)
                {
                    operand = " AND ";
                }

                AddBatchAttributesWhereClause(qryBuilder2, operand, SqlCommandHelper.EscapeTableColumnName(viewName, "ItriKey"), 
                    parameters.ListOfBatchAttributes);
            }

            // The whole condition builder, including any parameters registered by
            // AddBatchAttributesWhereClause, goes to ReplacePreparedStatementParametersToValues,
            // and its text result is appended after WHERE.
            if (qryBuilder2.Length > 0)
            {
                qryBuilder.Append("\r\n WHERE ");
                qryBuilder.Append(SboRecordsetHelper.ReplacePreparedStatementParametersToValues(qryBuilder2));
            }
            // sortFields is appended verbatim, so the caller must pass a complete ORDER BY list
            // whose columns exist in viewName.
            if (!string.IsNullOrEmpty(sortFields))
            {
                qryBuilder.Append("\r\n ORDER BY ");
                qryBuilder.Append(sortFields);
            }
            return qryBuilder.ToString();
        }

        /// <summary>
        /// Returns a query for the distinct ItemTransactionalInfoKey values in TORDENIA_INVT for
        /// itemCode whose batch attributes match every entry of listOfBatchAttributes. With a null
        /// or empty dictionary the helper adds nothing, and the query returns every key stocked for
        /// the item. The item code literal is formatted with the builder's culture.
        /// </summary>
        public static string GetItriForBatchAttributes(string itemCode, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, DbTool dbTool)
        {
            var qryBuilder = dbTool.GetQueryBuilder();
            qryBuilder.AppendFormat(" SELECT DISTINCT {0} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"));
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            qryBuilder.AppendFormat(" WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"), 
                SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, qryBuilder.Tool.CultureInfo));

            // " AND " is fixed here because the item code condition always precedes the batch
            // attribute sub-select.
            AddBatchAttributesWhereClause(qryBuilder, " AND ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"), listOfBatchAttributes);

            // The text is produced by ReplacePreparedStatementParametersToValues because the
            // helper adds attribute codes and values through ParameterWithValue calls on this
            // builder.
            return SboRecordsetHelper.ReplacePreparedStatementParametersToValues(qryBuilder);
        }

        /// <summary>
        /// Appends "operand column IN ( ... )", where the inner query selects ItriKey from
        /// TORDENIA_ITBA. Each dictionary key is an attribute code with its own sub-select, and the
        /// sub-selects are chained with INTERSECT, so a key must satisfy every attribute code.
        /// Within one code, each selection adds "BatchAttributeCode = code AND value test", and the
        /// selections are joined with OR. SQL binds AND before OR, so each selection forms its own
        /// alternative.
        /// </summary>
        private static void AddBatchAttributesWhereClause(DbQueryBuilder qryBuilder, string operand, string escapedTableColumnName, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        {
            if (listOfBatchAttributes != null && listOfBatchAttributes.Count > 0)
            {
                qryBuilder.AppendFormat("\r\n {0} {1} IN ( ", operand, escapedTableColumnName);
                var intersect = "";
                // Example: {COLOR: [red, blue], SIZE: [int 1 to 5]} yields keys whose COLOR row is
                // red or blue, intersected with keys whose SIZE value cast to INT lies between 1
                // and 5 inclusive.
                foreach (var key in listOfBatchAttributes.Keys)
                {
                    qryBuilder.AppendFormat(" \r\n {0} SELECT {1} \r\n FROM {2} \r\n WHERE ", intersect, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "ItriKey"), SqlCommandHelper.EscapeTableName("TORDENIA_ITBA"));
                    // conditionOperand is empty for a key's first selection and " OR " for later
                    // ones, mirroring how intersect separates the sub-selects without prefixing
                    // the first.
                    var conditionOperand = "";
                    foreach (var attribute in listOfBatchAttributes[key])
                    {
                        qryBuilder.AppendFormat(" \r\n {0} {1} = ", conditionOperand, SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "BatchAttributeCode"));
                        // The attribute code is the dictionary key itself, registered as a
                        // parameter right after "BatchAttributeCode =".
                        qryBuilder.ParameterWithValue(key);
                        // There are three cases, chosen by which string bounds are filled. Only
                        // the upper bound gives <=, both bounds give an inclusive range, and
                        // anything else gives equality on the From value. The first two cases pick
                        // the conversion from the type of ValueTo and the equality case from
                        // ValueFrom. Both bounds empty also lands in the equality branch.
                        if (string.IsNullOrEmpty(attribute.StringValueFrom) && !string.IsNullOrEmpty(attribute.StringValueTo))
                        {
                            // AttributeValue is converted before each typed comparison. Oracle
                            // parses it with to_timestamp in MM/DD/YYYY HH:MI:SS form; other
                            // servers use CONVERT with style 101, the mm/dd/yyyy form.
                            if (attribute.ValueTo is DateTime)
                            {
                                if (qryBuilder.Tool.DbServerType == DbServerType.Oracle)
                                {
                                    qryBuilder.AppendFormat(" \r\n AND to_timestamp( {0}, 'MM/DD/YYYY HH:MI:SS' ) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueTo);
                                }
                                else
                                {
                                    qryBuilder.AppendFormat(" \r\n AND CONVERT(DATETIME, {0}, 101 ) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueTo);
                                }
                            }
                            else if (attribute.ValueTo is int)
                            {
                                // Integer bounds compare the value cast to INT, so "10" counts as
                                // greater than "9", unlike the text comparison in the last branch.
                                qryBuilder.AppendFormat(" \r\n AND CAST ({0} AS INT) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.ValueTo);
                            }
                            else if (attribute.ValueTo is double)
                            {
                                // NULLIF turns an empty stored value into NULL, and the builder's
                                // IFNULL function replaces that NULL with 0. An empty attribute
                                // therefore compares as 0 after the cast to NUMERIC(19,6).
                                qryBuilder.AppendFormat(" \r\n AND CAST ( {1}(NULLIF({0}, ''), 0) AS NUMERIC(19,6)) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"), qryBuilder.IFNULL);
                                qryBuilder.ParameterWithValue(attribute.ValueTo);
                            }
                            else
                            {
                                // Other types compare the raw text against StringValueTo, so order
                                // follows string collation, where "10" sorts before "9".
                                qryBuilder.AppendFormat(" \r\n AND {0} <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.StringValueTo);
                            }
                        }
                        else if (!string.IsNullOrEmpty(attribute.StringValueFrom) && !string.IsNullOrEmpty(attribute.StringValueTo))
                        {
                            // The range case uses the same per-type conversions as the upper-bound
                            // case and adds a >= test on ValueFrom; both ends are inclusive.
                            if (attribute.ValueTo is DateTime)
                            {
                                if (qryBuilder.Tool.DbServerType == DbServerType.Oracle)
                                {
                                    qryBuilder.AppendFormat(" \r\n AND to_timestamp( {0}, 'MM/DD/YYYY HH:MI:SS' ) >= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                    qryBuilder.AppendFormat(" \r\n AND to_timestamp( {0}, 'MM/DD/YYYY HH:MI:SS' ) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueTo);
                                }
                                else
                                {
                                    qryBuilder.AppendFormat(" \r\n AND CONVERT(DATETIME, {0}, 101 ) >= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                    qryBuilder.AppendFormat(" \r\n AND CONVERT(DATETIME, {0}, 101 ) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueTo);
                                }
                            }
                            else if (attribute.ValueTo is int)
                            {
                                qryBuilder.AppendFormat(" \r\n AND CAST ({0} AS INT) >= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                qryBuilder.AppendFormat(" \r\n AND CAST ({0} AS INT) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.ValueTo);
                            }
                            else if (attribute.ValueTo is double)
                            {
                                qryBuilder.AppendFormat(" \r\n AND CAST ( {1}(NULLIF({0}, ''), 0) AS NUMERIC(19,6)) >= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"), qryBuilder.IFNULL);
                                qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                qryBuilder.AppendFormat(" \r\n AND CAST ( {1}(NULLIF({0}, ''), 0) AS NUMERIC(19,6)) <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"), qryBuilder.IFNULL);
                                qryBuilder.ParameterWithValue(attribute.ValueTo);
                            }
                            else
                            {
                                // A text range also compares by collation, with StringValueFrom
                                // and StringValueTo as the inclusive bounds.
                                qryBuilder.AppendFormat(" \r\n AND {0} >= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.StringValueFrom);
                                qryBuilder.AppendFormat(" \r\n AND {0} <= ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.StringValueTo);
                            }
                        }
                        else
                        {
                            // In the equality case only a DateTime ValueFrom is converted; every
                            // other type, including int and double, is compared as text using
                            // StringValueFrom.
                            if (attribute.ValueFrom is DateTime)
                            {
                                if (qryBuilder.Tool.DbServerType == DbServerType.Oracle)
                                {
                                    qryBuilder.AppendFormat(" \r\n AND to_timestamp( {0}, 'MM/DD/YYYY HH:MI:SS' ) = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                }
                                else
                                {
                                    qryBuilder.AppendFormat(" \r\n AND CONVERT(DATETIME, {0}, 101 ) = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                    qryBuilder.ParameterWithValue(attribute.ValueFrom);
                                }
                            }
                            else
                            {
                                qryBuilder.AppendFormat(" \r\n AND {0} = ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITBA", "AttributeValue"));
                                qryBuilder.ParameterWithValue(attribute.StringValueFrom);
                            }
                        }

                        // From the second selection of this attribute code onward, each new
                        // "BatchAttributeCode =" test is preceded by OR.
                        conditionOperand = " OR ";
                    }

                    intersect = " INTERSECT ";
                }

                // Closes the IN list opened at the start of the helper, after the last intersected
                // sub-select.
                qryBuilder.Append(")");
            }
        }

        /// <summary>
        /// Delegates with onlyNonExpiredStock false and no master pallet, so only luid, sscc,
        /// itemCode and the quality statuses can filter.
        /// </summary>
        internal static string GetQueryInventoryForLuid(int? luid, string sscc, string itemCode, Collection<string> listOfAllowedQualityStatuses, DbTool dbTool)
        {
            return GetQueryInventoryForLuid(luid, sscc, itemCode, listOfAllowedQualityStatuses, false, null, dbTool);
        }

        /// <summary>
        /// Returns stock rows from TORDENIA_INVT with item, storage location, warehouse,
        /// transactional info, pallet, master pallet and unit data. Rows are filtered by whichever
        /// of luid, masterLUID, sscc, itemCode, the quality statuses and the expiry flag are given.
        /// With none of them, no WHERE is written and all joined stock rows are returned.
        /// </summary>
        internal static string GetQueryInventoryForLuid(int? luid, string sscc, string itemCode, Collection<string> listOfAllowedQualityStatuses, bool onlyNonExpiredStock, int? masterLUID, DbTool dbTool)
        {
            var qry = dbTool.GetQueryBuilder();

            qry.Append(GetSelectPartForTordeniaInventoryView(null, dbTool));

            qry.Append(" FROM ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The inner joins drop inventory rows whose item is missing from
            // TORDENIA_OITM_MANAGED_BY_TORDENIA or whose storage location or that location's
            // warehouse is missing. The builder's WITH_NOLOCK text follows only the item table.
            qry.Append(" INNER JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            qry.Append(qry.WITH_NOLOCK);
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "ItemCode");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");

            qry.Append(" INNER JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "StorLocCode");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_OSEL", "Code");
            qry.Append(" INNER JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_OSEL", "TordeniaWhsCode");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_OSWH", "Code");

            // These left joins keep stock without transactional info or without a pallet record;
            // the columns of those tables come back null for such rows.
            qry.Append(" LEFT JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_ITRI", "InternalKey");

            qry.Append(" LEFT OUTER JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "LogUnitIdentKey");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_LUID", "InternalKey");

            // The linked master pallet sub-select is aliased TORDENIA_LMLU and left joined, so pallets
            // without a master pallet are kept. Filtering on a master pallet further down drops
            // those rows.
            GetLinkedMasterLUIDSubSelect("\r\n LEFT JOIN ", "TORDENIA_LMLU", qry);
            // The master pallet sub-select is matched on the inventory row's pallet key against
            // its LUID column.
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "LogUnitIdentKey");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_LMLU", "LUID");

            // The unit of measure is joined on the item's inventory UoM entry. Because the <> -1
            // test sits in the ON clause, an entry of -1 matches no unit, and the row is still
            // returned with null unit columns.
            qry.Append("\r\n LEFT JOIN ");
            qry.Append(SqlCommandHelper.EscapeTableName("OUOM"));
            qry.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qry, "OUOM", "UomEntry");
            qry.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "IUoMEntry");
            qry.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qry, "OUOM", "UomEntry");
            qry.Append(" <> -1 ");

            // operand starts as " WHERE " and becomes " AND " after the first filter written, so
            // any combination of the optional filters forms one valid condition list.
            var operand = " WHERE ";

            if (luid != null)
            {
                qry.Append(operand);
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "LogUnitIdentKey");
                qry.Append(" = ");
                qry.Append(qry.AsOwnType(luid.Value));
                operand = " AND ";
            }

            // masterLUID is compared with the MasterLUID column of the TORDENIA_LMLU alias joined
            // above. Combined with luid, this matches a pallet only when it is linked to that
            // master pallet.
            if (masterLUID != null)
            {
                qry.Append(operand);
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_LMLU", "MasterLUID");
                qry.Append(" = ");
                qry.Append(qry.AsOwnType(masterLUID.Value));
                operand = " AND ";
            }
            if (!string.IsNullOrEmpty(sscc))
            {
                qry.Append(operand);
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "SSCC");
                qry.Append(" = ");
                qry.Append(qry.AsString(sscc));
                operand = " AND ";
            }
            if (!string.IsNullOrEmpty(itemCode))
            {
                qry.Append(operand);
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "ItemCode");
                qry.Append(" = ");
                qry.Append(qry.AsString(itemCode));
                operand = " AND ";
            }
            // Quality statuses become an IN list built with a separator that is empty before the
            // first value. ["OK", "QC"] gives QualityStatusCode IN ( OK, QC ), with each value
            // formatted by AsString. A null or empty list adds no filter.
            if (listOfAllowedQualityStatuses != null && listOfAllowedQualityStatuses.Count > 0)
            {
                qry.Append(operand);
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "QualityStatusCode");
                qry.Append(" IN ( ");
                string seperator = "";
                foreach (string item in listOfAllowedQualityStatuses)
                {
                    qry.Append(seperator);
                    qry.Append(qry.AsString(item));
                    seperator = ", ";
                }
                qry.Append(" ) ");
                operand = " AND ";
            }

            // Keeps stock with no best before date or one strictly after today's local date at
            // midnight. If today is the 10th, a date of the 10th is excluded and the 11th is kept.
            // The parentheses keep the OR from mixing with the preceding AND terms.
            if (onlyNonExpiredStock)
            {
                qry.Append(operand);
                qry.Append(" ( ");


                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_ITRI", "BestBeforeDate");
                qry.Append(" IS NULL OR ");
                SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_ITRI", "BestBeforeDate");
                qry.Append(" > ");
                qry.Append(qry.AsOwnType(DateTime.Now.Date));

                qry.Append(" ) ");
            }

            // The ordering groups rows by master pallet, then by pallet, then by item code within
            // each pallet.
            qry.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_LMLU", "MasterLUID");
            qry.Append(", ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "LogUnitIdentKey");
            qry.Append(", ");
            SqlCommandHelper.AddTableColumnName(qry, "TORDENIA_INVT", "ItemCode");

            return qry.ToString();
        }
    }

}
