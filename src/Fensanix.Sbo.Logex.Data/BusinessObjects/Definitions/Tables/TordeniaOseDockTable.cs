using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of loading docks
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseDockTable
    {
        public const string NAME   = "TORDENIA_OSDO";
        public const string DESCR  = "OSE - List of loading docks";

        /// <summary>
        /// The XML is the definition the table is built from; the NAME, DESCR and column constants
        /// below repeat its values, so a change to a name, length, default or description must be
        /// made in both places. Code is widened to 50 and must match an existing TORDENIA_OSSL.Code, so
        /// every dock is also a storage location.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSDO\" objectName=\"TordeniaOseDock\" descr=\"OSE - List of loading docks\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"IsLoadingDock\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"IsLoadingDock\" descr=\"Can the dock be used for loading. Y - The dock can be used for loading, N - The dock is not allowed for loading\" /><columnDef name=\"IsUnloadingDock\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"IsUnloadingDock\" descr=\"Can the dock be used for unloading? Y - The dock can be used for unloading, N - The dock is not allowed for unloading\" /><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"Code\" to=\"Code\" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                public Code()
                {
                }
            }
            /// <summary>
            /// Stored as a single CHAR with "Y" or "N"; a new row gets "N", so a dock allows
            /// neither loading nor unloading until a flag is set.
            /// </summary>
            public class IsLoadingDock
            {
                public const string NAME = "IsLoadingDock";
                public const string DESCR = "Can the dock be used for loading. Y - The dock can be used for loading, N - The dock is not allowed for loading";
            }
            public class IsUnloadingDock
            {
                public const string NAME = "IsUnloadingDock";
                public const string DESCR = "Can the dock be used for unloading? Y - The dock can be used for unloading, N - The dock is not allowed for unloading";
            }
        }
    }
}
