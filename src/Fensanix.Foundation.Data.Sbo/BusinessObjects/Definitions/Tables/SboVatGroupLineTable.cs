/*
 * Names the VTG1 table and two of its columns. Its Code length of 20 matches the Code column of
 * OVTG in SboVatGroupTable.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboVatGroupLineTable
	{
		public const string NAME = "VTG1";


		public class Columns
		{
			public static class Code
			{
				public const string NAME = "Code";

				public const int LENGTH = 20;
			}

			public static class EffectiveDate
			{
				public const string NAME = "EffecDate";
			}
		}
	}
}
