/*
 * Defines the pick list lock table TORDENIA_PLLO as constants: an XML definition that inherits the
 * internal key columns of TordeniaDataInternalKeyColumnsV2 and adds one column, PickListDocEntry,
 * with a foreign key to the pick list header TORDENIA_PLHE. InheritedType and the base class of
 * Columns name the same parent as the inherits element.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaPickListLockTable
    {
        public const String NAME = "TORDENIA_PLLO";
        public const String DESCR = "Pick list lock table";
        public const String ARCHIVE_NAME = "TORDENIA_AR_PLLO";
        public const String TableDefXml =
                 "<TableDefXml name=\"TORDENIA_PLLO\" objectName=\"TordeniaPickListLock\" descr=\"Pick list lock table\" archivable=\"true\">"
               +   "<inherits>TordeniaDataInternalKeyColumnsV2</inherits>"
               +   "<columnDef name=\"PickListDocEntry\" type=\"INTEGER\" propertyName=\"PickListDocEntry\" descr=\"Reference to TORDENIA_PLHE.DocEntry\" />"
               +   "<foreignKey referencedTable=\"TORDENIA_PLHE\" flags=\"Default\"><column from=\"PickListDocEntry\" to=\"DocEntry\" /></foreignKey>"
               + "</TableDefXml>";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Integer declared without nullable, so each lock row points at one pick list header
            /// through the foreign key; several lock rows may share a header, as no unique index is
            /// declared.
            /// </summary>
            public class PickListDocEntry
            {
                public const string NAME = "PickListDocEntry";
                public const string DESCR = "Reference to TORDENIA_PLHE.DocEntry";
            }
       }
    }
}
