/*
 * Move order import: lists the input files, then imports one file over a connection and returns a
 * collection of integers.
 */
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaMoveOrderInterface
	{
		string[] GetFiles(string inputPath);
        Collection<int> ImportMoveOrder(string filePath, Foundation.Data.Sbo.TordeniaDbConnection conn); 
	}
}
