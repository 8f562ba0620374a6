/*
 * Exports one pick list by its document entry, passes the file output to the callback, and returns
 * a bool.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaPickListInterface
	{
		bool ExportPickList(int pickListDocEntry, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
	}
}
