/*
 * Table and column names for a table that summarises locked inventory quantities per document
 * line. Unlike the other table classes here, NAME has no leading "@", and the attribute references
 * TordeniaDataInternalKeyColumns instead of SboUserTableMasterDataColumns. Column names carry no
 * "U_TORDENIA_" prefix, only some columns define DESCR, and none define TYPE or SIZE.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumns))]
    public static class TordeniaDocumentLineLockTable_OLD
    {
        public const string NAME = "TORDENIA_DOLL";
        public const string DESCR = "Summary of locked inventory quantities per document line";

        /// <summary>
        /// Only BatchNum, DocEntry, LineNum, LockedQuantity, LockedQuantityUom2, ObjType and Uom2
        /// declare DESCR. Referring to DESCR on any other column class here fails to compile.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// Read together with DocEntry, ObjType and LineNum to tell which document line, and
            /// which batch on it, a lock row belongs to.
            /// </summary>
            public static class BatchNum
            {
                public const string NAME = "BatchNum";
                public const string DESCR = "The batch number of the line of the document for which the lock is held";
            }
            
            public static class Canceled
            {
                public const string NAME = "Canceled";
            }

            public static class CreateDate
            {
                public const string NAME = "CreateDate";
            }

            public static class CreateTime
            {
                public const string NAME = "CreateTime";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "DocEntry of the document for which the lock is held";
            }

            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
                public const string DESCR = "LineNum of the line of the document for which the lock is held";
            }

            /// <summary>
            /// The locked amount in the line's primary unit. It sits beside LockedQuantityUom2,
            /// which records the same lock in a second unit.
            /// </summary>
            public static class LockedQuantity
            {
                public const string NAME = "LockedQuantity";
                public const string DESCR = "The quantity of items locked";
            }

            /// <summary>
            /// Only meaningful together with Uom2, which names the unit this quantity is counted
            /// in. The two columns should be read and written as a pair.
            /// </summary>
            public static class LockedQuantityUom2
            {
                public const string NAME = "LockedQuantityUom2";
                public const string DESCR = "The quantity of items locked measured in Uom2";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "Type of the document for which the lock is held";
            }

            public static class Uom2
            {
                public const string NAME = "Uom2";
                public const string DESCR = "The secondary unit-of-measurement";
            }

            public static class UpdateDate
            {
                public const string NAME = "UpdateDate";
            }

            public static class UpdateTime
            {
                public const string NAME = "UpdateTime";
            }

            public static class UserSign
            {
                public const string NAME = "UserSign";
            }

            public static class Version
            {
                public const string NAME = "Version";
            }
        }
    }
}
