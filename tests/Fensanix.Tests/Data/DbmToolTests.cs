/*
 * Checks how DbmTool.GetTableDef builds a table definition from a type's static TableDefXml text
 * and, for derived tables, from its InheritedType. The nested classes supply that text: a base
 * table, a derived table that redefines a column and adds a column and a unique index, one that
 * redefines only nullability, and one that redefines a column the base lacks. Under
 * FlattenInheritance the base columns are merged ahead of the derived ones and the redefinitions
 * are applied to them. The other layouts keep the base either as a separate resolved definition or
 * as a name only. Two cases must be rejected: a type with no definition, and a bad redefinition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.DatabaseModeling;
using Xunit;

namespace Fensanix.Tests.Data
{
    public class DbmToolTests
    {
        /// <summary>
        /// Table B with primary key Id and a Code column of length 10; unlike the other fixtures it
        /// declares no InheritedType.
        /// </summary>
        public class BaseTable
        {
            public const string TableDefXml = "<TableDefXml name=\"B\"><columnDef name=\"Id\" type=\"INTEGER\" primaryKey=\"true\" /><columnDef name=\"Code\" type=\"NVARCHAR\" length=\"10\" /></TableDefXml>";
        }

        public class DerivedTable
        {
            /// <summary>
            /// Redefines Code (length 10 becomes 20 and it gains a description), adds a nullable
            /// Qty and a unique index on Code; the inherits element names B, while InheritedType
            /// points at the class that holds B's text.
            /// </summary>
            public const string TableDefXml = "<TableDefXml name=\"D\"><inherits>B</inherits><columnRedef name=\"Code\" length=\"20\" descr=\"Item code\" /><columnDef name=\"Qty\" type=\"NUMERIC\" nullable=\"true\" /><index unique=\"true\"><column name=\"Code\" /></index></TableDefXml>";
            public static Type InheritedType = typeof(BaseTable);
        }

        public class NullableRedefTable
        {
            /// <summary>
            /// Redefines only nullable, so the flattening test can check that Code keeps its base
            /// length of 10.
            /// </summary>
            public const string TableDefXml = "<TableDefXml name=\"N\"><inherits>B</inherits><columnRedef name=\"Code\" nullable=\"true\" /></TableDefXml>";
            public static Type InheritedType = typeof(BaseTable);
        }

        public class BadRedefTable
        {
            /// <summary>
            /// Given as a static property rather than a const field; the expected inner
            /// KeyNotFoundException, not an ArgumentException, shows the property is read and the
            /// failure comes from looking up the missing column Nope.
            /// </summary>
            public static string TableDefXml { get { return "<TableDefXml name=\"X\"><inherits>B</inherits><columnRedef name=\"Nope\" length=\"5\" /></TableDefXml>"; } }
            public static Type InheritedType = typeof(BaseTable);
        }

        [Fact]
        public void FlatteningPutsBaseColumnsFirstAndAppliesRedefinitions()
        {
            TableDefXml def = DbmTool.GetTableDef(typeof(DerivedTable), TableDefLayout.FlattenInheritance);
            Assert.Equal("D", def.Name);
            // The order is B's Id and Code followed by D's own Qty, so base columns come first.
            Assert.Equal(new[] { "Id", "Code", "Qty" }, def.ColumnDefs.Select(c => c.Name));
            ColumnDefXml code = def.ColumnDefs[1];
            Assert.Equal(20, code.Length);
            Assert.Equal("Item code", code.Description);
            Assert.True(def.ColumnDefs[0].PrimaryKey);
            Assert.True(def.ColumnDefs[2].Nullable);
            // Once the redefinitions are folded into the column definitions, none are left on the
            // flattened result.
            Assert.Null(def.ColumnRedefs);
            // Both Unique and its UniqueSpecified companion must be set, or the flag would not
            // count as given.
            Assert.True(def.Indices[0].Unique && def.Indices[0].UniqueSpecified);
            Assert.Equal(TableDefLayout.FlattenInheritance, def.Layout);
        }

        [Fact]
        public void FlatteningAppliesARedefinedNullability()
        {
            TableDefXml def = DbmTool.GetTableDef(typeof(NullableRedefTable), TableDefLayout.FlattenInheritance);
            Assert.True(def.ColumnDefs[1].Nullable);
            Assert.Equal(10, def.ColumnDefs[1].Length);
        }

        [Fact]
        public void OtherLayoutsKeepTheBaseApart()
        {
            TableDefXml follow = DbmTool.GetTableDef(typeof(DerivedTable), TableDefLayout.FollowInheritance);
            Assert.Equal("B", follow.InheritedTableDef.Name);
            // Following inheritance, D keeps only its own column plus its one unapplied
            // redefinition, and B is reachable through InheritedTableDef.
            Assert.Equal(new[] { "Qty" }, follow.ColumnDefs.Select(c => c.Name));
            Assert.Single(follow.ColumnRedefs);

            TableDefXml ignore = DbmTool.GetTableDef(typeof(DerivedTable), TableDefLayout.IgnoreInheritance);
            // Ignoring inheritance resolves no base definition; only the inherits name B is kept.
            Assert.Null(ignore.InheritedTableDef);
            Assert.Equal("B", ignore.Inherits);
        }

        [Fact]
        public void BadDefinitionsAreRejected()
        {
            Assert.Throws<ArgumentException>(() => DbmTool.GetTableDef(typeof(string), TableDefLayout.FlattenInheritance));
            // Assert.Throws matches the exact type, so the failure is wrapped in a plain Exception
            // whose inner exception carries the key lookup error.
            var ex = Assert.Throws<Exception>(() => DbmTool.GetTableDef(typeof(BadRedefTable), TableDefLayout.FlattenInheritance));
            Assert.IsType<KeyNotFoundException>(ex.InnerException);
        }
    }
}
