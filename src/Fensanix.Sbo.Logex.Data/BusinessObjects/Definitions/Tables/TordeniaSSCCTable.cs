/*
 * Describes the TORDENIA_SSCC table in two parallel forms: the TableDefXml string, and nested
 * constant classes whose NAME and DESCR repeat the XML attributes. For each generator the table
 * holds a start, an end and a current SSCC data part. Internal-key columns come from
 * TordeniaDataInternalKeyColumnsV1, which is named in three places that must agree: the <inherits>
 * element, InheritedType, and the base class of Columns.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaSSCCTable
    {
        public const String NAME = "TORDENIA_SSCC";
        public const String DESCR = "List of SSCC generators and their status";
        
        /// <summary>
        /// All three columns are NVARCHAR(20) and carry no nullable attribute, unlike the
        /// explicitly nullable columns in the other table definitions. No code links the XML to the
        /// Columns constants, so a rename or description change must be made in both.
        /// </summary>
        public const String TableDefXml =
            @"<TableDefXml name=""TORDENIA_SSCC"" objectName=""TordeniaSSCC"" descr=""List of SSCC generators and their status"">" +
            @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
            @"<columnDef name=""StartRange"" type=""NVARCHAR"" length=""20"" propertyName=""StartRange"" descr=""Data-part of first SSCC that can be assigned by this generator"" />" +
            @"<columnDef name=""EndRange"" type=""NVARCHAR"" length=""20"" propertyName=""EndRange"" descr=""Data-part of last SSCC that can be assigned by this generator"" />" +
            @"<columnDef name=""CurrentSSCC"" type=""NVARCHAR"" length=""20"" propertyName=""CurrentSSCC"" descr=""Data-part of current SSCC that is assigned by this generator"" />" +
            @"</TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public class StartRange
            {
                public const String NAME = "StartRange";
                public const String DESCR = "Data-part of first SSCC that can be assigned by this generator";
            }

            public class EndRange
            {
                public const String NAME = "EndRange";
                public const String DESCR = "Data-part of last SSCC that can be assigned by this generator";
            }

            public class CurrentSSCC
            {
                public const String NAME = "CurrentSSCC";
                public const String DESCR = "Data-part of current SSCC that is assigned by this generator";
            }
        }
    }
}
