/*
 * Shortest storage period that can be invoiced for third-party logistics: day, week or month.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaThreePLShortestInvoiceableStorageDurationCodes
    {
        public const string DAY = "Day";
        public const string WEEK = "Week";
        public const string MONTH = "Month";
    }
}
