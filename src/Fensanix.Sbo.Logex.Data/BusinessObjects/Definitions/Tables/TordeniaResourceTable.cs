/*
 * Extends the SBO resource table definition with one user field, U_TORDENIA_UFTR, which marks
 * whether a resource is used for time registration.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaResourceTable : SboResourceTable
	{
		public class Columns : SboResourceTable.Columns
		{
			public static class UseForTimeRegistration
			{
				public const string NAME = "U_TORDENIA_UFTR";
				public const string DESCR = "Use for time registration";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				/// <summary>
				/// New resources get 'N' unless another value is given.
				/// </summary>
				public const string DEFAULT_VALUE = "N";
			}
		}
	}
}
