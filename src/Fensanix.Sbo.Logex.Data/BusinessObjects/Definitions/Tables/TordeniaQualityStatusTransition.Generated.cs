/*
 * Holds fixed schema data for the quality status transition table: its name and description, an
 * XML definition that builds on the master-data line base, and nested classes for its columns. A
 * row is one allowed move: the inherited ParentCode is the status being left, and
 * GoToQualityStatusCode is the status being reached. Each row also says whether the move asks for
 * a reason and which user group may make it. One column is redefined rather than added, which the
 * nested ParentCode class mirrors by hiding a single inherited constant.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Schema constants for TORDENIA_QSTT, the allowed moves from one quality status to another. Each
    /// row is a line under a TORDENIA_QYST status.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
    public class TordeniaQualityStatusTransitionTable
    {

        public TordeniaQualityStatusTransitionTable()
        {
        }

        public const string NAME = @"TORDENIA_QSTT";
        public const string DESCR = @"List of transitions between quality statuses";



    
        /// <summary>
        /// Both ParentCode (the status moved from) and GoToQualityStatusCode (the status moved to)
        /// are foreign keys to TORDENIA_QYST.Code, so both ends of a move must exist. The columnRedef
        /// changes only the description of the inherited ParentCode.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_QSTT"" objectName=""TordeniaQualityStatusTransition"" descr=""List of transitions between quality statuses""><inherits>TordeniaUserTableMasterDataLine</inherits><columnRedef name=""ParentCode"" descr=""Reference to TORDENIA_QYST.Code"" /><columnDef name=""GoToQualityStatusCode"" type=""NVARCHAR"" length=""8"" propertyName=""GoToQualityStatusCode"" descr=""Reference to TORDENIA_QYST.Code"" /><columnDef name=""AskForReason"" type=""CHAR"" length=""1"" default=""N"" propertyName=""AskForReason"" descr=""Ask for reason when transistion has been made"" /><columnDef name=""UserGroup"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""UserGroup"" descr=""The user group that can change the quality status"" /><foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default""><column from=""ParentCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_QYST"" flags=""Default""><column from=""GoToQualityStatusCode"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The line base is what supplies ParentCode, so the redefinition and the first foreign key
        /// in the XML both rely on it.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);

        public class Columns : TordeniaUserTableMasterDataLineTable.Columns
        {
            public Columns()
            {
            }

            /// <summary>
            /// Deriving from the base ParentCode class keeps that class's other constants reachable
            /// through this type, while the new keyword hides only the DESCR constant so it matches
            /// the columnRedef in the XML.
            /// </summary>
            public class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
            {
                public new const string DESCR = @"Reference to TORDENIA_QYST.Code";
            }
            /// <summary>
            /// Not nullable and without a default, so every transition names a target status. Its
            /// length of 8 has to hold any TORDENIA_QYST code, because the second foreign key
            /// rejects a code that does not exist there.
            /// </summary>
            public class GoToQualityStatusCode
            {
                public const string NAME = @"GoToQualityStatusCode";
                public const string DESCR = @"Reference to TORDENIA_QYST.Code";
                public const int LENGTH = 8;
            }
            /// <summary>
            /// Not nullable and defaults to N, so a move adds no prompt for a reason unless this is
            /// set to Y.
            /// </summary>
            public class AskForReason
            {
                public const string NAME = @"AskForReason";
                public const string DESCR = @"Ask for reason when transistion has been made";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = @"N";
            }
            /// <summary>
            /// Nullable and up to 20 characters, so a transition row may name no user group at all.
            /// </summary>
            public class UserGroup
            {
                public const string NAME = @"UserGroup";
                public const string DESCR = @"The user group that can change the quality status";
                public const int LENGTH = 20;
            }
        }
    }
}
