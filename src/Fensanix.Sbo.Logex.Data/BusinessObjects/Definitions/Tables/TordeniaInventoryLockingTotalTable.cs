using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Class containing metadata for Inventory Locking Total Table <see cref="Definitions.Tables.TordeniaInventoryLockingTotalTable.NAME_DOES_NOT_EXIST"/> definition.
    /// </summary>
    public static class TordeniaInventoryLockingTotalTable
    {
        /// <summary>
        /// Definition of the table name.
        /// </summary>
        public const String NAME_DOES_NOT_EXIST = "TORDENIA_INVT";
        /// <summary>
        /// Definition of a class for the columns.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Definition of the <see cref="BatchNumber"/> column properties.
            /// </summary>
            public static class BatchNumber
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "BatchNumber";
            }

            /// <summary>
            /// Definition of the <see cref="BestBeforeDate"/> column properties.
            /// </summary>
            public static class BestBeforeDate
            {
                /// <summary>
                /// Column names in this table are plain strings without the "U_" prefix of user
                /// fields. Queries that read the locking summary must use these names exactly as
                /// they are spelled.
                /// </summary>
                public const string NAME = "BestBeforeDate";
            }
            /// <summary>
            /// Definition of the <see cref="InternalKey"/> column properties.
            /// </summary>
            public static class InternalKey
            {
                /// <summary>
                /// Internal key of a locking summary row. LogUnitIdentKey in this table refers to
                /// the InternalKey of the logistic unit table in the same way.
                /// </summary>
                public const string NAME = "InternalKey";
            }
            /// <summary>
            /// Definition of the <see cref="ItemCode"/> column properties.
            /// </summary>
            public static class ItemCode
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "ItemCode";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Reference to OITM.ItemCode";

            }

            /// <summary>
            /// Definition of the <see cref="LogUnitIdentKey"/> column properties.
            /// </summary>
            public static class LogUnitIdentKey
            {
                /// <summary>
                /// Definition of the column name.
                /// </summary>
                public const String NAME = "LogUnitIdentKey";

                /// <summary>
                /// Definition of the column description.
                /// </summary>
                public const String DESCR = "Reference to TORDENIA_LUID.InternalKey";
            }
            /// <summary>
            /// Definition of the <see cref="Quantity"/> column properties.
            /// </summary>
            public static class Quantity
            {
                /// <summary>
                /// Locked quantity for the row. No unit or conversion is declared for it here, so
                /// callers must agree on which unit it is in before they add or compare values.
                /// </summary>
                public const String NAME = "Quantity";
            }
            /// <summary>
            /// Definition of the <see cref="SSCC"/> column properties.
            /// </summary>
            public static class SSCC
            {
                /// <summary>
                /// SSCC, batch number and serial number sit side by side as separate columns. This
                /// lets a summary row identify stock by shipping container, by batch or by serial.
                /// </summary>
                public const string NAME = "SSCC";
            }
            /// <summary>
            /// Definition of the <see cref="SerialNum"/> column properties.
            /// </summary>
            public static class SerialNum
            {
                /// <summary>
                /// Column name constant only. Unlike ItemCode and LogUnitIdentKey, this class has
                /// no description, type or size constants.
                /// </summary>
                public const string NAME = "SerialNum";
            }
        }
    }
}
