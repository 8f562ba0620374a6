using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Fensanix.Tests.Tools
{
    /// <summary>
    /// Starts a tool and returns what it wrote to the console. The tools report their errors on
    /// the console and return normally.
    /// </summary>
    internal static class ToolStart
    {
        private static readonly object s_consoleLock = new object();

        public static string RunMain(Assembly toolAssembly, params string[] args)
        {
            lock (s_consoleLock)
            {
                TextWriter original = Console.Out;
                var output = new StringWriter();
                Console.SetOut(output);
                try
                {
                    toolAssembly.EntryPoint.Invoke(null, new object[] { args });
                }
                finally
                {
                    Console.SetOut(original);
                }
                return output.ToString();
            }
        }

        /// <summary>
        /// Starts the tool's exe as its own process, so it reads its own config file (the
        /// SboConnectionString entry it ships with).
        /// </summary>
        public static string RunExe(Assembly toolAssembly, params string[] args)
        {
            // CodeBase, not Location: the test runner may load a shadow copy that lacks the config.
            string exe = new Uri(toolAssembly.CodeBase).LocalPath;
            string arguments = string.Join(" ", args.Select(a => "\"" + a + "\""));
            var startInfo = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
                : new ProcessStartInfo(exe, arguments);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.WorkingDirectory = Path.GetDirectoryName(exe);
            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
