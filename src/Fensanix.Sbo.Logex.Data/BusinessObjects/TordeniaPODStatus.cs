/*
 * Enumerates delivery outcomes, Delivered or Failed; zero has no name, so a default value matches
 * neither.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    public enum TordeniaPODStatus : int
    {
        Delivered = 1,
        Failed = 2,
    }
}
