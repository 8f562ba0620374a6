/*
 * Describes the TORDENIA_OSPR printer table. TableDefXml builds it on the V1 master-data base,
 * links each printer's Code to an element in TORDENIA_OSEL and links its PageSizeCode to
 * TORDENIA_PGSZ. The nested Columns classes give code the database names and descriptions of those
 * columns. The constants only repeat values from the XML, so both must be edited together.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// OSE - List of printers
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaOsePrinterTable
    {
        public const string NAME = "TORDENIA_OSPR";
        public const string DESCR = "OSE - List of printers";

        /// <summary>
        /// Unlike the other location tables, Code here references TORDENIA_OSEL, so a printer is a
        /// general element rather than a storage location. PageSizeCode is required and must exist
        /// in TORDENIA_PGSZ. New rows default to inactive-not-default: IsDefault "N", IsActive "Y".
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSPR\" objectName=\"TordeniaOsePrinter\" descr=\"OSE - List of printers\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" length=\"50\" /><columnDef name=\"WindowsPrinterName\" type=\"NVARCHAR\" length=\"254\" propertyName=\"WindowsPrinterName\" descr=\"The windows printer name\" /><columnDef name=\"IsDefault\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"N\" propertyName=\"Default\" descr=\"Indication if the printer is the default printer for this paper size. Y - Printer is default, N - Printer is not default.\" /><columnDef name=\"IsActive\" type=\"CHAR\" length=\"1\" nullable=\"true\" default=\"Y\" propertyName=\"Active\" descr=\"Indication if the printer is available. Y - Printer is available, N - Printer is not available.\" /><columnDef name=\"PageSizeCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"PageSizeCode\" descr=\"The page size this printer handles. Reference to TORDENIA_PGSZ.Code\" /><foreignKey referencedTable=\"TORDENIA_OSEL\"><column from=\"Code\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_PGSZ\"><column from=\"PageSizeCode\" to=\"Code\" /></foreignKey></TableDefXml>";
        
        /// <summary>
        /// Must name the same base as the inherits element in TableDefXml.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                /// <summary>
                /// Redeclares no constants, so every Code constant read through this class is the
                /// inherited one; the widened length of 50 comes only from the columnRedef in
                /// TableDefXml.
                /// </summary>
                public Code()
                {
                }
            }
            /// <summary>
            /// WindowsPrinterName has no nullable attribute in the XML, so every printer needs one,
            /// of up to 254 characters. Like the other column classes in this file, it carries no
            /// LENGTH constant, so that length lives only in the XML.
            /// </summary>
            public class WindowsPrinterName
            {
                public const string NAME = "WindowsPrinterName";
                public const string DESCR = "The windows printer name";
            }
            /// <summary>
            /// Default and Active are named after their propertyName values, while NAME holds the
            /// database columns IsDefault and IsActive.
            /// </summary>
            public class Default
            {
                public const string NAME = "IsDefault";
                public const string DESCR = "Indication if the printer is the default printer for this paper size. Y - Printer is default, N - Printer is not default.";
            }
            public class Active
            {
                public const string NAME = "IsActive";
                public const string DESCR = "Indication if the printer is available. Y - Printer is available, N - Printer is not available.";
            }
            /// <summary>
            /// Required, up to 8 characters long, and it must be an existing TORDENIA_PGSZ.Code.
            /// </summary>
            public class PageSizeCode
            {
                public const string NAME = "PageSizeCode";
                public const string DESCR = "The page size this printer handles. Reference to TORDENIA_PGSZ.Code";
            }
        }
    }
}
