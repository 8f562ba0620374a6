/*
 * Adds one text column to SboAlternateCatNumTable's definition. The Columns class hides the
 * inherited one and derives from it, so Columns reaches both the base columns and
 * SubstituteItemDescr.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaAlternateCatNumTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboAlternateCatNumTable
    {
        #region Public Properties       

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboAlternateCatNumTable.Columns
        {

            public static class SubstituteItemDescr
            {
                public const string NAME = "U_TORDENIA_SIDE";
                public const string DESCR = "Substitute descr.";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// Alpha width of 100 characters. These values are const, so assemblies that read
                /// them bake them in at compile time and must be rebuilt if a value here changes.
                /// </summary>
                public const int SIZE = 100;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                
            }

        } // Columns.

        #endregion
    } // Table.
} // Namespace.
