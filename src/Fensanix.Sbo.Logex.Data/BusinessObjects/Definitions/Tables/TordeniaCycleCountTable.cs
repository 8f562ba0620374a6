namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Tordenia Cycle count business object definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaCycleCountTable
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CYCO";

        /// <summary>
        /// The table description shown to the user.
        /// </summary>
        public const string DESCR = "Cycle count";

        /// <summary>
        /// The table definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CYCO"" objectName=""TordeniaCycleCount"" descr=""Cycle count""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" propertyName=""BaseType"" descr=""The base type"" /><columnDef name=""CycleCountType"" type=""NVARCHAR"" length=""20"" propertyName=""CycleCountType"" descr=""The cycle count type."" /><columnDef name=""Difference"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Difference"" descr=""The difference in stock."" /><columnDef name=""StorLocCode"" type=""NVARCHAR"" length=""50"" propertyName=""StorLocCode"" descr=""Storage location code. Reference to TORDENIA_OSSL.Code."" /><columnDef name=""SkippedCount"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""SkippedCount"" descr=""User skipped the count?"" /><columnDef name=""SkipReasonCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""SkipReasonCode"" descr=""Skip reason code. Reference to TORDENIA_REAS.Code."" /><columnDef name=""SkipReasonFreeText"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""SkipReasonFreeText"" descr=""Reason free text for skipping count."" /><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""StorLocCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""SkipReasonCode"" to=""Code"" /></foreignKey><index><column name=""StorLocCode"" /><column name=""SkippedCount"" /></index></TableDefXml>";

        /// <summary>
        /// The base type here must stay in step with the inherits element in TableDefXml, which
        /// names TordeniaDataInternalKeyColumnsV2. StorLocCode is required and must match TORDENIA_OSSL.Code.
        /// SkipReasonCode may be null, but when it is set it must match TORDENIA_REAS.Code. The combined
        /// index on StorLocCode and SkippedCount serves lookups of counts by location together with
        /// their skipped flag. SkippedCount is nullable with a default of N, so rows may still hold
        /// null, and a filter on N alone leaves those rows out. Difference is required and uses
        /// precision 19 and scale 6. SkipReasonFreeText is limited to 254 characters.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// The Tordenia Cycle count business object column definitions.
        /// </summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'BaseType' information.
            /// </summary>
            public class BaseType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "BaseType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The base type";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'CycleCountType' information.
            /// </summary>
            public class CycleCountType
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "CycleCountType";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The cycle count type.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'Difference' information.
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
                public const string DESCR = "The difference in stock.";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'StorLocCode' information.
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
                public const string DESCR = "Storage location code. Reference to TORDENIA_OSSL.Code.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'SkippedCount' information.
            /// </summary>
            public class SkippedCount
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "SkippedCount";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "User skipped the count?";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;

                /// <summary>
                /// The default value.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'SkipReasonCode' information.
            /// </summary>
            public class SkipReasonCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "SkipReasonCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Skip reason code. Reference to TORDENIA_REAS.Code.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The <see cref="TordeniaCycleCountTable"/> business object column 'SkipReasonFreeText' information.
            /// </summary>
            public class SkipReasonFreeText
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "SkipReasonFreeText";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Reason free text for skipping count.";

                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 254;
            }
        }
    }
}
