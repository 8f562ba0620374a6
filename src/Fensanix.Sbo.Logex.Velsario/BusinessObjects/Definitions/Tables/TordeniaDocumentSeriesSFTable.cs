/*
 * Constants naming the document-series master-data user table and its columns. The attributes on
 * TordeniaDocumentSeriesSF use them, so the table and its object share one set of names, types and
 * sizes. Name and Code carry no U_ prefix because they are the table's own code and name columns;
 * the three U_ names are the user fields added to it.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Velsario.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public class TordeniaDocumentSeriesSFTable
	{
		/// <summary>
		/// NAME carries the @ prefix under which the user table is addressed; NAME_WITHOUT_AD holds
		/// the same name without it.
		/// </summary>
		public const string NAME = "@TORDENIA_SF_DOSE";
		public const string NAME_WITHOUT_AD = "TORDENIA_SF_DOSE";
		public const string DESCR = "Document series";
		public const string LOG_TABLE_NAME = "@APMX_SF_DOSE";
		
		public static class Columns
		{
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "Name";

				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

			public static class Code
			{
				public const string NAME = "Code";
				public const string DESCR = "Code";

				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int LENGTH = 30;
			}

			public static class CardCode
			{
				public const string NAME = "U_CardCode";
				public const string DESCR = "CardCode";

				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class Series
			{
				public const string NAME = "U_Series";
				public const string DESCR = "DocumentSeries nummer";

				public const SboFieldType TYPE = SboFieldType.Numeric;
				/// <summary>
				/// Numeric with size 11; it backs the int Series property of
				/// TordeniaDocumentSeriesSF and is read back as U_Series by the document-series
				/// controller.
				/// </summary>
				public const int SIZE = 11;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class DocObjectCodeEx
			{
				public const string NAME = "U_ObjectCode";
				public const string DESCR = "Document Object Code Extension";

				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
		}
	}
}
