/*
 * Stock quality status change import: a run driven by an import handler, and a single-file import
 * over a connection that returns a nullable int.
 */
using Fensanix.Foundation.Data.Sbo;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaStockQSChangeInterface
	{
		void ImportStockQSChange(IInterfaceImportHandler importHandler);

        int? ImportStockQSChangeFile(IInterfaceImportHandler importHandler, string filePath, object data, TordeniaDbConnection dbConn);
	}
}
