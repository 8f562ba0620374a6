/*
 * Parses the command line, loads two XML settings files from the executable's folder and builds a
 * map from each report path to the database it should use. After an optional confirmation, it
 * hands that one map to the provider twice and then prints the ActionResult left on each entry.
 * Bad arguments exit with 1. Every other path, declining included, exits with 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.CommandLine;

namespace Fensanix.Sbo.Logex.Tools.HanaReportSettingTool
{
    /// <summary>
    /// Start of the tool: reads ProgramSettings.xml and ReportSettings.xml beside the exe and
    /// repoints the listed reports, first as 64-bit copies, then the 32-bit files in place.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            var commandLineSettings = new CommandLineSettings_HanaReportSettingTool();
            if (!Parser.ParseArgumentsWithUsageWithErrorMessage(args, commandLineSettings))
            {
                return 1;
            }

            // BaseDirectory is the executable's folder rather than the working directory, so the
            // files are found wherever the tool is started from.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // A missing or malformed file throws here, and nothing catches it, so the run ends
            // before any report is touched.
            var prgSettings = Load<ProgramSettings>(Path.Combine(folder, "ProgramSettings.xml"));
            var reportSettings = Load<ReportSettings>(Path.Combine(folder, "ReportSettings.xml"));

            // AssignedDbType 0 is the company database, any other the TORDENIA Logex database.
            var rptFileList = new TordeniaDictionary<string, ReportSettingWithResult>();
            // Missing folder or file lists count as empty. A null PathName makes the key the bare
            // file name.
            foreach (ReportFolder reportFolder in reportSettings.ReportFolders ?? new List<ReportFolder>())
            {
                foreach (ReportFile reportFile in reportFolder.ReportFiles ?? new List<ReportFile>())
                {
                    rptFileList[Path.Combine(reportFolder.PathName ?? "", reportFile.FileName)] = new ReportSettingWithResult
                    {
                        AssignedDb = reportFile.AssignedDbType == 0 ? prgSettings.CompanyDbName : prgSettings.TordeniaExtraDbName
                    };
                }
            }

            if (!commandLineSettings.Silent)
            {
                Console.Write("Change the settings of {0} report(s) to server {1}? (Y/N) ", rptFileList.Count, prgSettings.DbServer);
                // At end of input ReadLine returns null, which never equals "Y", so the run stops.
                if (!string.Equals(Console.ReadLine(), "Y", StringComparison.OrdinalIgnoreCase))
                {
                    return 0;
                }
            }

            var provider = new TordeniaHanaReportSettingProvider();
            provider.ReportSetting(prgSettings, rptFileList, true);
            provider.ReportSetting(prgSettings, rptFileList, false);
            foreach (KeyValuePair<string, ReportSettingWithResult> pair in rptFileList)
            {
                Console.WriteLine("{0}: {1}", pair.Key, pair.Value.ActionResult);
            }
            return 0;
        }

        private static T Load<T>(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
