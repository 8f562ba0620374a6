namespace Fensanix.Foundation.CommandLine
{
}
