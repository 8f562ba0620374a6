/*
 * Parses the command line into CommandLineSettings and, if that succeeds, runs the whole upload by
 * constructing FTPUploader; a parse failure logs an error and exits without doing any work.
 */
using System.Transactions;
using System.Reflection;

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Garritix.AttachmentsUploader
{
	class Program
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        static void Main(string[] args)
		{
			CommandLineSettings settings = new CommandLineSettings();
			if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, settings))
			{
				s_log.Error("There were errors when parsing the command line parameters of the application!");
				return;
			}

            new FTPUploader(settings);
        }
	} // class Program
}
