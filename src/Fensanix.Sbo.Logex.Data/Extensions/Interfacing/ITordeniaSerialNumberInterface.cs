/*
 * Serial number import contract. All three methods take the same parameter dictionary, object type
 * and connection. ImportSerialNumbers also takes a file path, a document entry and a nullable line
 * number, and GetImportFileExtension returns a string.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface ITordeniaSerialNumberInterface
	{
        bool CanImportSerialNumbers(IDictionary<string, TordeniaParameterValue> parameters, string objType, TordeniaDbConnection conn);

        bool ImportSerialNumbers(IDictionary<string, TordeniaParameterValue> parameters, string filePath, string objType, int docEntry, int? lineNum, TordeniaDbConnection conn);

        string GetImportFileExtension(IDictionary<string, TordeniaParameterValue> parameters, string objType, TordeniaDbConnection conn);
	}
}
