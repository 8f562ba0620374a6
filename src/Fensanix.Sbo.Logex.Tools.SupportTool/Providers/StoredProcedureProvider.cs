using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    /// <summary>
    /// The warehouse stored procedures: their hashes per release branch, collected from the
    /// developer folders, and the check of a database's procedures against them.
    /// </summary>
    public static class StoredProcedureProvider
    {
        /// <summary>
        /// Reads the .sql files of every release branch's database scripts and stores the hash of
        /// each procedure per version, beside the program.
        /// </summary>
        public static Boolean CollectStoredProcedureDataFromBranches()
        {
            XMLStorage<XmlStoredProcedures> storage = new XMLStorage<XmlStoredProcedures>(false);
            XmlStoredProcedures spData = storage.Load() ?? new XmlStoredProcedures();
            spData.LoadDict();

            var pngBranches = Path.Combine(MainFormProvider.Me.DevRoot, @"PNG\branches");
            if (!Directory.Exists(pngBranches))
                return false;

            foreach (var branchPath in Directory.EnumerateDirectories(pngBranches))
            {
                var branchName = Path.GetFileName(branchPath);
                if (!branchName.StartsWith("V20", StringComparison.OrdinalIgnoreCase) || !branchName.EndsWith("_WMS", StringComparison.OrdinalIgnoreCase))
                    continue;
                var spFolder = Path.Combine(branchPath, @"Src\Logex\Fensanix.Sbo.Logex.Data\StoredProcedures");
                if (!Directory.Exists(spFolder))
                    continue;
                var version = branchName.Substring(1, 7).Replace('_', '.');
                spData.CleanVersion(version);
                foreach (var sqlFile in Directory.EnumerateFiles(spFolder, "*.sql"))
                    spData.Add(Path.GetFileNameWithoutExtension(sqlFile), version, GetMd5(File.ReadAllText(sqlFile)));
            }

            spData.SaveDict();
            storage.Save(spData);
            return true;
        }

        /// <summary>
        /// The warehouse procedures of a database with the hash of their text and the versions
        /// whose hash it matches: "Name", "Md5" and "Version".
        /// </summary>
        public static DataTable CheckStoredProcedures(string database)
        {
            XmlStoredProcedures spData = new XMLStorage<XmlStoredProcedures>(false).Load() ?? new XmlStoredProcedures();
            spData.LoadDict();
            var result = new DataTable();
            result.Columns.Add("Name");
            result.Columns.Add("Md5");
            result.Columns.Add("Version");
            foreach (DataRow row in DbConn.GetStoredProcedures(database).Rows)
            {
                string name = row[0].ToString();
                string md5 = GetMd5(row[1].ToString());
                XmlWorkFlowScript sp = spData.ElementWithName(name);
                string versions = sp == null ? "unknown" : string.Join(", ", sp.VerInf.Where(v => v.Value == md5).Select(v => v.Key));
                result.Rows.Add(name, md5, versions.Length == 0 ? "modified" : versions);
            }
            return result;
        }

        private static string GetMd5(string text)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty);
        }
    }
}
