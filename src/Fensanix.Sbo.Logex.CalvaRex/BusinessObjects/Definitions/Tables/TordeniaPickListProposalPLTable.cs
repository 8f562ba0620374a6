/*
 * Describes the TORDENIA_PLPH proposal table, which extends the base picklist proposal table with
 * a single one-character column marking whether the robot split up a proposal. The column is
 * declared both in the TableDefXml string and as the nested U_PL_SplitUpByRobot constants, and the
 * two must stay in step.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr( typeof( TordeniaPickListProposalTable.Columns ) )]
    public class TordeniaPickListProposalPLTable
    {
        public const string NAME = "TORDENIA_PLPH";
        public const string DESCR = "List of picklist proposals";
        public const string ARCHIVE_NAME = "TORDENIA_AR_PLPH";
        public static System.Type InheritedType = typeof( TordeniaPickListProposalTable );

        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_PLPH"" objectName=""TordeniaPickListProposalPL"" descr=""List of picklist proposals"" archivable=""true""><inherits>TordeniaPickListProposalTable</inherits><columnDef name=""U_PL_SplitUpByRobot"" type=""CHAR"" length=""1"" default=""N"" propertyName=""U_PL_SplitUpByRobot"" descr=""Split up by Robot?"" /></TableDefXml>";

        public class Columns : TordeniaPickListProposalTable.Columns
        {
            #region Columns

            /// <summary>
            /// Default N here matches the default attribute in the XML above.
            /// </summary>
            public class U_PL_SplitUpByRobot
            {
                public const string NAME = "U_PL_SplitUpByRobot";
                public const string DESCR = "Split up by Robot?";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "N";
            }


            #endregion
        }
    }
}
