/*
 * Whether a logistic unit carries an SSCC, coded 'S' or 'N'. VALUE is a char, so comparing it with
 * a string field value needs a conversion.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaLogisticUnitSsccTypeColumnValues
    {
        public static class None
        {
            public const char VALUE = 'N';
            public const string DESCR = "None";
        }
        public static class Sscc
        {
            public const char VALUE = 'S';
            public const string DESCR = "SSCC";
        }
    }
}
