/*
 * Holds constants shared across the program: a retention default, a grouping gap and sequence
 * default, an extended SQL command timeout, boolean text values, version constants, company
 * naming, a per-transaction object cap, and a grouping enum beside a nested string constant.
 */
using System;

namespace Fensanix.Foundation
{
    /// <summary>
    /// This class has all the constant values
    /// </summary>
    public class FensanixValues
    {
        
        public const int DefaultDaysToKeepAlive = 730;
        public const int DefaultGroupingGap = 8;
        public const int DefaultSequenceNr = 0;
        public const int ExtendedSQLCmdTimout = 15 * 60; //15 minutes in seconds.
        /// <summary>
        /// These match the text that bool.ToString produces, so comparisons with formatted booleans
        /// line up.
        /// </summary>
        public const String False = "False";
        public const String True = "True";

        public const string FixedHANAVersionNumber = "1.00.102.03";
        public const int MinimumSupportedSBO10VersionNumber = 1000120;

        public const String CompanyAttrib = "fensanix";
        public const String CompanyName = "Fensanix";

        public const int DefaultMaxObjectPerTransaction = 10000;

        public enum Grouping
        {
            NonGrouping,
            HasGrouping,
        }
        public static class General
        {
            /// <summary>
            /// This nested class has the same name as the Grouping enum, so it is reached through
            /// General, as FensanixValues.General.Grouping.General.
            /// </summary>
            public static class Grouping
            {
                public const String General = "General";
            }
        }
    }
}
