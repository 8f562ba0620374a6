namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// Stores the warehouse table Columns.
    /// </summary>
    public class TordeniaWarehouseTableSOLMEREX : Data.BusinessObjects.Definitions.Tables.TordeniaWarehouseTable
    {
        /// <summary>
        /// Adds the internal warehouse column to the base warehouse table definition.
        /// </summary>
        public TordeniaWarehouseTableSOLMEREX()
        {
        }

        /// <summary>
        /// All the warehouse columns.
        /// </summary>
        public new class Columns : Data.BusinessObjects.Definitions.Tables.TordeniaWarehouseTable.Columns
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public Columns() : base()
            { }

            #region internal
            /// <summary>
            /// Holds the column definitions for the internal warehouse attribute.
            /// </summary>
            public static class InternalWhs
            {
                /// <summary>
                /// Name
                /// </summary>
                public const string NAME = "U_TORDENIA_SOLMEREX_IIWH";

                /// <summary>
                /// Description
                /// </summary>
                public const string DESCR = "Internal warehouse";

                /// <summary>
                /// Type
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Size
                /// </summary>
                public const int SIZE = 1;

                /// <summary>
                /// Sub type
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>
                /// Internal warehouse default value, default value is always N
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
            #endregion
        }
    }
}
