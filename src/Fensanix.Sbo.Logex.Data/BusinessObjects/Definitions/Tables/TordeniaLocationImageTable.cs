/*
 * Defines the location image table, where each row places one image for a location: a path, a type
 * code, a background flag, a position and a size, plus the original size. The XML ties
 * LocationCode to TORDENIA_OSEL and allows one row per location and image type. The nested Columns
 * classes repeat each name and description as constants, and the key columns are inherited from
 * TordeniaDataInternalKeyColumnsV1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  /// <summary>
  /// This table contains the images of locations.
  /// </summary>
  [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
  public class TordeniaLocationImageTable
  {
    #region XML

    public const string NAME = "TORDENIA_LOIM";
    public const string DESCR = "Location image table";
    /// <summary>
    /// The unique index on LocationCode and LocationImageType means a location can hold two images
    /// only if their type codes differ; a second row with the same location and type clashes.
    /// </summary>
    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_LOIM"" objectName=""TordeniaLocationImage"" descr=""Location image table"">" +
      @"<inherits>TordeniaDataInternalKeyColumnsV1</inherits>" +
      @"<columnDef name=""LocationCode"" type=""NVARCHAR"" length=""50"" propertyName=""LocationCode"" descr=""The location code"" />" +
      @"<columnDef name=""ImagePath"" type=""NVARCHAR"" length=""254"" propertyName=""ImagePath"" descr=""The path to the image"" />" +
      @"<columnDef name=""IsBackground"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsBackground"" descr=""Is the image the background"" />" +
      @"<columnDef name=""LocationImageType"" type=""CHAR"" length=""1"" propertyName=""LocationImageType"" descr=""The type of the location image"" />" +
      @"<columnDef name=""X"" type=""INTEGER"" propertyName=""X"" descr=""The x-coordinate"" />" +
      @"<columnDef name=""Y"" type=""INTEGER"" propertyName=""Y"" descr=""The y-coordinate"" />" +
      @"<columnDef name=""Height"" type=""INTEGER"" propertyName=""Height"" descr=""The height of the image"" />" +
      @"<columnDef name=""Width"" type=""INTEGER"" propertyName=""Width"" descr=""The width of the image"" />" +
      @"<columnDef name=""OriginalHeight"" type=""INTEGER"" propertyName=""OriginalHeight"" descr=""The original height of the image"" />" +
      @"<columnDef name=""OriginalWidth"" type=""INTEGER"" propertyName=""OriginalWidth"" descr=""The original width of the image"" />" +
      @"<foreignKey referencedTable=""TORDENIA_OSEL"">" +
      @"<column from=""LocationCode"" to=""Code"" />" +
      @"</foreignKey>" +
      @"<index unique=""true"">" +
      @"<column name=""LocationCode"" />" +
      @"<column name=""LocationImageType"" />" +
      @"</index>" +
      @"</TableDefXml>";

    #endregion

    #region Type

    public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

    public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
    {
      public class LocationCode
      {
        public const string NAME = "LocationCode";
        public const string DESCR = "The location code";
      }

      /// <summary>
      /// The XML caps the path at 254 characters, so a longer path does not fit this column.
      /// </summary>
      public class ImagePath
      {
        public const string NAME = "ImagePath";
        public const string DESCR = "The path to the image";
      }

      /// <summary>
      /// CHAR(1) with default N; nothing in the definition limits how many rows of one location
      /// carry Y.
      /// </summary>
      public class IsBackground
      {
        public const string NAME = "IsBackground";
        public const string DESCR = "Is the image the background";
      }

      /// <summary>
      /// Declared without a default, and part of the unique index together with LocationCode.
      /// </summary>
      public class LocationImageType
      {
        public const string NAME = "LocationImageType";
        public const string DESCR = "The type of the location image";
      }

      /// <summary>
      /// X, Y, Height and Width are plain integers; the definition sets no unit or range for them.
      /// </summary>
      public class X
      {
        public const string NAME = "X";
        public const string DESCR = "The x-coordinate";
      }

      public class Y
      {
        public const string NAME = "Y";
        public const string DESCR = "The y-coordinate";
      }

      public class Height
      {
        public const string NAME = "Height";
        public const string DESCR = "The height of the image";
      }

      public class Width
      {
        public const string NAME = "Width";
        public const string DESCR = "The width of the image";
      }

      /// <summary>
      /// Stored beside Height and Width. The table keeps both sizes as given and computes no scale
      /// between them, so a height of 200 against an original of 400 is simply two stored values.
      /// </summary>
      public class OriginalHeight
      {
        public const string NAME = "OriginalHeight";
        public const string DESCR = "The original height of the image";
      }

      public class OriginalWidth
      {
        public const string NAME = "OriginalWidth";
        public const string DESCR = "The original width of the image";
      }

    }

    #endregion
  }
}
