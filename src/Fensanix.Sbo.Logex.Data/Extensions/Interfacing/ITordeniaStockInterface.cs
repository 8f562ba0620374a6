/*
 * Stock export contract: a full export, and an export of a single move by its document entry. Both
 * write through the callback and return a bool.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaStockInterface
	{
		bool Export(TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
		bool ExportMove(int moveDocEntry, TordeniaDbConnection conn, FileCompleteDelegate fileCompleteDelegate);
	}
}
