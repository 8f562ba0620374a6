/*
 * Describes the OSE scales table, TORDENIA_OSSC, in two parallel forms. Nested Columns classes
 * give each column's name, description, length and default as constants, and the TableDefXml
 * string defines the same columns with their SQL types. Both forms build on the V1 master-data
 * table, which is named by the attribute, InheritedType, the Columns base class and the XML
 * inherits element. Nothing ties the constants to the XML, so a change to one needs the same
 * change in the other.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
  [SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
  public class TordeniaOseScaleTable
  {
    public const string NAME = "TORDENIA_OSSC";
    public const string DESCR = "OSE - List of scales";

    public TordeniaOseScaleTable()
    {
    }

    /// <summary>
    /// Names the base table type in code. It matches the inherits element of TableDefXml and the
    /// type passed to the attribute above.
    /// </summary>
    public static System.Type InheritedType = typeof (TordeniaUserTableMasterDataV1Table);

    public class Columns : TordeniaUserTableMasterDataV1Table.Columns
    {
      public Columns()
      {
      }

      /// <summary>
      /// Narrows the inherited Code to 50 characters, matching the columnRedef of Code in
      /// TableDefXml.
      /// </summary>
      public class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
      {
        public const int LENGTH = 50;

        public Code()
        {
        }
      }

      public class UomEntry
      {
        public const string NAME = "UomEntry";
        public const string DESCR = "The uom. Reference to OUOM.Entry";

        public UomEntry()
        {
        }
      }

      public class ScaleDefinition
      {
        public const string NAME = "ScaleDefinition";
        public const string DESCR = "Definition for the scale communication.";
        public const int LENGTH = 254;

        public ScaleDefinition()
        {
        }
      }

      /// <summary>
      /// MinWeight, MaxWeight and the accuracy column are DECIMAL(19,6), so each holds up to 13
      /// whole digits and 6 decimals, e.g. 1234567890123.123456.
      /// </summary>
      public class MinWeight
      {
        public const string NAME = "MinWeight";
        public const string DESCR = "The minimum weight";

        public MinWeight()
        {
        }
      }

      public class MaxWeight
      {
        public const string NAME = "MaxWeight";
        public const string DESCR = "The maximum weight";

        public MaxWeight()
        {
        }
      }

      public class Accuracy
      {
        /// <summary>
        /// The column name differs from the class name. TableDefXml maps this column to the
        /// property Accuracy, so code that reads the row by column name must use this constant
        /// exactly.
        /// </summary>
        public const string NAME = "Accurracy";
        public const string DESCR = "The accuracy of the scale";

        public Accuracy()
        {
        }
      }

      public class Active
      {
        public const string NAME = "IsActive";

        public const string DESCR =
          "Indication if the scale is available. Y - Scale is available, N - Scale is not available.";

        public const int LENGTH = 1;
        /// <summary>
        /// Active and UseAsService are both CHAR(1) columns. Their defaults, Y and N, repeat the
        /// default attributes in TableDefXml, so a new scale counts as available and as a direct
        /// address unless the writer sets otherwise.
        /// </summary>
        public const string DEFAULT_VALUE = "Y";

        public Active()
        {
        }
      }

      public class UseAsService
      {
        public const string NAME = "UseAsService";

        public const string DESCR =
          "Indication if the scale definition is direct or service connection. Y - definition is a service address, N - definition is a direct address.";

        public const int LENGTH = 1;
        public const string DEFAULT_VALUE = "N";

        public UseAsService()
        {
        }
      }
    }

    public const string TableDefXml =
      @"<TableDefXml name=""TORDENIA_OSSC"" objectName=""TordeniaOseScale"" descr=""OSE - List of scales""><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=""Code"" length=""50"" /><columnDef name=""UomEntry"" type=""INTEGER"" propertyName=""UomEntry"" descr=""The uom. Reference to OUOM.Entry"" /><columnDef name=""ScaleDefinition"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ScaleDefinition"" descr=""Definition for the scale communication."" /><columnDef name=""MinWeight"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""MinWeight"" descr=""The minimum weight"" /><columnDef name=""MaxWeight"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""MaxWeight"" descr=""The maximum weight"" /><columnDef name=""Accurracy"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Accuracy"" descr=""The accuracy of the scale"" /><columnDef name=""IsActive"" type=""CHAR"" length=""1"" nullable=""true"" default=""Y"" propertyName=""Active"" descr=""Indication if the scale is available. Y - Scale is available, N - Scale is not available."" /><columnDef name=""UseAsService"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""UseAsService"" descr=""Indication if the scale definition is direct or service connection. Y - definition is a service address, N - definition is a direct address."" /></TableDefXml>"
      ;
  }
}
