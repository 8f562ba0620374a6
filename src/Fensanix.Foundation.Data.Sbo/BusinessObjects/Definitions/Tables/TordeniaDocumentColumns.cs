/*
 * Gathers column name constants for document header tables into one flat class. It covers both
 * time layouts: the split CreateDate/CreateTime and UpdateDate/UpdateTime columns of
 * TordeniaDocumentTable, and the single CreateDateTime and UpdateDateTime columns of
 * TordeniaDocument2Table. Code can therefore name either layout's columns without depending on a
 * specific table class. Only Canceled, DocEntry, DocStatus and ObjType carry a DESCR here.
 * DocStatus and ObjType appear in neither of those two table definitions.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class TordeniaDocumentColumns
    {
        public static class Canceled
        {
            public const string NAME = "Canceled";
            public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
        }

        public static class CreateDate
        {
            public const string NAME = "CreateDate";
        }

        /// <summary>
        /// CreateDateTime is the one TIMESTAMP column of the newer layout, while CreateDate
        /// (TIMESTAMP) and CreateTime (SMALLINT) together hold the same moment in the older layout;
        /// UpdateDateTime relates to UpdateDate and UpdateTime the same way.
        /// </summary>
        public static class CreateDateTime
        {
            public const string NAME = "CreateDateTime";
        }

        public static class CreateTime
        {
            public const string NAME = "CreateTime";
        }

        public static class CreatedBy
        {
            public const string NAME = "CreatedBy";
        }

        public static class DocEntry
        {
            public const string NAME = "DocEntry";
            public const string DESCR = "The document number";
        }

        public static class DocStatus
        {
            public const string NAME = "DocStatus";
            public const string DESCR = "The document status. O - Open, C - Closed";
        }

        public static class ObjType
        {
            public const string NAME = "ObjType";
            public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
        }

        public static class UpdateDate
        {
            public const string NAME = "UpdateDate";
        }

        public static class UpdateDateTime
        {
            public const string NAME = "UpdateDateTime";
        }

        public static class UpdateTime
        {
            public const string NAME = "UpdateTime";
        }

        public static class UserSign
        {
            public const string NAME = "UserSign";
        }

        public static class Version
        {
            public const string NAME = "Version";
        }
    }
}
