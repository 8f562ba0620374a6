/*
 * Defines the TORDENIA_OVER table, in which each row records an overrule of a given type against a
 * document, or against one line of that document. TableDefXml builds the table on the
 * TordeniaDataInternalKeyColumnsV2 base and declares no index or foreign key, so several overrules
 * may be stored for the same document. The Columns constants mirror the names, descriptions and
 * lengths in the XML.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Overrule table
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaOverruleTable
	{
		public const string NAME = "TORDENIA_OVER";
		public const string DESCR = "Overrule table";
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_OVER\" objectName=\"TordeniaOverrule\" descr=\"Overrule table\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" propertyName=\"BaseType\" descr=\"Code for the type of document\" /><columnDef name=\"BaseEntry\" type=\"INTEGER\" propertyName=\"BaseEntry\" descr=\"DocEntry of the document\" /><columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"LineNum for the line in the base document\" /><columnDef name=\"OverruleType\" type=\"NVARCHAR\" length=\"50\" propertyName=\"OverruleType\" descr=\"The overrule type.\" /></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// Code for the type of document
			/// </summary>
			public class BaseType
			{
				public const string NAME = "BaseType";
				public const string DESCR = "Code for the type of document";
				public const int LENGTH = 20;
			}

			/// <summary>
			/// DocEntry of the document
			/// </summary>
			public class BaseEntry
			{
				public const string NAME = "BaseEntry";
				public const string DESCR = "DocEntry of the document";
			}

			/// <summary>
			/// LineNum for the line in the base document
			/// </summary>
			public class BaseLine
			{
				/// <summary>
				/// BaseLine is the only nullable column, so a row can be stored with BaseType and
				/// BaseEntry alone. BaseEntry and BaseLine are both INTEGER, which is why neither
				/// has a LENGTH.
				/// </summary>
				public const string NAME = "BaseLine";
				public const string DESCR = "LineNum for the line in the base document";
			}

			/// <summary>
			/// The overrule type.
			/// </summary>
			public class OverruleType
			{
				public const string NAME = "OverruleType";
				public const string DESCR = "The overrule type.";
				public const int LENGTH = 50;
			}
		}
	}
}
