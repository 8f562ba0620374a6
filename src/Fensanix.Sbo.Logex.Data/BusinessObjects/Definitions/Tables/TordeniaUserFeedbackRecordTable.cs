using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaUserFeedbackRecordTable
    {
        /// <summary>
        /// Must match the name attribute in TableDefXml.
        /// </summary>
        public const string NAME = "TORDENIA_UFRC";
        public const string DESCR = "TORDENIA user feedback records";
        /// <summary>
        /// Not archivable. The foreign key ties LinkId to TORDENIA_UFLN.InternalKey, so a record needs
        /// an existing link, and a link that still has records cannot be removed freely.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_UFRC\" objectName=\"TordeniaUserFeedbackRecord\" descr=\"TORDENIA user feedback records\" archivable=\"false\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"LinkId\" type=\"INTEGER\" propertyName=\"LinkId\" descr=\"The feeback link Id\" /><columnDef name=\"LinkUserSign\" type=\"INTEGER\" propertyName=\"LinkUserSign\" descr=\"The user for the record\" /><foreignKey referencedTable=\"TORDENIA_UFLN\" flags=\"Default\"><column from=\"LinkId\" to=\"InternalKey\" /></foreignKey></TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// The user feedback unique key
            /// </summary>
            public class LinkId
            {
                /// <summary>
                /// Must hold an existing TORDENIA_UFLN.InternalKey because of the foreign key.
                /// </summary>
                public const string NAME = "LinkId";
                public const string DESCR = "The feeback link Id";
            }

            /// <summary>
            /// The user feedback DI Company user sign
            /// </summary>
            public class LinkUserSign
            {
                /// <summary>
                /// An integer user sign, not nullable, so every record names a user.
                /// </summary>
                public const string NAME = "LinkUserSign";
                public const string DESCR = "The user for the record";
            }
        }
    }
}
