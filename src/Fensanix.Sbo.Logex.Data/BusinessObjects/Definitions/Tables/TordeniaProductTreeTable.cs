/*
 * Extends the SBO product tree table definition with one user field, U_TORDENIA_SNMM, which is a
 * one-character flag that defaults to 'N'.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaProductTreeTable : SboProductTreeTable
	{
		public class Columns : SboProductTreeTable.Columns
		{
			public static class SerialNumberManagementMethod
			{
				public const string NAME = "U_TORDENIA_SNMM";
				public const string DESCR = "Serial number management method";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				/// <summary>
				/// SIZE 1 limits the field to a single character, such as the default 'N'.
				/// </summary>
				public const string DEFAULT_VALUE = "N";
			}
		}
	}
}
