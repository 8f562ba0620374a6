/*
 * Move import: lists the files in an input folder, then imports one file over a connection and
 * returns a collection of document references.
 */
using System.Collections.ObjectModel;

using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaMoveInterface
	{
		string[] GetFiles(string inputPath);
        Collection<DocumentRef> ImportMove(string filePath, Foundation.Data.Sbo.TordeniaDbConnection conn); 
	}
}
