using System.IO;
using Fensanix.Foundation.Workflows;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;

namespace Fensanix.Tests.FatClient
{
    [Collection("SlimScreen")]
    public class DeviceFlowTests
    {
        /// <summary>The device's flow as the support tool, AddWorkflows and the updater store it.</summary>
        public static string FlowSource()
        {
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(FatClientDomain.BinFolder()), "tests", "Fensanix.Tests", "FatClient", "WorkflowScript_CheckInAtDock.cs.txt"));
        }

        [Fact]
        public void WorkflowScript_CompilesOnThisRuntimeAgainstTheStepsAndScreens()
        {
            using (var domain = new FatClientDomain())
            {
                string dll = Path.Combine(domain.ScriptAssembliesPath, "WorkflowScript_CheckInAtDock_v{Version}.dll");
                Assert.Equal(typeof(WorkflowInstanceScriptBase).FullName, domain.Create<FlowCompiler>().Compile(dll, FlowSource()));
                Assert.True(File.Exists(Path.ChangeExtension(dll, ".pdb")));
            }
        }
    }

    /// <summary>Compiles a flow in the client's domain, where the compiler finds the libraries beside it.</summary>
    public class FlowCompiler : System.MarshalByRefObject
    {
        public string Compile(string dllPath, string source)
        {
            return TordeniaGeneralProvider.CompileCode(dllPath, source).GetType("WorkflowScript", true).BaseType.FullName;
        }
    }
}
