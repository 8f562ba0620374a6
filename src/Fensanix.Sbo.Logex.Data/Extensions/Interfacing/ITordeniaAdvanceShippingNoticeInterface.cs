/*
 * Advance shipping notice import: lists the files in an input folder, then imports one file over a
 * connection and returns document references.
 */
using System.Collections.Generic;

using Fensanix.Foundation.Data.Sbo.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaAdvanceShippingNoticeInterface
	{
		string[] GetFiles(string inputPath);
		List<DocumentRef> ImportAdvanceShippingNotice(string filePath, Foundation.Data.Sbo.TordeniaDbConnection conn); 
	}
}
