/*
 * Extends the shared sales-order table constants with the Velsario flag that says whether pick
 * waves are created automatically. The nested Columns class derives from the base Columns, so the
 * base column constants stay reachable through it.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Velsario.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public class TordeniaSalesOrderSFTable : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaSalesOrderTable
	{
		public class Columns : Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaSalesOrderTable.Columns
		{
			public static class AutoCreatePickWaves
			{
			    /// <summary>
			    /// Must match the field name and definition that the setup program adds to ORDR.
			    /// </summary>
			    public const string NAME = "U_TORDENIA_SF_APWA";
				public const string DESCR = "Auto create pick wave?";

				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

		}
	}
}
