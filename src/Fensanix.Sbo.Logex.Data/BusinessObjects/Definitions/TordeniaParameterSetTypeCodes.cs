/*
 * Parameter set type codes: DEFAULT plus three flow-specific defaults whose values are wrapped in
 * triple underscores and must be matched in full.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaParameterSetTypeCodes
    {
        public const string DEFAULT = "DEFAULT";
        public const string BOX_PICK_PACK_DEFAULT = "___BOXPICKPACK_DEFAULT___";
        public const string UNLOAD_MOVLOC_TO_DOCK_DEFAULT = "___UNLOADMOVLOCTODOCK_DEFAULT___";
        public const string ZONE_BOX_PICK_PACK_DEFAULT = "___ZONEBOXPICKPACK_DEFAULT___";
    }
}
