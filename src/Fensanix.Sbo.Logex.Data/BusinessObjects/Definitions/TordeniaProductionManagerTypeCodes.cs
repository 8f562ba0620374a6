/*
 * Short string codes for the two production manager modes, kept as compile-time constants.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public class TordeniaProductionManagerTypeCodes
    {
        public const string SINGLE_PROD_LINE_CONSUME_LOCKED = "SPL_CONS_LOCK";
        public const string MULTI_PROD_LINE_CONSUME_INPUT = "MPL_CONS_INPUT";
    }
}
