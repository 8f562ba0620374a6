using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of packing lines
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOsePackingLineTable
    {
        public const string NAME = "TORDENIA_OSPA";
        public const string DESCR = "OSE - List of packing lines";

        /// <summary>
        /// Adds no columns; Code is widened to 50 and must exist in TORDENIA_OSSL, so each packing line
        /// is also a storage location.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSPA\" objectName=\"TordeniaOsePackingLine\" descr=\"OSE - List of packing lines\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"Code\" to=\"Code\" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                public Code()
                {
                }
            }
        }
    }
}
