using System;
using System.IO;
using System.Reflection;

namespace Fensanix.Tests.LogexServices
{
    /// <summary>
    /// The notification host finds its actions by assembly-qualified type name and the scale service is a
    /// program of its own; both are taken from the solution's bin folder, as they are deployed.
    /// </summary>
    internal static class LogexAssemblies
    {
        public static readonly string BinFolder = FindBin();

        static string FindBin()
        {
            var folder = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(LogexAssemblies).Assembly.CodeBase).LocalPath));
            while (!File.Exists(Path.Combine(folder.FullName, "Fensanix.sln")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "bin");
        }

        /// <summary>
        /// Loads the assembly from bin/ and lets Type.GetType("…, name") find it, as the host's probing does.
        /// </summary>
        public static Assembly Load(string name)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(BinFolder, name + ".dll"));
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == name ? assembly : null;
            return assembly;
        }
    }
}
