namespace Fensanix.Sbo.Logex.MelroLor
{
}
