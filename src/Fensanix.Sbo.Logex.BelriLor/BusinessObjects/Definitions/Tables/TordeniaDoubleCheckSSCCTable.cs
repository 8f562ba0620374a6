/*
 * Names the table TORDENIA_SOLMEREX_DCSS and its columns as constants for code that reads or
 * writes SSCC double-check rows. Unlike the SOLMEREX table extensions, the class derives from
 * nothing. Its column classes hold only NAME and sometimes DESCR, with no type or size, so nothing
 * here says how the columns are created. A row carries an SSCC, the LUID of its unit, base
 * document keys (BaseType, BaseEntry, BaseDocNum), a shipped flag, and cancel, audit and version
 * columns.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects.Definitions.Tables
{
    public class TordeniaDoubleCheckSSCCTable
    {
        #region Table properties and methods

        /// <summary>
        /// Table name. The pick list type flag U_TORDENIA_SOLMEREX_DCSS uses the same suffix, which ties the
        /// two together by convention.
        /// </summary>
        public const string NAME = "TORDENIA_SOLMEREX_DCSS";
        public const string DESCR = "SSCC's to be double checked for delivery";

        #endregion

        #region Columns class

        public class Columns
        {
            #region BaseDocNum
            /// <summary>
            /// BaseType, BaseEntry and BaseDocNum together name a source document, because an entry
            /// or doc number alone does not say which document type it belongs to. Keep all three
            /// consistent when writing a row.
            /// </summary>
            public static class BaseDocNum
            {
                public const string NAME = "BaseDocNum";
                public const string DESCR = "The base doc num";
            }
            #endregion

            #region BaseEntry
            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
                public const string DESCR = "The base entry";
            }
            #endregion

            #region BaseType
            public static class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "The base type";
            }
            #endregion

            #region Canceled
            /// <summary>
            /// Canceled, CreateDateTime, InternalKey, UpdateDateTime, UserSign and Version give
            /// only NAME, with no DESCR.
            /// </summary>
            public static class Canceled
            {
                public const string NAME = "Canceled";
            }
            #endregion

            #region CreateDateTime
            public static class CreateDateTime
            {
                public const string NAME = "CreateDateTime";
            }
            #endregion

            #region InternalKey

            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            #endregion

            #region IsShipped
            public static class IsShipped
            {
                public const string NAME = "IsShipped";
                public const string DESCR = "Indication if the SSCC is shipped.";
            }
            #endregion

            #region LUID
            /// <summary>
            /// As its description says, this refers to TORDENIA_LUID.InternalKey, so the logistic unit
            /// must exist there before a row points at it.
            /// </summary>
            public static class LUID
            {
                public const string NAME = "LUID";
                public const string DESCR = "The LUID. Reference to TORDENIA_LUID.InternalKey";
            }
            #endregion

            #region SSCC
            /// <summary>
            /// SSCC is the code on the unit itself, kept apart from LUID, which holds the key of
            /// that unit's TORDENIA_LUID row, so a row can be checked by comparing the two.
            /// </summary>
            public static class SSCC
            {
                public const string NAME = "SSCC";
                public const string DESCR = "SSCC code assigned (and attached) to the unit";
            }
            #endregion

            #region UpdateDateTime
            public static class UpdateDateTime
            {
                public const string NAME = "UpdateDateTime";
            }
            #endregion

            #region UserSign
            public static class UserSign
            {
                public const string NAME = "UserSign";
            }
            #endregion

            #region Version

            /// <summary>
            /// Version, UpdateDateTime and UserSign are plain column names, and nothing in this
            /// class sets or increments them.
            /// </summary>
            public static class Version
            {
                public const string NAME = "Version";
            }

            #endregion
        }
        #endregion
    }
}
