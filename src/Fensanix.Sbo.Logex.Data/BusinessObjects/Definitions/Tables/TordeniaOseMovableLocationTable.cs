using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of movable locations
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseMovableLocationTable
    {
        public const string NAME   = "TORDENIA_OSML";
        public const string DESCR  = "OSE - List of movable locations";

        /// <summary>
        /// Adds no columns of its own; Code is widened to 50 and must already exist in TORDENIA_OSSL, so
        /// a movable location is a storage location with this extra classification.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSML\" objectName=\"TordeniaOseMovableLocation\" descr=\"OSE - List of movable locations\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"Code\" to=\"Code\" /></foreignKey></TableDefXml>";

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
