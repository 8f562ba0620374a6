namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Tordenia cycle count registration business object definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaCycleCountRegistrationTable
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CCRE";

        /// <summary>
        /// The table description shown to the user.
        /// </summary>
        public const string DESCR = "Cycle count registration";

        /// <summary>
        /// The table definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CCRE"" objectName=""TordeniaCycleCountRegistration"" descr=""Cycle count registration""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Reference to OITM.ItemCode"" /><columnDef name=""Difference"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Difference"" descr=""The difference in stock"" /><columnDef name=""CurrentStock"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""CurrentStock"" descr=""The current stock"" /><columnDef name=""DifferenceUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""DifferenceUom2"" descr=""The difference in stock uom2"" /><columnDef name=""CurrentStockUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""CurrentStockUom2"" descr=""The current stock uom2"" /><columnDef name=""LogUnitIdentKey"" type=""INTEGER"" nullable=""true"" propertyName=""LogUnitIdentKey"" descr=""Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey"" /><columnDef name=""StorLocCode"" type=""NVARCHAR"" length=""50"" propertyName=""StorLocCode"" descr=""Storage location code. Reference to TORDENIA_OSSL.Code"" /><columnDef name=""ItemTransactionalInfoKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemTransactionalInfoKey"" descr=""Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey"" /><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""LineStatus"" descr=""The status of the line. O - Open (can be processed), R - Recount needed, C - Closed (cannot be processed, the relevant recount has been completed)"" /><columnDef name=""ParentCountKey"" type=""INTEGER"" nullable=""true"" propertyName=""ParentCountKey"" descr=""The key of the parent cycle count registration. Reference to the very first original count: TORDENIA_CCRE.InternalKey"" /><foreignKey referencedTable=""TORDENIA_LUID"" flags=""Default""><column from=""LogUnitIdentKey"" to=""InternalKey"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""StorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default""><column from=""ItemTransactionalInfoKey"" to=""InternalKey"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The base type here must stay in step with the inherits element in TableDefXml, which
        /// names TordeniaDataInternalKeyColumnsV2. Foreign keys require LogUnitIdentKey to match
        /// TORDENIA_LUID.InternalKey, StorLocCode to match TORDENIA_OSSL.Code, and ItemTransactionalInfoKey
        /// to match TORDENIA_ITRI.InternalKey. LogUnitIdentKey and ItemTransactionalInfoKey may be null,
        /// while StorLocCode may not. ItemCode is described as a reference to OITM.ItemCode, but no
        /// foreign key enforces it. ParentCountKey points back into this same table, TORDENIA_CCRE, yet
        /// no foreign key or index is declared for it. Its description says it always names the
        /// very first original count, not the count directly before it, so every recount of one
        /// count carries the same parent key. LineStatus defaults to O. R means a recount is
        /// needed, and C means the line is closed once the relevant recount has been completed.
        /// Difference and CurrentStock are required, while their Uom2 counterparts may be null.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column definitions.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'ItemCode' information.
            /// </summary>
            public class ItemCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ItemCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Reference to OITM.ItemCode";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'Difference' information.
            /// </summary>
            public class Difference
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Difference";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The difference in stock";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'CurrentStock' information.
            /// </summary>
            public class CurrentStock
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "CurrentStock";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The current stock";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'DifferenceUom2' information.
            /// </summary>
            public class DifferenceUom2
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DifferenceUom2";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The difference in stock uom2";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'CurrentStockUom2' information.
            /// </summary>
            public class CurrentStockUom2
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "CurrentStockUom2";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The current stock uom2";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'LogUnitIdentKey' information.
            /// </summary>
            public class LogUnitIdentKey
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "LogUnitIdentKey";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Logistic unit identification key. Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'StorLocCode' information.
            /// </summary>
            public class StorLocCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "StorLocCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'ItemTransactionalInfoKey' information.
            /// </summary>
            public class ItemTransactionalInfoKey
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ItemTransactionalInfoKey";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Item transaction information key (Batch number, BBD, ...). Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'LineStatus' information.
            /// </summary>
            public class LineStatus
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "LineStatus";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The status of the line. O - Open (can be processed), R - Recount needed, C - Closed (cannot be processed, the relevant recount has been completed)";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "O";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountRegistrationTable"/> business object column 'ParentCountKey' information.
            /// </summary>
            public class ParentCountKey
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ParentCountKey";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The key of the parent cycle count registration. Reference to the very first original count: TORDENIA_CCRE.InternalKey";
            }
        }
    }
}
