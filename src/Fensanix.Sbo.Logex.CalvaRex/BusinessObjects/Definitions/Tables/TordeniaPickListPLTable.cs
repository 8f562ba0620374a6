/*
 * Describes the TORDENIA_PLHE picklist table, which extends the base picklist table with four
 * integer counts for big and small boxes and envelopes, plus a one-character supervisor flag. Each
 * column is stated twice: once in the TableDefXml string and once as a nested class with NAME,
 * DESCR and default constants, so changing one means changing the other to match. The attribute
 * points column descriptions at the base table's Columns type, and InheritedType names that base
 * table as a Type value.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr( typeof( TordeniaPickListTable.Columns ) )]
    public class TordeniaPickListPLTable
    {
        public const string NAME = "TORDENIA_PLHE";
        public const string DESCR = "List of picklists";
        public const string ARCHIVE_NAME = "TORDENIA_AR_PLHE";
        public static System.Type InheritedType = typeof( TordeniaPickListTable );

        /// <summary>
        /// The inherits element names the base picklist table. Each columnDef's name equals its
        /// propertyName. The four counts are INTEGER with default 0, and the supervisor flag is
        /// CHAR of length 1 with default N.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_PLHE"" objectName=""TordeniaPickListPL"" descr=""List of picklists"" archivable=""true""><inherits>TordeniaPickListTable</inherits><columnDef name=""U_PL_BigBoxes"" type=""INTEGER"" default=""0"" propertyName=""U_PL_BigBoxes"" descr=""Amount of big boxes"" /><columnDef name=""U_PL_SmallBoxes"" type=""INTEGER"" default=""0"" propertyName=""U_PL_SmallBoxes"" descr=""Amount of small boxes"" /><columnDef name=""U_PL_BigEnvelopes"" type=""INTEGER"" default=""0"" propertyName=""U_PL_BigEnvelopes"" descr=""Amount of big envelopes"" /><columnDef name=""U_PL_SmallEnvelopes"" type=""INTEGER"" default=""0"" propertyName=""U_PL_SmallEnvelopes"" descr=""Amount of small envelopes"" /><columnDef name=""U_PL_ProcessedBySup"" type=""CHAR"" length=""1"" default=""N"" propertyName=""U_PL_ProcessedBySup"" descr=""Processed by supervisor?"" /></TableDefXml>";

        public class Columns : TordeniaPickListTable.Columns
        {
            #region Columns
            public class U_PL_BigBoxes
            {
                public const string NAME = "U_PL_BigBoxes";
                public const string DESCR = "Amount of big boxes";
                public const string DEFAULT_VALUE = "0";
            }

            public class U_PL_SmallBoxes
            {
                public const string NAME = "U_PL_SmallBoxes";
                public const string DESCR = "Amount of small boxes";
                public const string DEFAULT_VALUE = "0";
            }

            public class U_PL_BigEnvelopes
            {
                public const string NAME = "U_PL_BigEnvelopes";
                public const string DESCR = "Amount of big envelopes";
                public const string DEFAULT_VALUE = "0";
            }

            public class U_PL_SmallEnvelopes
            {
                public const string NAME = "U_PL_SmallEnvelopes";
                public const string DESCR = "Amount of small envelopes";
                public const string DEFAULT_VALUE = "0";
            }
            /// <summary>
            /// LENGTH 1 and default N match the CHAR flag in the XML; the integer count classes
            /// above carry no length constant.
            /// </summary>
            public class U_PL_ProcessedBySup
            {
                public const string NAME = "U_PL_ProcessedBySup";
                public const string DESCR = "Processed by supervisor?";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }

            #endregion
        }
    }
}
