/*
 * Defines TORDENIA_PLDD, which holds name and value rows of delivery data for each pick list, tied
 * by DocEntry to TORDENIA_PLHE. Unlike the OSE tables, it inherits no master data table and has no
 * attribute or InheritedType. It declares its own identity primary key. Its XML is marked
 * archiveable, and ARCHIVE_NAME holds the matching TORDENIA_AR_ name.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   public class TordeniaPickListDeliveryDataTable
   {
      public const string NAME = "TORDENIA_PLDD";
      public const string DESCR = "Deliver data for the picklists";
      public const string ARCHIVE_NAME = "TORDENIA_AR_PLDD";
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PLDD\" objectName=\"TordeniaPickListDeliveryData\" descr=\"Deliver data for the picklists\" archiveable=\"true\"><columnDef name=\"InternalKey\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"InternalKey\" descr=\"Unique key identifying the record\" /><columnDef name=\"DocEntry\" type=\"INTEGER\" propertyName=\"DocEntry\" descr=\"The doc entry of the pick list\" /><columnDef name=\"Name\" type=\"NVARCHAR\" length=\"20\" propertyName=\"Name\" descr=\"Name of the object\" /><columnDef name=\"Value\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"Value\" descr=\"The value of the delivery data\" /><columnDef name=\"ConvertorCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ConvertorCode\" descr=\"Code of the convertor used to convert the value to text and vice versa\" /><foreignKey referencedTable=\"TORDENIA_PLHE\"><column from=\"DocEntry\" to=\"DocEntry\" /></foreignKey></TableDefXml>";
   
      public class Columns
      {
         /// <summary>
         /// Declared as an identity primary key, so the database assigns each row's value.
         /// </summary>
         public class InternalKey
         {
            public const string NAME = "InternalKey";
            public const string DESCR = "Unique key identifying the record";
         }

         /// <summary>
         /// Has to match a TORDENIA_PLHE.DocEntry through the foreign key; one pick list can have many
         /// rows.
         /// </summary>
         public class DocEntry
         {
            public const string NAME = "DocEntry";
            public const string DESCR = "The doc entry of the pick list";
         }

         /// <summary>
         /// Not nullable and limited to 20 characters, so every row needs a name of at most that
         /// length.
         /// </summary>
         public class Name
         {
            public const string NAME = "Name";
            public const string DESCR = "Name of the object";
         }

         /// <summary>
         /// Nullable and up to 254 characters long. The converter named in ConvertorCode turns the
         /// stored text back into a value.
         /// </summary>
         public class Value
         {
            public const string NAME = "Value";
            public const string DESCR = "The value of the delivery data";
         }

         /// <summary>
         /// Not nullable, up to 8 characters, and with no foreign key in the XML.
         /// </summary>
         public class ConvertorCode
         {
            public const string NAME = "ConvertorCode";
            public const string DESCR = "Code of the convertor used to convert the value to text and vice versa";
         }
      }
   }
}
