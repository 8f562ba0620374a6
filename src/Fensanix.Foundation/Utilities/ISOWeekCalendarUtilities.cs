/*
 * Defines an ISO week date: weekday numbered Monday 1 to Sunday 7, plus year and week number.
 */
using System;

namespace Fensanix.Foundation.Utilities
{
    public enum ISOWeekDay
    {
        /// <summary>
        /// Unlike System.DayOfWeek, Sunday is 7 here, not 0.
        /// </summary>
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7
    }

    public struct ISOWeekDate
    {
        public Int32 Year;
        public Int32 WeekNr;
        public ISOWeekDay DayOfWeek;
    }

}
