using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Class containing metadata for Fensanix Unit Of Measurement Table <see cref="TordeniaUomTable"/> definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaUomTable
    {
        /// <summary>
        /// Definition of the table name.
        /// </summary>
        public const String NAME = "@TORDENIA_PUOM";
        /// <summary>
        /// Definition of the table description.
        /// </summary>
        public const String DESCR = "Fensanix units of measurement.";
        /// <summary>
        /// Definition of the log table name.
        /// </summary>
        /// <remarks>
        /// As can be seen from this code snippet, it is possible to have these constants defined, even when the 
        /// physical table does not exist yet. But in this case it is important, that the development team
        /// keeps this documentation up to date and make sure to add new columns in the defined order
        /// and if it does not match, change the order in the C# definition and not for the physical database table.
        /// </remarks>
        public const String LOG_TABLE_NAME = "@APMX_PUOM";
 
        /// <summary>
        /// Definition of a class for the columns.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Definition of the <see cref="Code"/> column properties.
            /// </summary>
            public static class Code
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "Code";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "UOM code";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Definition of the column size.
                /// </summary>
                public const Int32 LENGTH = 8;

            }

            /// <summary>
            /// Definition of the <see cref="MeasureTypeCode"/> column properties.
            /// </summary>
            public static class MeasureTypeCode
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "U_MeasureTypeCode";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Fensanix measure type code. Reference to @TORDENIA_PMTY.Code";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Definition of the column size.
                /// </summary>
                public const Int32 SIZE = 8;

                /// <summary>
                /// Definition of the column subtype.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Definition of the <see cref="Name"/> column properties.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "Name";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "UOM Description";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Definition of the <see cref="QuantityToBase"/> column properties.
            /// </summary>
            public static class QuantityToBase
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "U_QuantityToBase";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Qty to base";

                /// <summary>
                /// Definition of the column field type.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Float;

                /// <summary>
                /// Definition of the column size.
                /// </summary>
                public const Int32 SIZE = 0;

                /// <summary>
                /// Definition of the column subtype.
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }
        }
    }
}
