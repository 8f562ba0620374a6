/*
 * Collects, as nested static classes, the exact table, column and alias names that other code
 * needs when it addresses the BEAS_* tables and one item alias. Each level of nesting narrows the
 * path: for example, BeasDefinitions.Tables.BeasReservationLine.Columns.LinkType.NAME resolves to
 * "LINK_TYPE". The file holds only compile-time constants, so it keeps no state and needs no call
 * order. Every value is inlined into the code that reads it, so a changed value reaches another
 * assembly only after that assembly is rebuilt.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
    public static class BeasDefinitions
    {
        #region ItemInfo

        public static class ItemInfo
        {
            #region IsBeasVersionedItem

            public class IsBeasVersionedItem
            {
                /// <summary>
                /// This entry exposes its text through ALIASNAME rather than NAME, so code that
                /// looks for a NAME member by convention will not find it here.
                /// </summary>
                public const string ALIASNAME = "IsBeasVersionedItem";
            }

            #endregion
        }

        #endregion

        #region BeasVersions

        public static class BeasVersions
        {
            /// <summary>
            /// Unlike every other member in this file, this is an int, not a name. The literal
            /// 2023020000 is compiled into each reader, so changing it affects only callers that
            /// are rebuilt.
            /// </summary>
            public const int UsingBBD_OptionField = 2023020000;
        }
        #endregion

        #region Tables

        public static class Tables
        {
            #region BEAS_ITEM_VERSION

            /// <summary>
            /// The C# class names of this table's three columns match their stored names exactly,
            /// which is not true for every table below.
            /// </summary>
            public static class BeasItemVersion
            {
                public const string NAME = "BEAS_ITEM_VERSION";

                #region Columns

                public static class Columns
                {
                    #region ItemCode

                    public static class ItemCode
                    {
                        public const string NAME = "ItemCode";
                    }

                    #endregion

                    #region Status

                    public static class Status
                    {
                        public const string NAME = "Status";
                    }

                    #endregion

                    #region Version

                    public static class Version
                    {
                        public const string NAME = "Version";
                    }

                    #endregion
                }

                #endregion
            }
            #endregion

            #region BEAS_ITEM_VERSION_STATUS

            public static class BeasItemVersionStatus
            {
                public const string NAME = "BEAS_ITEM_VERSION_STATUS";

                #region Columns

                public static class Columns
                {
                    #region CanGRPO

                    public static class CanGRPO
                    {
                        public const string NAME = "CanGRPO";
                    }

                    #endregion

                    #region Status

                    /// <summary>
                    /// BeasItemVersion and BeasItemVersionStatus both define a column stored as
                    /// "Status", so SQL that touches both tables has to qualify it with the table
                    /// name to avoid an ambiguous column.
                    /// </summary>
                    public static class Status
                    {
                        public const string NAME = "Status";
                    }

                    #endregion
                }

                #endregion
            }
            #endregion

            #region BEAS_FTSTL

            /// <summary>
            /// Neither the class name nor the column class names match what is stored: the table is
            /// "BEAS_FTSTL", and the columns map to "POS_ID", "BELPOS_ID", "NUMMER" and "BELNR_ID".
            /// Queries must therefore use the NAME constants, never the class names.
            /// </summary>
            public static class BeasProductionLine
            {
                public const string NAME = "BEAS_FTSTL";

                #region Columns

                public static class Columns
                {
                    #region LineNum

                    /// <summary>
                    /// LineNum resolves to "POS_ID" and PositionId to "BELPOS_ID". The two are easy
                    /// to swap, and doing so compiles without error but addresses the other column.
                    /// </summary>
                    public static class LineNum
                    {
                        public const string NAME = "POS_ID";
                    }

                    #endregion

                    #region PositionId

                    public static class PositionId
                    {
                        public const string NAME = "BELPOS_ID";
                    }

                    #endregion

                    #region UniqueLineNum

                    public static class UniqueLineNum
                    {
                        public const string NAME = "NUMMER";
                    }

                    #endregion

                    #region WorkOrderId

                    public static class WorkOrderId
                    {
                        public const string NAME = "BELNR_ID";
                    }

                    #endregion
                }

                #endregion
            }
            #endregion

            #region BEAS_RESERVATION_LINE

            public static class BeasReservationLine
            {
                public const string NAME = "BEAS_RESERVATION_LINE";

                #region Columns

                /// <summary>
                /// The stored names here mix upper-case forms (BASE_*, LINK_*) with camel-case ones
                /// (BatchNum, DistNumber, InternalKey, SysNumber). They are kept verbatim; nothing
                /// in this file normalizes them.
                /// </summary>
                public static class Columns
                {
                    #region BaseDocEntry

                    public static class BaseDocEntry
                    {
                        public const string NAME = "BASE_DOCENTRY";
                    }

                    #endregion

                    #region BaseLinenum

                    public static class BaseLinenum
                    {
                        public const string NAME = "BASE_LINENUM";
                    }

                    #endregion

                    #region BaseLinenum2

                    /// <summary>
                    /// BASE_LINENUM2 is a separate column next to BASE_LINENUM, not an alias of it.
                    /// Each class maps to its own stored name.
                    /// </summary>
                    public static class BaseLinenum2
                    {
                        public const string NAME = "BASE_LINENUM2";
                    }

                    #endregion

                    #region BaseType

                    public static class BaseType
                    {
                        public const string NAME = "BASE_TYPE";
                    }

                    #endregion

                    #region BatchNum

                    public static class BatchNum
                    {
                        public const string NAME = "BatchNum";
                    }

                    #endregion

                    #region CreatedBy

                    public static class CreatedBy
                    {
                        public const string NAME = "CreatedBy";
                    }

                    #endregion

                    #region DistNumber

                    public static class DistNumber
                    {
                        public const string NAME = "DistNumber";
                    }

                    #endregion

                    #region InternalKey

                    public static class InternalKey
                    {
                        public const string NAME = "InternalKey";
                    }

                    #endregion

                    #region LinkDocentry

                    public static class LinkDocentry
                    {
                        public const string NAME = "LINK_DOCENTRY";
                    }

                    #endregion

                    #region LinkLinenum

                    public static class LinkLinenum
                    {
                        public const string NAME = "LINK_LINENUM";
                    }

                    #endregion

                    #region LinkType

                    public static class LinkType
                    {
                        public const string NAME = "LINK_TYPE";
                    }

                    #endregion

                    #region SboWhsCode

                    /// <summary>
                    /// The C# name carries an Sbo prefix, but the stored name is the plain
                    /// "WhsCode".
                    /// </summary>
                    public static class SboWhsCode
                    {
                        public const string NAME = "WhsCode";
                    }

                    #endregion

                    #region SysNumber

                    public static class SysNumber
                    {
                        public const string NAME = "SysNumber";
                    }

                    #endregion
                }

                #endregion
            }
            #endregion

            #region BEAS_WMS_PROPOSALPICKING

            /// <summary>
            /// WoDocEntry, WoLineNumber and WoLineNumber2 have the same entry/line/second-line
            /// shape as BASE_DOCENTRY, BASE_LINENUM and BASE_LINENUM2 on the reservation line, but
            /// they are spelled differently. Nothing here links the two sets, so any join has to
            /// pair them explicitly.
            /// </summary>
            public static class BeasWmsProposalPicking
            {
                public const string NAME = "BEAS_WMS_PROPOSALPICKING";
                #region Columns

                public static class Columns
                {
                    #region DocEntry

                    public static class DocEntry
                    {
                        public const string NAME = "DocEntry";
                    }

                    #endregion

                    #region WoDocEntry

                    public static class WoDocEntry
                    {
                        public const string NAME = "WoDocEntry";
                    }

                    #endregion

                    #region WoLineNumber

                    public static class WoLineNumber
                    {
                        public const string NAME = "WoLineNumber";
                    }

                    #endregion

                    #region WoLineNumber2

                    public static class WoLineNumber2
                    {
                        public const string NAME = "WoLineNumber2";
                    }

                    #endregion
                }
                #endregion
            }
            #endregion
        }

        #endregion
    }
}
