namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	partial class ImportForm
	{
	}
}
