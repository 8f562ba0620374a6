/*
 * Three connection kinds numbered 0, 1 and 2 in declaration order, so Sbo is the default value.
 */
namespace Fensanix.Foundation.Data.Sbo
{
    public enum TordeniaDbConnectionType { Sbo, Direct, Default }
}
