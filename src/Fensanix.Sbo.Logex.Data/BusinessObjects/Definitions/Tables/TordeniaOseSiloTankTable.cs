/*
 * Describes the TORDENIA_OSST silo and tank table. TableDefXml builds it on the V1 master-data
 * base and adds a fixed-item flag and a link to a consumption algorithm. The nested Columns
 * classes repeat the database names and descriptions of those columns. The constants only mirror
 * the XML, so edits must go to both.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of silos and tanks
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseSiloTankTable
    {
        public const string NAME   = "TORDENIA_OSST";
        public const string DESCR  = "OSE - List of silos and tanks";

        /// <summary>
        /// Code must exist in TORDENIA_OSSL, so each silo or tank is a storage location.
        /// ConsummationAlgorithm is optional and, when set, must exist in TORDENIA_EXTE.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSST\" objectName=\"TordeniaOseSiloTank\" descr=\"OSE - List of silos and tanks\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"IsFixedItem\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"IsFixedItem\" descr=\"Indication if this silo/tank stores only the pre-defined items or can store every item. Y - Only predefined items can be stored on this location. N - Every item can be stored on this location\" /><columnDef name=\"ConsummationAlgorithm\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"ConsummationAlgorithm\" descr=\"The consumation algoritme that is used by the silo/tank. Reference to TORDENIA_EXTE.Code\" /><foreignKey referencedTable=\"TORDENIA_OSSL\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_EXTE\"><column from=\"ConsummationAlgorithm\" to=\"Code\" /></foreignKey></TableDefXml>";

        /// <summary>
        /// Must name the same base as the inherits element of TableDefXml.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// Redeclares no constants, so Code constants read through this class are the
                /// inherited ones; the length of 50 exists only in the columnRedef.
                /// </summary>
                public Code()
                {
                }
            }

            public class IsFixedItem
            {
                /// <summary>
                /// Nullable with default N, so a silo or tank accepts every item unless this is set
                /// to Y, which limits it to predefined items.
                /// </summary>
                public const string NAME = "IsFixedItem";
                public const string DESCR = "Indication if this silo/tank stores only the pre-defined items or can store every item. Y - Only predefined items can be stored on this location. N - Every item can be stored on this location";
            }
            public class ConsummationAlgorithm
            {
                /// <summary>
                /// NAME uses the database spelling ConsummationAlgorithm, which queries must use as
                /// written. The column holds up to 8 characters, and that length is stated only in
                /// the XML.
                /// </summary>
                public const string NAME = "ConsummationAlgorithm";
                public const string DESCR = "The consumation algoritme that is used by the silo/tank. Reference to TORDENIA_EXTE.Code";
            }
        }
    }
}
