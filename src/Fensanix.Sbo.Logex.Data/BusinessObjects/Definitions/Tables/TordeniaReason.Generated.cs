/*
 * Holds fixed schema data for the reason master table: its name and description, an XML definition
 * that adds thirteen columns to the inherited master-data columns, and nested classes that give
 * each column's name, description, length and default. Eleven columns are Y/N flags, one per place
 * where a reason may be offered, alongside RequiresFreeText and the SequenceNumber display order.
 * The Code column that TORDENIA_QLOG.ReasonCode references is not declared here and comes from the
 * master-data base. LENGTH and DEFAULT_VALUE in the nested classes repeat the XML, so the two have
 * to be changed together.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for the reason master table TORDENIA_REAS. TORDENIA_QLOG.ReasonCode points at its
    /// Code column.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaReasonTable
    {
        public TordeniaReasonTable()
        {
        }

        public const string NAME = @"TORDENIA_REAS";
        public const string DESCR = @"List of user defined reasons";
        /// <summary>
        /// Every flag defaults to N, which its description reads as not usable there, so a reason
        /// stored with no flags set is offered in none of the listed places. All columns are
        /// nullable except UseForQuality, which is also the only flag typed NVARCHAR rather than
        /// CHAR. Defaults apply only to values left out, so an explicit null in a nullable flag is
        /// still possible and reads as neither Y nor N.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_REAS"" objectName=""TordeniaReason"" descr=""List of user defined reasons""><inherits>TordeniaUserTableMasterDataV1</inherits><columnDef name=""UseForPicking"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForPicking"" descr=""Y - This reason can be chosen during picking. N - This reason can NOT be chosen during picking."" /><columnDef name=""UseForShipping"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForShipping"" descr=""Y - This reason can be chosen during shipping. N - This reason can NOT be chosen during shipping."" /><columnDef name=""UseForSalesRetour"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForSalesRetour"" descr=""Y - This reason can be chosen during entry of a sales retour. N - This reason can NOT be chosen durig entry of a sales retour."" /><columnDef name=""UseForPurchaseRetour"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForPurchaseRetour"" descr=""Y - This reason can be chosen during entry of a purchase retour. N - This reason can NOT be chosen during entry of a purchase retour."" /><columnDef name=""UseForQualityStatusChange"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForQualityStatusChange"" descr=""Y - This reason can be chosen during change of a quality status. N - This reason can NOT be chosen during change of a quality status."" /><columnDef name=""UseForDirectCycleCount"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForDirectCycleCount"" descr=""Y - This reason can be chosen during direct cycle count. N - This reason can NOT be chosen during direct cycle count."" /><columnDef name=""UseForPurchaseReceipt"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForPurchaseReceipt"" descr=""Y - This reason can be chosen during purchase receipt. N - This reason can NOT be chosen during purchase receipt."" /><columnDef name=""UseForZoneType"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForZoneType"" descr=""Y - This reason can be chosen during Zone type. N - This reason can NOT be chosen during Zone type."" /><columnDef name=""UseForContainer"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseForContainer"" descr=""Y - This reason can be chosen for containers. N - This reason can NOT be chosen for containers."" /><columnDef name=""UseWhenDeviatingFromStandardProcess"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseWhenDeviatingFromStandardProcess"" descr=""Y - This reason can be chosen during Standard process deviation. N - This reason can NOT be chosen during Standard process deviation"" /><columnDef name=""SequenceNumber"" type=""INTEGER"" nullable=""true"" default=""0"" propertyName=""SequenceNumber"" descr=""The sequence number of the reason. Represents the order in which all reasons will be displayed"" /><columnDef name=""RequiresFreeText"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""RequiresFreeText"" descr=""Y - This reason requires additional information from the user. N - This reason does NOT requires additional information from the user."" /><columnDef name=""UseForQuality"" type=""NVARCHAR"" length=""1"" default=""N"" propertyName=""UseForQuality"" descr=""Y - This reason can be used in the Fensanix Quality module. N - This reason can NOT be used in the Fensanix Quality module."" /></TableDefXml>";
        /// <summary>
        /// The master-data base is what provides the Code column, which is the target of the
        /// foreign key on TORDENIA_QLOG.ReasonCode.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Unlike the quality status flag classes, each flag class here carries LENGTH 1 and
            /// DEFAULT_VALUE N, matching the XML's length and default for that column.
            /// </summary>
            public class UseForPicking
            {
                public const string NAME = @"UseForPicking";
                public const string DESCR = @"Y - This reason can be chosen during picking. N - This reason can NOT be chosen during picking.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForShipping
            {
                public const string NAME = @"UseForShipping";
                public const string DESCR = @"Y - This reason can be chosen during shipping. N - This reason can NOT be chosen during shipping.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// The sales return and purchase return flags are separate, so a reason can be offered
            /// for one kind of return and not the other.
            /// </summary>
            public class UseForSalesRetour
            {
                public const string NAME = @"UseForSalesRetour";
                public const string DESCR = @"Y - This reason can be chosen during entry of a sales retour. N - This reason can NOT be chosen durig entry of a sales retour.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForPurchaseRetour
            {
                public const string NAME = @"UseForPurchaseRetour";
                public const string DESCR = @"Y - This reason can be chosen during entry of a purchase retour. N - This reason can NOT be chosen during entry of a purchase retour.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// Its description covers choosing a reason when a quality status changes;
            /// TORDENIA_QSTT.AskForReason, by its description, marks the moves where a reason is
            /// asked for.
            /// </summary>
            public class UseForQualityStatusChange
            {
                public const string NAME = @"UseForQualityStatusChange";
                public const string DESCR = @"Y - This reason can be chosen during change of a quality status. N - This reason can NOT be chosen during change of a quality status.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForDirectCycleCount
            {
                public const string NAME = @"UseForDirectCycleCount";
                public const string DESCR = @"Y - This reason can be chosen during direct cycle count. N - This reason can NOT be chosen during direct cycle count.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForPurchaseReceipt
            {
                public const string NAME = @"UseForPurchaseReceipt";
                public const string DESCR = @"Y - This reason can be chosen during purchase receipt. N - This reason can NOT be chosen during purchase receipt.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForZoneType
            {
                public const string NAME = @"UseForZoneType";
                public const string DESCR = @"Y - This reason can be chosen during Zone type. N - This reason can NOT be chosen during Zone type.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            public class UseForContainer
            {
                public const string NAME = @"UseForContainer";
                public const string DESCR = @"Y - This reason can be chosen for containers. N - This reason can NOT be chosen for containers.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// Its class name begins with UseWhen rather than UseFor, but it is a Y/N flag with the
            /// same length and default as the others.
            /// </summary>
            public class UseWhenDeviatingFromStandardProcess
            {
                public const string NAME = @"UseWhenDeviatingFromStandardProcess";
                public const string DESCR = @"Y - This reason can be chosen during Standard process deviation. N - This reason can NOT be chosen during Standard process deviation";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// This class has no LENGTH because the column is an integer. DEFAULT_VALUE is still a
            /// string, "0", so code that wants a number has to parse it. Reasons left at the
            /// default all get 0 and so tie: with three reasons set to 0, 0 and 5, the two zeros
            /// sort before the 5 but have no order between them from this column alone.
            /// </summary>
            public class SequenceNumber
            {
                public const string NAME = @"SequenceNumber";
                public const string DESCR = @"The sequence number of the reason. Represents the order in which all reasons will be displayed";
                public const string DEFAULT_VALUE = @"0";
            }
            /// <summary>
            /// By its description, Y means the user must give extra information; the place that
            /// text is stored is TORDENIA_QLOG.ReasonFreeText, which is nullable and holds up to
            /// 254 characters.
            /// </summary>
            public class RequiresFreeText
            {
                public const string NAME = @"RequiresFreeText";
                public const string DESCR = @"Y - This reason requires additional information from the user. N - This reason does NOT requires additional information from the user.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// Has no nullable attribute, unlike every other flag here, so it always holds a value,
            /// N when none is given; its NVARCHAR type still holds at most one character, as LENGTH
            /// 1 states.
            /// </summary>
            public class UseForQuality
            {
                public const string NAME = @"UseForQuality";
                public const string DESCR = @"Y - This reason can be used in the Fensanix Quality module. N - This reason can NOT be used in the Fensanix Quality module.";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
        }
    }
}
