/*
 * Defines TORDENIA_OSET, which adds three NVARCHAR(254) columns to the inherited master data
 * columns. The definition appears both in TableDefXml and as name and description constants in
 * Columns. Unlike the other OSE tables in this set, it keeps the inherited Code length and
 * declares no foreign keys.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
   [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
   public class TordeniaOseTypeTable
   {
      public const string NAME = "TORDENIA_OSET";
      public const string DESCR = "OSE - List of the OSE types";
      /// <summary>
      /// BusinessObjectType is not nullable, while DesignerType and IconType are nullable. Each row
      /// therefore needs a business object type but may leave the other two empty. A type name
      /// longer than 254 characters does not fit in any of the three columns.
      /// </summary>
      public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OSET\" objectName=\"TordeniaOseType\" descr=\"OSE - List of the OSE types\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnDef name=\"BusinessObjectType\" type=\"NVARCHAR\" length=\"254\" propertyName=\"BusinessObjectType\" descr=\"The .NET business object type.\" /><columnDef name=\"DesignerType\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"DesignerType\" descr=\"The .NET designer type. The designer that must be shown for this kind of organizationale structure element\" /><columnDef name=\"IconType\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"IconType\" descr=\"The .NET icon type. The class that must be used to show the icon in front of an organizationale structure element of this type.\" /></TableDefXml>";
      public static Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

      /// <summary>
      /// The column classes below hold only NAME and DESCR; their 254 length is stated only in the
      /// XML.
      /// </summary>
      public class Columns:TordeniaUserTableMasterDataV1Table.Columns
      {
         public class BusinessObjectType
         {
            public const string NAME = "BusinessObjectType";
            public const string DESCR = "The .NET business object type.";
         }

         public class DesignerType
         {
            public const string NAME = "DesignerType";
            public const string DESCR = "The .NET designer type. The designer that must be shown for this kind of organizationale structure element";
         }

         public class IconType
         {
            public const string NAME = "IconType";
            public const string DESCR = "The .NET icon type. The class that must be used to show the icon in front of an organizationale structure element of this type.";
         }
      }
   }
}
