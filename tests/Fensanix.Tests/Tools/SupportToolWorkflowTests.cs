/*
 * Builds fake release branches of workflow scripts under a temporary developer root and checks
 * that WorkflowScriptProvider hashes each script per branch version into the XML file kept by
 * XMLStorage<XmlWorkFlowScripts>. The dev root is set on the shared MainFormProvider.Me in the
 * constructor, before the provider runs; Dispose deletes the XML file and the folder tree.
 */
using System;
using System.IO;
using System.Linq;
using Fensanix.Sbo.Logex.Tools.SupportTool.Providers;
using Fensanix.Sbo.Logex.Tools.SupportTool.XmlStructures;
using Xunit;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// The support tool's workflow check without a database: hashing the standard workflow
    /// scripts of every release branch of a developer folder into its XML file.
    /// </summary>
    public class SupportToolWorkflowTests : IDisposable
    {
        private readonly string m_devRoot = Path.Combine(Path.GetTempPath(), "SupportToolWf_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Load on this storage reads the file the provider writes, as the asserts below rely on.
        /// </summary>
        private readonly XMLStorage<XmlWorkFlowScripts> m_storage = new XMLStorage<XmlWorkFlowScripts>(false);

        public SupportToolWorkflowTests()
        {
            MainFormProvider.Me.SetDevRoot(m_devRoot);
        }

        public void Dispose()
        {
            File.Delete(m_storage.FilePath);
            if (Directory.Exists(m_devRoot))
                Directory.Delete(m_devRoot, true);
        }

        // The folders are joined the way the provider joins them.
        private string WriteScript(string branch, string folder, string file, string text)
        {
            string dir = Path.Combine(Path.Combine(Path.Combine(Path.Combine(m_devRoot, @"PNG\branches"), branch), @"Src\Logex\Fensanix.Sbo.Logex.WorkflowScripts"), folder);
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, file);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CollectFromBranches_HashesScriptsPerVersionAndForgetsRemovedOnes()
        {
            // Before any script is written the dev root does not exist, and collecting reports
            // false.
            Assert.False(WorkflowScriptProvider.CollectWorkflowScriptDataFromBranches());

            WriteScript("V2023_01_WMS", "WorkflowScript_Pick", "WorkflowScript_PickFlow.cs", "pick v1");
            string oldQc = WriteScript("V2023_01_WMS", "WorkflowScript_Qc", "WorkflowScript_QcScript.cs", "qc");
            // Decoys: a file in a script folder whose name is not a script, a script in the HANA
            // branch, and a script file in a folder not named WorkflowScript_; none of them
            // appears in the result.
            WriteScript("V2023_01_WMS", "WorkflowScript_Qc", "WorkflowScript_QcHelper.cs", "not a script");
            WriteScript("V2024_02_WMS", "WorkflowScript_Pick", "WorkflowScript_PickFlow.cs", "pick v2");
            WriteScript("V2024_02_WMS", "WorkflowScript_Qc", "WorkflowScript_QcScript.cs", "qc");
            WriteScript("V2024_02_HANA", "WorkflowScript_Pack", "WorkflowScript_PackFlow.cs", "other product line");
            WriteScript("V2024_02_WMS", "Helpers", "WorkflowScript_LoadFlow.cs", "not a workflow folder");

            Assert.True(WorkflowScriptProvider.CollectWorkflowScriptDataFromBranches());
            XmlWorkFlowScripts data = m_storage.Load();
            // LoadDict is called before any ElementWithName lookup on the loaded data.
            data.LoadDict();

            Assert.Equal(new[] { "PickFlow", "QcScript" }, data.Workflows.Select(w => w.Name).OrderBy(n => n));
            var pick = data.ElementWithName("PickFlow").VerInf;
            var qc = data.ElementWithName("QcScript").VerInf;
            // Branch V2023_01_WMS becomes version key 2023.01, and V2024_02_WMS becomes 2024.02.
            Assert.Equal(new[] { "2023.01", "2024.02" }, pick.Keys.OrderBy(k => k));
            // Changed text gives a different hash; the same text in both branches gives the same
            // hash.
            Assert.NotEqual(pick["2023.01"], pick["2024.02"]);
            Assert.Equal(qc["2023.01"], qc["2024.02"]);

            // A branch read again loses the hashes of scripts it no longer holds.
            File.Delete(oldQc);
            // Running again rewrites the file from the branches as they are now.
            Assert.True(WorkflowScriptProvider.CollectWorkflowScriptDataFromBranches());
            data = m_storage.Load();
            data.LoadDict();
            Assert.Equal(new[] { "2024.02" }, data.ElementWithName("QcScript").VerInf.Keys);
            // PickFlow keeps both versions, so only the deleted script's entry for its own branch
            // is dropped.
            Assert.Equal(2, data.ElementWithName("PickFlow").VerInf.Count);
        }
    }
}
