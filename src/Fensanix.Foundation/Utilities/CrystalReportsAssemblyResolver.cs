/*
 * Loads CrystalDecisions assemblies from fixed GAC folders under the Windows directory when normal
 * binding fails. Setup hooks a handler onto the current AppDomain's AssemblyResolve event. The
 * handler cuts the requested full name down to its simple name. It then probes four
 * version-specific folders in order through GetAssemblyIfExist and returns the first assembly file
 * it finds.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Utilities
{
    public static class CrystalReportsAssemblyResolver
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set on the first Setup call so that later calls do not attach the handler a second time.
        /// </summary>
        private static Boolean m_resolverWasSetup = false;

        public static void Setup()
        {
            if (!m_resolverWasSetup)
            {
                m_resolverWasSetup = true;
                AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            }
        }

        /// <summary>
        /// Returning null leaves the request unresolved, so names without the CrystalDecisions
        /// prefix fall through to the runtime's normal failure. Any exception during probing or
        /// loading is also turned into null.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                if (args.Name.StartsWith("CrystalDecisions."))
                {
                    s_log.Debug("CrystalDecisions was called with: " + args.Name);

                    // Keeps the text before the first comma. For example,
                    // "CrystalDecisions.Shared, Version=..., Culture=neutral" becomes
                    // "CrystalDecisions.Shared", which serves as both the folder name and the file
                    // name.
                    var nameWithoutVersion = args.Name.Split(new string[] {","}, StringSplitOptions.RemoveEmptyEntries)[0];

                    // The older GAC layout is tried before the .NET 4 GAC layout, and within each
                    // layout the neutral folder is tried before the "en" one.
                    var ass = GetAssemblyIfExist(nameWithoutVersion,@"\assembly\GAC_MSIL\" + nameWithoutVersion + @"\13.0.3500.0__692fbea5521e1304\");
                    if (ass != null) return ass;
                    ass = GetAssemblyIfExist(nameWithoutVersion, @"\assembly\GAC_MSIL\" + nameWithoutVersion + @"\13.0.3500.0_en_692fbea5521e1304\");
                    if (ass != null) return ass;
                    ass = GetAssemblyIfExist(nameWithoutVersion, @"\Microsoft.NET\assembly\GAC_MSIL\" + nameWithoutVersion + @"\v4.0_13.0.4000.0__692fbea5521e1304\");
                    if (ass != null) return ass;
                    ass = GetAssemblyIfExist(nameWithoutVersion, @"\Microsoft.NET\assembly\GAC_MSIL\" + nameWithoutVersion + @"\v4.0_13.0.4000.0_en_692fbea5521e1304\");
                    if (ass != null) return ass;

                    s_log.Error("Not found any match for: " + args.Name);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// subFolder must start and end with a backslash, because the path is built as Windows
        /// folder + subFolder + fileName + ".dll".
        /// </summary>
        private static Assembly GetAssemblyIfExist(string fileName, string subFolder)
        {
            string dllFileLocation = Environment.GetFolderPath(Environment.SpecialFolder.Windows) + subFolder + fileName + ".dll";
            if (File.Exists(dllFileLocation))
            {
                return Assembly.LoadFile(dllFileLocation);
            }
            return null;
        }
    }
}
