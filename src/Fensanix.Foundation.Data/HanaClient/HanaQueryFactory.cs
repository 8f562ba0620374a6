/*
 * Builds SAP HANA catalog queries that look up a function, stored procedure, table, user-defined
 * type or view by name. Each lookup method appends one SELECT to the caller's DbQueryBuilder and
 * runs nothing itself. Identifiers go through qb.AsIdentifier and the looked-up name through
 * qb.AsString, so the builder decides how each is quoted. Every lookup is limited to
 * CURRENT_SCHEMA, so matches in other schemas are not returned.
 */
using System;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Foundation.Data.HanaClient
{
    public class HanaQueryFactory : DbQueryFactory
    {
        public HanaQueryFactory(DbTool tool) : base(tool)
        {
        }

        public override void AddUpdateColumn(DbQueryBuilder qb, string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef)
        {
            throw new NotImplementedException();
        }

        public override void AddUpdateDefault(DbQueryBuilder qb, string tableName, string columnName, string defaultDef)
        {
            throw new NotImplementedException();
        }

        public override void AddUpdateIndex(DbQueryBuilder qb, string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns)
        {
            throw new NotImplementedException();
        }

        public override void GetFunctionInfo(DbQueryBuilder qb, string functionName)
        {
            // The SYS catalog view is named as two separate AsIdentifier parts joined by a dot, so
            // each part is quoted on its own. The caller's name enters only through AsString, as a
            // literal.
            qb.Append("SELECT *", Environment.NewLine,
                      " FROM ", qb.AsIdentifier("SYS"), ".", qb.AsIdentifier("FUNCTIONS"), Environment.NewLine,
                      " WHERE ", qb.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
                      " AND ", qb.AsIdentifier("FUNCTION_NAME"), " = ", qb.AsString(functionName));
        }

        public override void GetStoredProcInfo(DbQueryBuilder qb, string procedureName)
        {
            qb.Append("SELECT *", Environment.NewLine,
                      " FROM ", qb.AsIdentifier("SYS"), ".", qb.AsIdentifier("PROCEDURES"), Environment.NewLine,
                      " WHERE ", qb.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
                      " AND ", qb.AsIdentifier("PROCEDURE_NAME"), " = ", qb.AsString(procedureName));
        }

        public override void GetTableInfo(DbQueryBuilder qb, string tableName)
        {
            qb.Append("SELECT *", Environment.NewLine,
                      " FROM ", qb.AsIdentifier("SYS"), ".", qb.AsIdentifier("TABLES"), Environment.NewLine,
                      " WHERE ", qb.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
                      " AND ", qb.AsIdentifier("TABLE_NAME"), " = ", qb.AsString(tableName));
        }

        public override void GetUserTypeInfo(DbQueryBuilder qb, string typeName)
        {
            // User-defined types are looked up in SYS.TABLES rather than a separate view. The
            // extra IS_USER_DEFINED_TYPE filter separates them from ordinary tables with the same
            // name.
            qb.Append("SELECT *", Environment.NewLine,
                      " FROM ", qb.AsIdentifier("SYS"), ".", qb.AsIdentifier("TABLES"), Environment.NewLine,
                      " WHERE ", qb.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
                      " AND ", qb.AsIdentifier("TABLE_NAME"), " = ", qb.AsString(typeName),
                      " AND ", qb.AsIdentifier("IS_USER_DEFINED_TYPE"), " = ", qb.AsString("TRUE"));
        }

        public override void GetViewInfo(DbQueryBuilder qb, string viewName)
        {
            // Same shape as the other lookups, but it reads SYS.VIEWS and matches the name on
            // VIEW_NAME.
            qb.Append("SELECT *", Environment.NewLine,
                      " FROM ", qb.AsIdentifier("SYS"), ".", qb.AsIdentifier("VIEWS"), Environment.NewLine,
                      " WHERE ", qb.AsIdentifier("SCHEMA_NAME"), " = CURRENT_SCHEMA",
                      " AND ", qb.AsIdentifier("VIEW_NAME"), " = ", qb.AsString(viewName));
        }
    }
}
