/*
 * Declares the bin master data table TORDENIA_OSBI on top of TordeniaUserTableMasterDataV1. A bin
 * takes its inherited Code, narrowed to 50 characters and tied to a storage location, and adds two
 * CHAR(1) flags that default to N. Unlike the document tables, this one declares neither an
 * archive name nor archivable, and its foreign key carries no flags attribute.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOseBinTable
    {
        /// <summary>
        /// Keyed by Code, which is also a foreign key to TORDENIA_OSSL.Code. A bin therefore exists only
        /// for a code that is already a storage location.
        /// </summary>
        public const string NAME = "TORDENIA_OSBI";
        public const string DESCR = "OSE - List of bins";

        /// <summary>
        /// Code is redefined to length 50 so it matches the TORDENIA_OSSL.Code it references.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_OSBI"" objectName=""TordeniaOseBin"" descr=""OSE - List of bins"">
            <inherits>TordeniaUserTableMasterDataV1</inherits>
            <columnRedef name=""Code"" length=""50"" />
            <columnDef name=""IsFixedItem"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsFixedItem"" descr=""Can only store the pre-defined items or can store every item. Y - Only predefined items can be stored on this location. N - Every item can be stored on this location"" />
            <columnDef name=""CanBeReplenished"" type=""CHAR"" length=""1"" default=""N"" propertyName=""CanBeReplenished"" descr=""Can be replenished."" />
            <foreignKey referencedTable=""TORDENIA_OSSL"">
                <column from=""Code"" to=""Code"" />
            </foreignKey>
        </TableDefXml>";

        /// <summary>
        /// Code-side counterpart of the inherits element TordeniaUserTableMasterDataV1.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// Code derives from the base Code class with an empty body, so it keeps the base constants
        /// unchanged; no constant here records the redefined length of 50.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV1Table.Columns         {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {}

            /// <summary>
            /// Only NAME and DESCR are given here; the length 1 and the default N appear only in
            /// TableDefXml.
            /// </summary>
            public class IsFixedItem
            {
                public const string NAME = "IsFixedItem";
                public const string DESCR = "Can only store the pre-defined items or can store every item. Y - Only predefined items can be stored on this location. N - Every item can be stored on this location";
            }
            /// <summary>
            /// As with IsFixedItem, the default N exists only in the XML; the description gives no
            /// meaning for Y.
            /// </summary>
            public class CanBeReplenished
            {
                public const string NAME = "CanBeReplenished";
                public const string DESCR = "Can be replenished.";
            }
        }
    }
}
