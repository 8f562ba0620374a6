/*
 * Pairs each weekday with a stored VALUE and a display DESCR, numbering Monday "1" up to Sunday
 * "7".
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	public class TordeniaDayOfWeekValues
	{
		public class Monday
		{
			public const string VALUE = "1";
			public const string DESCR = "Monday";
		}
		public class Tuesday
		{
			public const string VALUE = "2";
			public const string DESCR = "Tuesday";
		}
		public class Wednesday
		{
			public const string VALUE = "3";
			public const string DESCR = "Wednesday";
		}
		public class Thursday
		{
			public const string VALUE = "4";
			public const string DESCR = "Thursday";
		}
		public class Friday
		{
			public const string VALUE = "5";
			public const string DESCR = "Friday";
		}
		public class Saturday
		{
			public const string VALUE = "6";
			public const string DESCR = "Saturday";
		}
		public class Sunday
		{
			/// <summary>
			/// System.DayOfWeek.Sunday is 0 while Sunday here is "7", so converting from DayOfWeek
			/// maps 0 to 7 and keeps 1 to 6 as they are.
			/// </summary>
			public const string VALUE = "7";
			public const string DESCR = "Sunday";
		}
	}
}
