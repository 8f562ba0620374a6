/*
 * Extends the standard stock transfer table definition with extra header fields: the driver,
 * license plate and trailer, a return date, and a sales shipping document entry. Columns derives
 * from SboStockTransferTable.Columns and hides the inherited Columns, so both standard and added
 * names resolve through TordeniaStockTransferTable.Columns. The stock transfer request table
 * builds its own Columns on top of this one, so entries added here also reach request headers.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaStockTransferTable : SboStockTransferTable
	{
		#region Constructors and destructors

		public TordeniaStockTransferTable()
		{
		}
		#endregion

		#region Columns

		public new class Columns : SboStockTransferTable.Columns
		{
			public Columns()
			{
			}

			public static class DriverName
			{
				public const string NAME = "U_TORDENIA_DRNA";

				public const string DESCR = "The name of the driver";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				/// <summary>
				/// DriverName, LicensePlate and TrailerNumber are each free-text Alpha fields of up
				/// to 100 characters with no sub type.
				/// </summary>
				public const int SIZE = 100;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
			public static class LicensePlate
			{
				public const string NAME = "U_TORDENIA_LIPL";
				public const string DESCR = "The license plate";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
			/// <summary>
			/// Only a Numeric TYPE is given, with no SIZE or SUB_TYPE, unlike the Alpha entries.
			/// </summary>
			public static class TordeniaSalesShippingDocEntry
			{
				public const string NAME = "U_TORDENIA_PSSD";

				public const string DESCR = "The TORDENIA sales shipping number";

				public const SboFieldType TYPE = SboFieldType.Numeric;
			}
			/// <summary>
			/// ReturnDate is the only Date field here. Like the Numeric entry, it carries no SIZE.
			/// </summary>
			public static class ReturnDate
			{
				public const string NAME = "U_TORDENIA_REDA";
				public const string DESCR = "Return date";
				public const SboFieldType TYPE = SboFieldType.Date;
			}
			public static class TrailerNumber
			{
				public const string NAME = "U_TORDENIA_TRNR";
				public const string DESCR = "The trailer number";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 100;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
		}
		#endregion
	}
}
