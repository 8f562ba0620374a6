using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// The lines of the <c>TORDENIA_PILU</c> table
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyLineTable.Columns))]
	public class TordeniaPickingLogisticUnitLineTable
	{
		public const string NAME = "TORDENIA_PLUL";
		public const string DESCR = "The lines of the TORDENIA_PILU table";
		/// <summary>
		/// The foreign key links ParentKey, which is inherited from TordeniaDataInternalKeyLine, to
		/// TORDENIA_PILU.InternalKey. A line can therefore only be stored for an existing picking
		/// logistic unit.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PLUL\" objectName=\"TordeniaPickingLogisticUnitLine\" descr=\"The lines of the TORDENIA_PILU table\"><inherits>TordeniaDataInternalKeyLine</inherits><columnDef name=\"DocumentLineNum\" type=\"INTEGER\" propertyName=\"DocumentLineNum\" descr=\"The sequence number of the documents line.\" /><foreignKey referencedTable=\"TORDENIA_PILU\" flags=\"Default\"><column from=\"ParentKey\" to=\"InternalKey\" /></foreignKey></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyLineTable);
		public class Columns : TordeniaDataInternalKeyLineTable.Columns
		{
			/// <summary>
			/// The sequence number of the documents line.
			/// </summary>
			public class DocumentLineNum
			{
				/// <summary>
				/// Declared as INTEGER with no nullable flag.
				/// </summary>
				public const string NAME = "DocumentLineNum";
				public const string DESCR = "The sequence number of the documents line.";
			}
		}
	}
}
