/*
 * A callback that export methods take, which receives a file name, its bytes and a custom path.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public delegate void FileCompleteDelegate(string fileName, byte[] fileBytes, string customPath);
}
