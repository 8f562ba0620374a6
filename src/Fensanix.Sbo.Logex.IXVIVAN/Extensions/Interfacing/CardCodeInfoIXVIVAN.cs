/*
 * Pairs a card code with a card name as two settable strings.
 */
namespace Fensanix.Sbo.Logex.IXVIVAN.Extensions.Interfacing
{
    class CardCodeInfoIXVIVAN
    {
        public string CardCode { get; set; }
        public string CardName { get; set; }
    }
}
