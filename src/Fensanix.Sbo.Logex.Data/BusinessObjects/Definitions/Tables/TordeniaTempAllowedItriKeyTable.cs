/*
 * Describes the TORDENIA_TAIK table, whose rows pair a base document line with an optional
 * TORDENIA_ITRI key. The line is given by document type, DocEntry and an optional LineNum. Its key
 * columns come from TordeniaDataInternalKeyColumnsV2 through the inherits element, InheritedType
 * and the base of Columns. TableDefXml and the Columns constants must describe the same columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaTempAllowedItriKeyTable
	{
		public const string NAME = "TORDENIA_TAIK";

		public const string DESCR = "Temp table to get allowed itri keys for a base document line";

        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// BaseType and BaseEntry are declared non-nullable, so every row must name a base
        /// document, while BaseLine may be null. The foreignKey element requires any non-null
        /// ItriKey to exist in TORDENIA_ITRI.InternalKey.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_TAIK"" objectName=""TordeniaTempAllowedItriKey"" descr=""Temp table to get allowed itri keys for a base document line"">" +
	@"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
	@"<columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""false"" propertyName=""BaseType"" descr=""Code for the type of base document"" />" +
	@"<columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""false"" propertyName=""BaseEntry"" descr=""DocEntry of the base document"" />" +
	@"<columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""LineNum for the line in the base document"" />" +
	@"<columnDef name=""ItriKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItriKey"" descr=""Reference to TORDENIA_ITRI.InternalKey"" />" +
	@"<foreignKey referencedTable=""TORDENIA_ITRI"" flags=""Default"">" +
		@"<column from=""ItriKey"" to=""InternalKey"" />" +
	@"</foreignKey>" +
@"</TableDefXml>";
		public new class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// LENGTH 20 must match the 20 in TableDefXml, and it also matches BaseType in
			/// TORDENIA_QUVA.
			/// </summary>
			public class BaseType
			{
				public const string NAME = "BaseType";

				public const string DESCR = "Code for the type of base document";

				public const int LENGTH = 20;
			}

			public class BaseEntry
			{
				public const string NAME = "BaseEntry";

				public const string DESCR = "DocEntry of the base document";
			}

			public class BaseLine
			{
				public const string NAME = "BaseLine";

				public const string DESCR = "LineNum for the line in the base document";
			}

			/// <summary>
			/// Here both the class name and NAME use ItriKey, unlike TORDENIA_CWBV, whose class for
			/// the same column is called ItemTransactionalInfoKey.
			/// </summary>
			public class ItriKey
			{
				public const string NAME = "ItriKey";

				public const string DESCR = "Reference to TORDENIA_ITRI.InternalKey";
			}
		}
    }
}
