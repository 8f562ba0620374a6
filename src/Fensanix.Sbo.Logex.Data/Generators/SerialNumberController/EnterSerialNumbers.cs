/*
 * Three serial number entry modes. DoNotEnter is the first member, so it is the default.
 */
namespace Fensanix.Sbo.Logex.Data.Generators.SerialNumberController
{
    public enum EnterSerialNumbers
    {
        DoNotEnter,
        MustEnter,
        CanEnter
    }
}
