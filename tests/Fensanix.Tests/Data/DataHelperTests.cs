/*
 * Pins the formatting and mapping rules of the data layer's helpers with worked values: SQL and
 * DataSet literal escaping, name quoting, script batch splitting, column type definitions, command
 * parameters, DataSet column checks, change tracking on business object properties, and DBNull
 * handling in conversions. Each test builds its inputs inline and needs no database; only the
 * script split uses a logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DataSetClient;
using Fensanix.Foundation.Data.DatabaseModeling;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Xunit;

namespace Fensanix.Tests.Data
{
    public class DataHelperTests
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        [Fact]
        public void SqlLiteralsAreEscapedAndFormattedPerType()
        {
            // Quotes are doubled and string values get the N prefix.
            Assert.Equal("N'O''Neil'", SqlCommandHelper.FormatAndEscapeColumnValue("O'Neil", Inv));
            // The expectations show a one-character string quoted without N, the same way the char
            // below is.
            Assert.Equal("'Y'", SqlCommandHelper.FormatAndEscapeColumnValue("Y", Inv));
            Assert.Equal("NULL", SqlCommandHelper.FormatAndEscapeColumnValue(null, Inv));
            Assert.Equal("''''", SqlCommandHelper.FormatAndEscapeColumnValue('\'', Inv));
            Assert.Equal("1, N'a'", SqlCommandHelper.FormatAndEscapeColumnValue(new List<object> { 1, "a" }, Inv));
            Assert.Equal("'2020-01-02T03:04:05'", SqlCommandHelper.FormatAndEscapeColumnValue(new DateTime(2020, 1, 2, 3, 4, 5), Inv));
            // The number uses a dot even under a culture whose decimal separator is a comma.
            Assert.Equal("1.5", SqlCommandHelper.FormatAndEscapeColumnValue(1.5, CultureInfo.GetCultureInfo("de-DE")));
            Assert.Equal("N'True'", SqlCommandHelper.FormatAndEscapeColumnValue(true, Inv));
            // With the wildcard flag set, "*" becomes "%" and the quote is still doubled.
            Assert.Equal("N'a%'''", SqlCommandHelper.FormatAndEscapeColumnValue("a*'", true, Inv));

            var qb = QueryBuilderTests.SqlTool().GetQueryBuilder();
            qb.AddTableColumnNameWithAs("T", "C", "A");
            var text = new StringBuilder();
            text.AddTableColumnName(null, "C");
            // The query builder wraps table, column and alias in double quotes, and a null table
            // leaves only the quoted column.
            Assert.Equal("\"T\".\"C\" AS \"A\"|\"C\"", qb + "|" + text);

            // The DataSet flavour brackets names, never prefixes N and quotes doubles in invariant form.
            Assert.Equal("'O''Neil'", DataSetCommandHelper.FormatAndEscapeColumnValue("O'Neil", Inv));
            // Unlike the SQL flavour, the DataSet flavour puts the double inside quotes.
            Assert.Equal("'1.5'", DataSetCommandHelper.FormatAndEscapeColumnValue(1.5, CultureInfo.GetCultureInfo("de-DE")));
            var sb = new StringBuilder();
            DataSetCommandHelper.AddTableColumnNameWithAs(sb, null, "C", "N");
            Assert.Equal("[C] AS [N]", sb.ToString());
            // An empty table name throws rather than producing empty brackets.
            Assert.Throws<FensanixException>(() => DataSetCommandHelper.EscapeTableName(""));
        }

        [Fact]
        public void AsteriskStaysLiteralWithoutTheWildcardFlag()
        {
            Assert.Equal("N'a*'", SqlCommandHelper.FormatAndEscapeColumnValue("a*", false, Inv));
        }

        [Fact]
        public void ScriptsSplitOnlyOnCrLfGoAndDropBlankBatches()
        {
            ILog log = LogProvider.GetLogger(typeof(DataHelperTests));
            // Traced: splitting at "\r\nGO" gives "A", "\r\nB\nGO C" and "\r\n  "; "\nGO C" has no
            // CR so stays inside, and the last part is blank and dropped.
            List<string> parts = SqlCommandHelper.SplitSqlScript(log, "A\r\nGO\r\nB\nGO C\r\nGO\r\n  ");
            Assert.Equal(new[] { "A", "\r\nB\nGO C" }, parts);
        }

        [Fact]
        public void TypeDefsMapColumnTypesAndRejectUnknownOnes()
        {
            // With no scale given, numeric gets scale 6 and keeps its precision of 10.
            var numeric = new DbTypeDef(new ColumnDefXml { Type = "numeric", Precision = 10 });
            Assert.Equal(DbType.Decimal, numeric.Type);
            Assert.Equal(10, numeric.Precision);
            Assert.Equal(6, numeric.Scale);
            // Type names match regardless of case, and DECIMAL without a precision keeps 0.
            var dec = new DbTypeDef(new ColumnDefXml { Type = "DECIMAL" });
            Assert.Equal(0, dec.Precision);
            // NCLOB has no fixed length and reports -1.
            Assert.Equal(-1, new DbTypeDef(new ColumnDefXml { Type = "NCLOB" }).Length);
            Assert.Equal(50, new DbTypeDef(new ColumnDefXml { Type = "varchar", Length = 50 }).Length);
            // An unmapped type name throws FensanixException, while a length on Int32 throws
            // ArgumentException.
            Assert.Throws<FensanixException>(() => new DbTypeDef(new ColumnDefXml { Type = "XML" }));
            Assert.Throws<ArgumentException>(() => new DbTypeDef(DbType.Int32, 10));
        }

        [Fact]
        public void CommandParametersMapByTypeCode()
        {
            var cmd = new SqlCommand();
            // Null becomes DBNull.Value, and an enum maps by its underlying Int32 type code.
            Assert.Equal(DBNull.Value, DbTool.AddInputParameter(cmd, "@P0", null).Value);
            Assert.Equal(DbType.Int32, DbTool.AddInputParameter(cmd, "@P1", DayOfWeek.Monday).DbType);
            Assert.Throws<Exception>(() => DbTool.AddInputParameter(cmd, "@P2", true));
            // The rejected bool parameter was not added, so only two remain.
            Assert.Equal(2, cmd.Parameters.Count);
            DbParameter output = DbTool.AddOutputParameter(cmd, "@e", DbType.String, 255);
            Assert.Equal(ParameterDirection.Output, output.Direction);
            Assert.Equal(255, output.Size);
        }

        [Fact]
        public void DataSetValidatorReportsTheFirstFault()
        {
            var ds = new DataSet();
            DataTable table = ds.Tables.Add();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));

            // A column passes when its type is any of the listed alternatives.
            DataSetValidator.CheckExpectedColumns(ds, 0, new[] { new ColumnDefinition("Id", new[] { typeof(long), typeof(int) }) });
            // A missing table index gives 40000, a missing column 40001 and a column of another
            // type 40002.
            Assert.Equal(40000, Code(() => DataSetValidator.CheckExpectedColumns(ds, 1, new ColumnDefinition[0])));
            Assert.Equal(40001, Code(() => DataSetValidator.CheckExpectedColumns(ds, 0, new[] { new ColumnDefinition("Qty", typeof(int)) })));
            Assert.Equal(40002, Code(() => DataSetValidator.CheckExpectedColumns(ds, 0, new[] { new ColumnDefinition("Name", typeof(object)) })));
        }

        /// <summary>
        /// Returns the error code carried by the FensanixException the action must throw.
        /// </summary>
        static int Code(Action action) => Assert.Throws<FensanixException>(action).Error.ErrorCode;

        [Fact]
        public void PropertyTracksChangesAgainstTheStoredValue()
        {
            var prop = new BusinessObjectProperty<int>();
            prop.OldValue = 1;
            prop.Value = 1;
            // A value equal to the stored one does not count as new, including when set back after
            // a change.
            Assert.False(prop.HasNewValue);
            prop.Value = 2;
            Assert.True(prop.HasNewValue);
            prop.Value = 1;
            Assert.False(prop.HasNewValue);
            prop.Value = 3;
            // Committing makes the current value the stored one, so nothing is new any more.
            prop.CommitNewValue();
            Assert.Equal(3, prop.Value);
            Assert.True(prop.HasOldValue);
            Assert.False(prop.HasNewValue);

            // A bare value only overlays the new value and keeps the stored one.
            var text = new BusinessObjectProperty<string>();
            text.OldValue = "a";
            // Set changes only what the property reads as, and leaves OldValue at "a".
            text.Set("b");
            Assert.Equal("a", text.OldValue);
            Assert.Equal("b", (string)text);
        }

        [Fact]
        public void PropertyWithoutAValueReadsAsEmptyText()
        {
            var text = new BusinessObjectProperty<string>();
            Assert.Equal("", text.ToString());
            text.OldValue = null;
            // Even with OldValue set to null, formatting yields empty text rather than failing.
            Assert.Equal("[]", string.Format("[{0}]", text));
        }

        [Fact]
        public void ConvertorTreatsDbNullAsMissing()
        {
            Assert.Null(Convertor.ConvertToDateTimeNullable(DBNull.Value));
            // DBNull reads as missing: null for nullable targets, 0 for Int32 and null for
            // strings, and an empty string gives a null int.
            Assert.Equal(0, Convertor.ConvertToInt32(DBNull.Value));
            Assert.Null(Convertor.ConvertToInt32Nullable(""));
            // The culture is honoured here, so "1,5" under de-DE reads as 1.5.
            Assert.Equal(1.5, Convertor.ConvertToDouble("1,5", CultureInfo.GetCultureInfo("de-DE")));
            Assert.Null(Convertor.ConvertToStringOrNull(DBNull.Value));
            Assert.True(Tester.IsNullOrEmpty(""));
            // An empty string counts as empty but not as null.
            Assert.False(Tester.IsNull(""));
        }
    }
}
