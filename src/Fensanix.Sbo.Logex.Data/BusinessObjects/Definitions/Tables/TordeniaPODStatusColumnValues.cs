/*
 * Gives the two POD statuses as the char values 'D' and 'F'. A string column value must be
 * converted or compared by its first character to match them.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPODStatusColumnValues
    {
        public static class Delivered
        {
            public const char VALUE = 'D';
            public const string DESCR = "Delivered";
        }

        public static class Failed
        {
            public const char VALUE = 'F';
            public const string DESCR = "Failed";
        }

    }
}
