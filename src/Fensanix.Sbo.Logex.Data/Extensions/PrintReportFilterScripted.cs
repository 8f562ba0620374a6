/*
 * Compiles report-filter scripts into assemblies, caches them on disk and in memory, and runs
 * their PrintReport method to decide whether a report prints. Both public PrintReport overloads
 * get the script's assembly from GetAssemblyFromScript, then call the private PrintReport, which
 * reflects into a class named Script. The static m_Assemblies cache is shared by every instance,
 * so a script is compiled once per process. Errors while running a script are logged and rethrown
 * as FensanixException.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    public class PrintReportFilterScripted : Fensanix.Foundation.Data.Sbo.Providers.SboProvider, IPrintReportFilter
    {
        #region Variables and Constants
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// In-memory cache from script hash key to loaded assembly, shared across all instances.
        /// </summary>
        private static TordeniaDictionary<string, Assembly> m_Assemblies = new TordeniaDictionary<string, Assembly>();
        #endregion

        #region Definitions
        private static class Definitions
        {
            /// <summary>
            /// appSettings key naming the directory where compiled script DLLs are written and
            /// looked up.
            /// </summary>
            public const string SCRIPT_ASSEMBLIES_PATH = "Fensanix.ScriptAssembliesPath";
        }
        #endregion

        /// <summary>
        /// Returns null only when the directory setting is absent; otherwise returns a cached,
        /// loaded or newly compiled assembly, or throws after three failed attempts.
        /// </summary>
        private Assembly GetAssemblyFromScript(string filterScript)
        {
            string scriptAssembliesDirectory = ConfigurationManager.AppSettings[Definitions.SCRIPT_ASSEMBLIES_PATH];
            if (scriptAssembliesDirectory == null)
            {
                s_log.ErrorFormat("The {0} key is missing from the application config file", Definitions.SCRIPT_ASSEMBLIES_PATH);
                return null;
            }

            // Ensures the directory exists before any DLL is written into it.
            Directory.CreateDirectory(scriptAssembliesDirectory);
            MD5CryptoServiceProvider md5_hasher = new MD5CryptoServiceProvider();
            // Hashing the script together with this assembly's version makes a new build recompile
            // scripts; BitConverter renders the 16 hash bytes as dash-separated hex pairs, which
            // also go into the DLL file name.
            string key = BitConverter.ToString(md5_hasher.ComputeHash(Encoding.Unicode.GetBytes(filterScript + Assembly.GetExecutingAssembly().GetName().Version.ToString())));
            Assembly assembly = null;
            if (!m_Assemblies.TryGetValue(key, out assembly))
            {
                // Each failed attempt moves to a new file suffix, _0, _1 then _2, so a broken or
                // locked file from an earlier attempt is not reused.
                int retryCount = 0;
                while (true)
                {
                    try
                    {
                        string assemblyFullPath = Path.Combine(scriptAssembliesDirectory, string.Format("ReportFilter_{0}_{1}.dll", key, retryCount));
                        // A DLL left by an earlier run is loaded rather than compiled again.
                        if (File.Exists(assemblyFullPath))
                        {
                            assembly = Assembly.LoadFile(assemblyFullPath);
                        }
                        else
                        {
                            assembly = TordeniaGeneralProvider.CompileCode(assemblyFullPath, filterScript);
                        }

                        m_Assemblies[key] = assembly;
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Failures from either loading or compiling land here; the third one ends
                        // the loop by throwing.
                        s_log.WarnFormat("{0}, failed to compile script:\r\n{1}", MethodBase.GetCurrentMethod().Name, filterScript);
                        retryCount++;
                        if (retryCount >= 3)
                        {
                            throw new FensanixException(FensanixErrors.ReportFilterScriptCompileError(s_log, ex.Message));
                        }
                    }
                }
            }
            return assembly;
        }

        /// <summary>
        /// The integer key is boxed into the parameters argument, so the script method is looked up
        /// with Int32 as its second parameter type.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, Int32 key, string parameterValue)
        {
            Assembly assembly = GetAssemblyFromScript(parameterValue);
            // False here means the script directory is not configured, not that the script
            // rejected the report.
            if (assembly == null)
                return false;

            bool result = false;
            try
            {
                result = PrintReport(eventType, key, assembly);
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("{0}, failed to execute script:\r\n{1}", MethodBase.GetCurrentMethod().Name, parameterValue);
                s_log.Error("", ex);
                // Reflection's Invoke wraps the script's own exception, so the inner exception
                // holds the script's actual error.
                if (ex.InnerException != null)
                {
                    s_log.Error("", ex.InnerException);
                }
                throw new FensanixException(FensanixErrors.ReportFilterScriptExecuteError(s_log, ex.Message));
            }

            s_log.InfoFormat("{0}, result:{1}", MethodBase.GetCurrentMethod().Name, result);
            return result;
        }

        /// <summary>
        /// Creates Script through its parameterless constructor and calls its PrintReport with this
        /// provider's Connection as the third argument.
        /// </summary>
        private bool PrintReport(TordeniaPrintReportEventType eventType, Object parameters, Assembly assembly)
        {
            // Without a Script type this yields null and CreateInstance throws, which callers wrap
            // as an execute error.
            var scriptType = assembly.GetType("Script");
            var scriptObject = Activator.CreateInstance(scriptType);
            object[] tempListParams = new object[] { eventType, parameters, Connection };
            // The lookup uses the arguments' runtime types, so the script's parameter types must
            // match exactly; a null parameters argument throws here.
            MethodInfo scriptMethod = scriptType.GetMethod("PrintReport", new Type[] { eventType.GetType(), parameters.GetType(), Connection.GetType() });
            if (scriptMethod == null)
                throw new Exception("Missing method with signature PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, TordeniaDbConnection dbConn)");
            // The script must return a bool, or the cast throws.
            return (bool)scriptMethod.Invoke(scriptObject, tempListParams);
        }


        /// <summary>
        /// Same flow as the integer-key overload, with a dictionary passed to the script.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            Assembly assembly = GetAssemblyFromScript(parameterValue);
            if (assembly == null)
                return false;

            bool result = false;
            try
            {
                result = PrintReport(eventType, parameters, assembly);
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("{0}, failed to execute script:\r\n{1}", MethodBase.GetCurrentMethod().Name, parameterValue);
                s_log.Error("", ex);
                if (ex.InnerException != null)
                {
                    s_log.Error("", ex.InnerException);
                }
                throw new FensanixException(FensanixErrors.ReportFilterScriptExecuteError(s_log, ex.Message));
            }

            s_log.InfoFormat("{0}, result:{1}", MethodBase.GetCurrentMethod().Name, result);
            return result;
        }
    }
}
