/*
 * String codes for partial ad hoc move behaviour, held as compile-time constants for comparing
 * against stored values.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public class TordeniaPartialAdhocMoveTypeCodes
    {
        public const string STANDARD = "STANDARD";
        public const string USE_DEFAULT_VIEW = "USE_DEFAULT_VIEW";
        public const string USE_CUSTOM_VIEW = "USE_CUSTOM_VIEW";
    }
}
