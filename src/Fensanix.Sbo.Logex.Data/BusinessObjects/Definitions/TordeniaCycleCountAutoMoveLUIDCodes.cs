/*
 * Holds three string codes for LUID moves in cycle counts: no move, automatic move, or ask.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaCycleCountAutoMoveLUIDCodes
    {
        public const string NO_MOVE = "NoMove";
        public const string AUTO_MOVE = "AutoMove";
        public const string ASK = "Ask";
    }
}
