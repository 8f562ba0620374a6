/*
 * Describes the cycle count log header table TORDENIA_CCLH, which inherits the document header
 * columns. It adds location, status, job and timing columns, a pallet count, and an optional link
 * to a cycle count record. TableDefXml holds the full definition with types, nullability and
 * defaults. The nested Columns classes repeat each added column's name, description and, where
 * set, length and default as constants for use in code.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Column descriptions for the inherited document header columns come from
    /// TordeniaDocumentTable.Columns.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentTable.Columns))]
	public class TordeniaCycleCountLogTable
	{
		/// <summary>
		/// Must match the name attribute in TableDefXml. Log lines live in TORDENIA_CCLL.
		/// </summary>
		public const string NAME = "TORDENIA_CCLH";
		/// <summary>
		/// Equals the descr attribute in TableDefXml, which repeats the text as a literal.
		/// </summary>
		public const string DESCR = "Cycle Count Logs";
		/// <summary>
		/// Unlike the line table, this definition redefines no inherited column and only adds
		/// columns. Location, JobName and WithTask are non-nullable with no default, so every
		/// insert has to supply them. Status and DocStatus fall back to their defaults.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_CCLH\" objectName=\"TordeniaCycleCountLog\" descr=\"Cycle Count Logs\"><inherits>TordeniaDocument</inherits><columnDef name=\"Location\" type=\"NVARCHAR\" length=\"50\" propertyName=\"Location\" descr=\"Location\" /><columnDef name=\"Status\" type=\"NVARCHAR\" length=\"20\" default=\"New\" propertyName=\"Status\" descr=\"Status of the process\" /><columnDef name=\"ObjType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"ObjType\" descr=\"The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)\" /><columnDef name=\"DocStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"DocStatus\" descr=\"The document status. O - Open, C - Closed\" /><columnDef name=\"JobName\" type=\"NVARCHAR\" length=\"250\" propertyName=\"JobName\" descr=\"Name of the job\" /><columnDef name=\"WithTask\" type=\"CHAR\" length=\"1\" propertyName=\"WithTask\" descr=\"Cycle Count with or without task?\" /><columnDef name=\"StartDateTime\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"StartDateTime\" descr=\"Start date and time \" /><columnDef name=\"StopDateTime\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"StopDateTime\" descr=\"Stop date and time\" /><columnDef name=\"CycleCountKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"CycleCountKey\" descr=\"Cycle Count key referring to TORDENIA_CYCO.InternalKey\" /><columnDef name=\"FullPalletCount\" type=\"INTEGER\" nullable=\"true\" propertyName=\"FullPalletCount\" descr=\"Full Pallet Count\" /></TableDefXml>";

		/// <summary>
		/// Names the same base as the XML inherits element, as a Type. It is a static field because
		/// a Type value cannot be a const.
		/// </summary>
		public static Type InheritedType = typeof(TordeniaDocumentTable);

		/// <summary>
		/// Inherits the base header column classes, so those stay reachable through this class.
		/// </summary>
		public class Columns : TordeniaDocumentTable.Columns
		{
		    public class Location
			{
				public const string NAME = "Location";
				public const string DESCR = "Location";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Header-level NVARCHAR(20) status with default "New". It is distinct from DocStatus,
			/// which is CHAR(1) with default "O".
			/// </summary>
			public class Status
			{
				public const string NAME = "Status";
				public const string DESCR = "Status of the process";
				public const int LENGTH = 20;
				public const string DEFAULT_VALUE = "New";
			}

			/// <summary>
			/// Holds a table name for Fensanix documents and a BoObjectTypes value for SAP
			/// documents. Readers must know which kind of document it is before reading the value.
			/// </summary>
			public class ObjType
			{
				public const string NAME = "ObjType";
				public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
				public const int LENGTH = 20;
			}
			public class DocStatus
			{
				public const string NAME = "DocStatus";
				public const string DESCR = "The document status. O - Open, C - Closed";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "O";
			}

			public class JobName
			{
				public const string NAME = "JobName";
				public const string DESCR = "Name of the job";
				public const int LENGTH = 250;
			}
			/// <summary>
			/// Non-nullable CHAR(1) with no default. Nothing in this file defines which values it
			/// may hold.
			/// </summary>
			public class WithTask
			{
				public const string NAME = "WithTask";
				public const string DESCR = "Cycle Count with or without task?";
				public const int LENGTH = 1;
			}

			/// <summary>
			/// StartDateTime and StopDateTime are both nullable, so a log can be saved before
			/// either time is known.
			/// </summary>
			public class StartDateTime
			{
				public const string NAME = "StartDateTime";
				public const string DESCR = "Start date and time ";
			}

			public class StopDateTime
			{
				public const string NAME = "StopDateTime";
				public const string DESCR = "Stop date and time";
			}

			/// <summary>
			/// Nullable link to TORDENIA_CYCO.InternalKey. A log can exist without a cycle count record.
			/// </summary>
			public class CycleCountKey
			{
				public const string NAME = "CycleCountKey";
				public const string DESCR = "Cycle Count key referring to TORDENIA_CYCO.InternalKey";
			}

			/// <summary>
			/// Nullable integer with no default.
			/// </summary>
			public class FullPalletCount
			{
				public const string NAME = "FullPalletCount";
				public const string DESCR = "Full Pallet Count";
			}
        }
    }
}
