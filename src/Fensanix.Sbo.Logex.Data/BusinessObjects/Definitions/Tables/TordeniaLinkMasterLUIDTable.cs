/*
 * Describes the TORDENIA_LMLU table, where each row pairs a master LUID with a child LUID, both of
 * them InternalKey values of TORDENIA_LUID. The schema is given as a TableDefXml string and as
 * nested Columns constants holding the column names and descriptions. Columns derives from the
 * base TordeniaDataInternalKeyColumnsV2Table.Columns, and InheritedType names the same base as the
 * XML inherits element.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaLinkMasterLUIDTable
    {
        public const string NAME = "TORDENIA_LMLU";
        public const string DESCR = "Link master LUID to child LUID";
        /// <summary>
        /// Both columns have a foreign key to TORDENIA_LUID.InternalKey. There is no unique index, so
        /// the same pair can be stored more than once.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_LMLU\" objectName=\"TordeniaLinkMasterLUID\" descr=\"Link master LUID to child LUID\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"MasterLUID\" type=\"INTEGER\" propertyName=\"MasterLUID\" descr=\"Reference to TORDENIA_LUID.InternalKey\" /><columnDef name=\"LUID\" type=\"INTEGER\" propertyName=\"LUID\" descr=\"Reference to TORDENIA_LUID.InternalKey\" /><foreignKey referencedTable=\"TORDENIA_LUID\"><column from=\"MasterLUID\" to=\"InternalKey\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_LUID\"><column from=\"LUID\" to=\"InternalKey\" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Both classes carry the same DESCR because both columns point into TORDENIA_LUID.
            /// Only the column name tells the master side from the child side.
            /// </summary>
            public class MasterLUID
            {
                public const string NAME = "MasterLUID";
                public const string DESCR = "Reference to TORDENIA_LUID.InternalKey";
            }

            public class LUID
            {
                public const string NAME = "LUID";
                public const string DESCR = "Reference to TORDENIA_LUID.InternalKey";
            }
        }
    }
}
