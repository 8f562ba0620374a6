using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// OSE - List of scale commands assigned to the scale
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataLineTable.Columns))]
	public class TordeniaOseScaleCommandTable
	{
		public const string NAME = "TORDENIA_SCCO";
		public const string DESCR = "OSE - List of scale commands assigned to the scale";
		/// <summary>
		/// columnRedef changes the inherited ParentCode to 50 characters and points it, through the
		/// foreign key, at TORDENIA_OSSC.Code. Each command line must therefore belong to an existing
		/// scale.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_SCCO\" objectName=\"TordeniaOseScaleCommand\" descr=\"OSE - List of scale commands assigned to the scale\"><inherits>TordeniaUserTableMasterDataLine</inherits><columnRedef name=\"ParentCode\" length=\"50\" descr=\"Reference to TORDENIA_OSSC.Code\" /><columnDef name=\"CommandType\" type=\"NVARCHAR\" length=\"50\" propertyName=\"CommandType\" descr=\"The command type\" /><columnDef name=\"CommandFormat\" type=\"NVARCHAR\" length=\"254\" propertyName=\"CommandFormat\" descr=\"The command format. This is what is passed to the scale when an action is required.\" /><columnDef name=\"Description\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"Description\" descr=\"The description\" /><foreignKey referencedTable=\"TORDENIA_OSSC\" flags=\"Default\"><column from=\"ParentCode\" to=\"Code\" /></foreignKey></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataLineTable);
		public class Columns : TordeniaUserTableMasterDataLineTable.Columns
		{
			/// <summary>
			/// Reference to TORDENIA_OSSC.Code
			/// </summary>
			public new class ParentCode : TordeniaUserTableMasterDataLineTable.Columns.ParentCode
			{
				/// <summary>
				/// The new modifier hides the inherited constants, so code that reads them through
				/// the base ParentCode class still gets the base values.
				/// </summary>
				public new const string DESCR = "Reference to TORDENIA_OSSC.Code";
				public new const int LENGTH = 50;
			}

			/// <summary>
			/// The command type
			/// </summary>
			public class CommandType
			{
				public const string NAME = "CommandType";
				public const string DESCR = "The command type";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// The command format. This is what is passed to the scale when an action is required.
			/// </summary>
			public class CommandFormat
			{
				public const string NAME = "CommandFormat";
				public const string DESCR = "The command format. This is what is passed to the scale when an action is required.";
				/// <summary>
				/// 254 characters is the most a command string can hold when it is sent to the
				/// scale.
				/// </summary>
				public const int LENGTH = 254;
			}

			/// <summary>
			/// The description
			/// </summary>
			public class Description
			{
				public const string NAME = "Description";
				public const string DESCR = "The description";
				public const int LENGTH = 254;
			}
		}
	}
}
