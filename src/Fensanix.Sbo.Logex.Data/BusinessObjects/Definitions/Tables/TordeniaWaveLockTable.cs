namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using System.Linq;

    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// This class represents the object definition of table TORDENIA_WALO.
    /// <br /><br />
    /// Table description : Wave lock table
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaWaveLockTable
    {
        /// <summary>The name of the table.</summary>
        public const string NAME = "TORDENIA_WALO";

        /// <summary>The description of the table.</summary>
        public const string DESCR = "Wave lock table";

        /// <summary>XML definition of the table.</summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_WALO\" objectName=\"TordeniaWaveLock\" descr=\"Wave lock table\">" +
                                            "<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
                                            "<columnDef name=\"WaveKey\" type=\"INTEGER\" propertyName=\"WaveKey\" descr=\"Reference to TORDENIA_WAVE.InternalKey\" />" +
                                            "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" />" +
                                            "<columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" nullable=\"true\" propertyName=\"QualityStatusCode\" descr=\"Reference to TORDENIA_QYST.Code\" />" +
                                            "<columnDef name=\"LocationCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"LocationCode\" descr=\"Reference to TORDENIA_OSSL.Code\" />" +
                                            "<columnDef name=\"Itri\" type=\"INTEGER\" nullable=\"true\" propertyName=\"Itri\" descr=\"Reference to TORDENIA_ITRI.InternalKey\" />" +
                                            "<columnDef name=\"LUID\" type=\"INTEGER\" nullable=\"true\" propertyName=\"LUID\" descr=\"Reference to TORDENIA_LUID.InternalKey\" />" +
                                            "<columnDef name=\"ZoneCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"ZoneCode\" descr=\"Reference to TORDENIA_OSZO.Code\" />" +
                                            "<foreignKey referencedTable=\"TORDENIA_WAVE\" flags=\"Default\"><column from=\"WaveKey\" to=\"InternalKey\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_OSSL\" flags=\"Default\"><column from=\"LocationCode\" to=\"Code\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_ITRI\" flags=\"Default\"><column from=\"Itri\" to=\"InternalKey\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_LUID\" flags=\"Default\"><column from=\"LUID\" to=\"InternalKey\" /></foreignKey>" +
                                            "<foreignKey referencedTable=\"TORDENIA_OSZO\" flags=\"Default\"><column from=\"ZoneCode\" to=\"Code\" /></foreignKey>" +
                                            "<index><column name=\"WaveKey\" /></index>" +
                                          "</TableDefXml>";

        /// <summary>Type of the inherited class.</summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>Definition of table columns.</summary>
        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>Definition of column Wave key.</summary>
            public class WaveKey
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "WaveKey";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_WAVE.InternalKey";
            }

            /// <summary>Definition of column Item code.</summary>
            public class ItemCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ItemCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to OITM.ItemCode";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Quality status code.</summary>
            public class QualityStatusCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "QualityStatusCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_QYST.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 8;
            }

            /// <summary>Definition of column Location code.</summary>
            public class LocationCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LocationCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_OSSL.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }

            /// <summary>Definition of column Itri.</summary>
            public class Itri
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "Itri";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_ITRI.InternalKey";
            }

            /// <summary>Definition of column LUID.</summary>
            public class LUID
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "LUID";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_LUID.InternalKey";
            }

            /// <summary>Definition of column Zone code.</summary>
            public class ZoneCode
            {
                /// <summary>The name of the column.</summary>
                public const string NAME = "ZoneCode";

                /// <summary>The description of the column.</summary>
                public const string DESCR = "Reference to TORDENIA_OSZO.Code";

                /// <summary>The length of the column.</summary>
                public const int LENGTH = 50;
            }
        }
    }
}
