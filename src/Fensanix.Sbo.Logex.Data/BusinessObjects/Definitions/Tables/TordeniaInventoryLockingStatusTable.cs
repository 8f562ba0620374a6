using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// TORDENIA_INLS - Table definition.
    /// </summary>
    [SboCertificationDocGenColumnDescr( typeof( TordeniaUserTableMasterDataV1Table.Columns ) )]
    public class TordeniaInventoryLockingStatusTable
    {
        /// <summary>
        /// The status list takes all of its columns from TordeniaUserTableMasterDataV1, so the status
        /// codes that TORDENIA_INLD refers to come from that inherited code column.
        /// </summary>
        public const string NAME = "TORDENIA_INLS";
        public const string DESCR = "List of inventory locking statusses";

        public const string TableDefXml =
        "<TableDefXml name=\"TORDENIA_INLS\" objectName=\"TordeniaInventoryLockingStatus\" descr=\"List of inventory locking statusses\">" +
          "<inherits>TordeniaUserTableMasterDataV1</inherits>" +
        "</TableDefXml>";

        public static Type InheritedType = typeof( Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table );

        /// <summary>
        /// This class stays empty on purpose, because all columns come from the base class.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
        }
    }
}
