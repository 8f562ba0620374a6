/*
 * An import handler exposes input, archive and error folders, which are set by SetDefaultPaths or
 * SetPaths, and processes one file with data from the caller.
 */
namespace Fensanix.Sbo.Logex.Data.Extensions.Interfacing
{
	public interface IInterfaceImportHandler
	{
		string InputPath { get; }

		string ArchivePath { get; }

		string ErrorPath { get; }

		void Process(string filePath, object data);

		void SetDefaultPaths();

		void SetPaths(string inputPath, string archivePath, string errorPath);
	}
}
