/*
 * Describes the TORDENIA_3PIC table, which adds an optional item code and an active flag to the
 * columns of TordeniaUserTableMasterDataV2. That base is taken in through the inherits element,
 * InheritedType and the base of Columns. TableDefXml and the Columns constants give the same
 * definitions and must be changed together.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaThreePLInvoicingConfigTable
    {
        #region TableDef

        public const string NAME = "TORDENIA_3PIC";
        public const string DESCR = "3PL Invoicing Configuration table";
        
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        /// <summary>
        /// ItemCode is nullable, so a configuration row may name no item. IsActive is CHAR(1) with
        /// a default of Y, so rows are active unless another value is written.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_3PIC"" objectName=""TordeniaThreePLInvoicingConfig"" descr=""3PL Invoicing Configuration table"">" +
            @"<inherits>TordeniaUserTableMasterDataV2</inherits>" +
            @"<columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code"" />" +
            @"<columnDef name=""IsActive"" type=""CHAR"" length=""1"" default=""Y"" propertyName=""IsActive"" descr=""Is the invoicing type active?"" />" +
        @"</TableDefXml>";
        
        public new class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
            public class ItemCode
            {
                public const string NAME = "ItemCode";
                public const string DESCR = "The item code";
                /// <summary>
                /// Matches length="50" given for ItemCode in TableDefXml.
                /// </summary>
                public const int LENGTH = 50;
            }

            public class IsActive
            {
                public const string NAME = "IsActive";
                public const string DESCR = "Is the invoicing type active?";
                public const int LENGTH = 1;
                /// <summary>
                /// Mirrors default="Y" in TableDefXml.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }
        }

        #endregion
    }
}
