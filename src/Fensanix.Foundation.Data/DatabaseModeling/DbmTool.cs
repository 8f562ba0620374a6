/*
 * Builds a TableDefXml from the XML string a type exposes through a static 'TableDefXml' member.
 * Unless inheritance is ignored, it resolves the base type named by a static 'InheritedType'
 * member by calling itself with the same layout, so the whole chain is loaded. FollowInheritance
 * links each level to its base. FlattenInheritance merges the base columns, applies the column
 * redefinitions to them and appends the derived columns.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.DatabaseModeling
{
    /// <summary>
    /// Database modeling tool class provider.
    /// </summary>
    public class DbmTool
    {
        /// <summary>
        /// Obtains Table Definition object for given DbData class.
        /// </summary>
        /// <param name="tableDefType">The Table Definition type.</param>
        /// <param name="layout">The table definition cross-inheritance layout.</param>
        /// <returns>The Table Definition object from the DbData class.</returns>
        /// <exception cref="ArgumentException">Occurs when the class type does not contain 'TableDef' field, or the inheritance is not accessible.</exception>
        public static TableDefXml GetTableDef(Type tableDefType, TableDefLayout layout)
        {
            // GetMember with default binding finds public members only, and the value is read with
            // a null target, so the member has to be static.
            MemberInfo[] members = tableDefType.GetMember("TableDefXml");

            if (members == null || members.Length < 1)
                throw new ArgumentException(string.Concat(@"Given type '", tableDefType, @"' does not implement member 'TableDefXml'"), @"tableDefType");

            string xmlDef;
            switch (members[0].MemberType)
            {
                case MemberTypes.Field:
                    xmlDef = (string) ((FieldInfo) members[0]).GetValue(null);
                    break;
                case MemberTypes.Property:
                    xmlDef = (string) ((PropertyInfo) members[0]).GetValue(null, null);
                    break;
                default:
                    throw new ArgumentException(string.Concat(@"Given type '", tableDefType, @"' has unsupported member 'TableDefXml'"), @"tableDefType");
            }

            TableDefXml tableDef = XmlHelper.ReadXml<TableDefXml>( xmlDef );
            // With IgnoreInheritance the definition is returned as parsed: Inherits is left
            // unresolved, ColumnRedefs stay unapplied and Layout keeps its default.
            if( layout == TableDefLayout.IgnoreInheritance )
                return tableDef;
            // A table without 'inherits' falls through to the final return unchanged for every
            // layout, so its Layout field keeps its default value, IgnoreInheritance.
            if (!string.IsNullOrEmpty(tableDef.Inherits))
            {
                members = tableDefType.GetMember("InheritedType");
                if (members == null || members.Length < 1)
                    throw new ArgumentException(string.Concat(@"Type '", tableDefType, @"' does not implement member 'InheritedType'"));

                Type inheritedType;
                switch (members[0].MemberType)
                {
                    case MemberTypes.Field:
                        inheritedType = (Type) ((FieldInfo) members[0]).GetValue(null);
                        break;
                    case MemberTypes.Property:
                        inheritedType = (Type) ((PropertyInfo) members[0]).GetValue(null, null);
                        break;
                    default:
                        throw new ArgumentException(string.Concat(@"Type '", tableDefType, @"' has unsupported member 'InheritedType'"));
                }

                // The recursive call uses the same layout, so with FlattenInheritance the base
                // definition already holds the columns of all its own ancestors and a redefinition
                // here can target any of them.
                TableDefXml inheritedTableDef = GetTableDef( inheritedType, layout );
                if( layout == TableDefLayout.FollowInheritance )
                {
                    tableDef.InheritedTableDef = inheritedTableDef;
                    tableDef.Layout = layout;
                }
                else
                {
                    TordeniaDictionary<string, ColumnDefXml> inheritedColumnDefs = new TordeniaDictionary<string, ColumnDefXml>( inheritedTableDef.ColumnDefs.Count );
                    for( int i = 0; i < inheritedTableDef.ColumnDefs.Count; ++i )
                        inheritedColumnDefs.Add( inheritedTableDef.ColumnDefs[i].Name, inheritedTableDef.ColumnDefs[i] );
                    // Redefinitions change the base column objects in place, so those objects
                    // carry the derived table's values from here on.
                    for (int i = 0; i < tableDef.ColumnRedefs.Count; ++i)
                    {
                        // will cause KeyNotFoundException if column does not exist in inherited table - that's what we expect
                        ColumnDefXml inheritedColumnDef = inheritedColumnDefs[tableDef.ColumnRedefs[i].Name];

                        // Only length, identity, nullable and a non-empty description are carried
                        // over from a redefinition; its other attributes are ignored.
                        if (tableDef.ColumnRedefs[i].NullableSpecified)
                            inheritedColumnDef.Nullable = tableDef.ColumnRedefs[i].Nullable;
                        if (tableDef.ColumnRedefs[i].LengthSpecified)
                            inheritedColumnDef.Length = tableDef.ColumnRedefs[i].Length;
                        if (tableDef.ColumnRedefs[i].IdentitySpecified)
                            inheritedColumnDef.Identity = tableDef.ColumnRedefs[i].Identity;
                        if (string.IsNullOrEmpty(tableDef.ColumnRedefs[i].Description) == false)
                            inheritedColumnDef.Description = tableDef.ColumnRedefs[i].Description;
                    }
                    // Base columns come first and derived ones follow: base [Id, Name] and derived
                    // [Age] give [Id, Name, Age]. The base list object becomes this table's list,
                    // and ColumnRedefs is cleared because it has already been applied.
                    inheritedTableDef.ColumnDefs.AddRange( tableDef.ColumnDefs );
                    tableDef.ColumnDefs = inheritedTableDef.ColumnDefs;
                    tableDef.ColumnRedefs = null;
                    tableDef.Layout = layout;
                }
            }
            return tableDef;
        }
    }
}
