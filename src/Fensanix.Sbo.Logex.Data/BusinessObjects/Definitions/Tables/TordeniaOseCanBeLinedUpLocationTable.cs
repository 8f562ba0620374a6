/*
 * Declares TORDENIA_CBLU, a line table under TordeniaUserTableMasterDataLine that lists the
 * storage locations that can be lined up to one production line in TORDENIA_OSPL. Each row ties
 * ParentCode to a production line and CanBeLinedUpLocationCode to a storage location, both through
 * foreign keys, and adds a flag saying whether the ingredients must be produced. This definition
 * declares no index of its own, so the XML here does not stop the same location from being listed
 * twice under one parent.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
    public class TordeniaOseCanBeLinedUpLocationTable
    {
        /// <summary>
        /// Child rows of a TORDENIA_OSPL record, joined through ParentCode.
        /// </summary>
        public const string NAME = "TORDENIA_CBLU";
        public const string DESCR = "Locations that can be lined up to a certain production line";

        /// <summary>
        /// ParentCode is redefined to length 50 to reference TORDENIA_OSPL.Code.
        /// CanBeLinedUpLocationCode is required and must exist in TORDENIA_OSSL.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CBLU"" objectName=""TordeniaOseCanBeLinedUpLocation"" descr=""Locations that can be lined up to a certain production line"">
            <inherits>TordeniaUserTableMasterDataLine</inherits>
            <columnRedef name=""ParentCode"" length=""50"" descr=""Reference to TORDENIA_OSPL.Code"" />
            <columnDef name=""CanBeLinedUpLocationCode"" type=""NVARCHAR"" length=""50"" propertyName=""CanBeLinedUpLocationCode"" descr=""The location that can be lined up to a production line.  Reference to TORDENIA_OSSL.Code"" />
            <columnDef name=""IngredientMustBeProduced"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IngredientMustBeProduced"" descr=""The ingredients for this line need to be produced"" />
            <foreignKey referencedTable=""TORDENIA_OSPL"">
                <column from=""ParentCode"" to=""Code"" />
            </foreignKey>
            <foreignKey referencedTable=""TORDENIA_OSSL"">
                <column from=""CanBeLinedUpLocationCode"" to=""Code"" />
            </foreignKey>
        </TableDefXml>";

        /// <summary>
        /// Code-side counterpart of the inherits element TordeniaUserTableMasterDataLine.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);

        /// <summary>
        /// Only ParentCode, which is redefined, and the two added columns get classes; the
        /// inherited line columns come through the base Columns.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataLineTable.Columns         {
            /// <summary>
            /// Keeps the inherited constants and replaces DESCR with the columnRedef text. No
            /// constant records the redefined length of 50.
            /// </summary>
            public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode {
                public new const string DESCR = "Reference to TORDENIA_OSPL.Code";
            }

            /// <summary>
            /// Not marked nullable in the XML, and it has no LENGTH constant, although the column
            /// is NVARCHAR of length 50.
            /// </summary>
            public class CanBeLinedUpLocationCode
            {
                public const string NAME = "CanBeLinedUpLocationCode";
                public const string DESCR = "The location that can be lined up to a production line.  Reference to TORDENIA_OSSL.Code";
            }
            /// <summary>
            /// CHAR(1) with default N in TableDefXml; no constant here records that default.
            /// </summary>
            public class IngredientMustBeProduced
            {
                public const string NAME = "IngredientMustBeProduced";
                public const string DESCR = "The ingredients for this line need to be produced";
            }
        }
    }
}
