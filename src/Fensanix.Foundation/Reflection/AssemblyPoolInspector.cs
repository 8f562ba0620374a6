using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Utilities;
using System;
using System.IO;
using System.Reflection;

namespace Fensanix.Foundation.Reflection
{
    /// <summary>
    /// Assembly pool inspector instances managed by helper class.
    /// </summary>
    internal class AssemblyPoolInspector : IDisposable
    {
        #region Private members

        #region Logging
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Instances of the assembly pool inspectors.  Maps directory names (normalized) to corresponding pools.
        /// </summary>
        private static readonly TordeniaDictionary<string, AssemblyPoolInspector> s_instances = new TordeniaDictionary<string, AssemblyPoolInspector>();

        /// <summary>
        /// Directory from which we inspect assemblies.
        /// </summary>
        private readonly string m_baseDirectory;

        /// <summary>
        /// AppDomain that we are using to host the remote inspector
        /// </summary>
        private AppDomain m_appDomain;

        /// <summary>
        /// Remote probe hosting the assemblies, loading and inspecting them - running on a separated appdomain.
        /// </summary>
        private AssemblyPoolInspectorProbe m_probe;
        #endregion

        #region Constructor
        /// <summary>
        /// Instance of the assembly inspector (bridge between the UI (executable) world and the robot (inspector) world).
        /// </summary>
        /// <param name="directory">Specify the directory that containts assemblies that will be inspected by this 
        /// inspector instance (and the hosting appdomain).  In other words, it's a bulk pool for serviced assemblies).</param>
        private AssemblyPoolInspector(string directory)
        {
            s_log.DebugFormat(".ctor -- Start -- directory = {0}", directory);
            try
            {
                Validate.IsNotNullOrEmpty(directory, "directory");

                // The steps run in dependency order. The directory must exist before files are
                // copied into it, and the files must be in place before the new domain, whose
                // application base it is, loads the probe assembly.
                m_baseDirectory = StringHelper.NormalizeDirectoryName(directory);
                CreateBaseDirectory();
                CopyProbeAssemblies();
                CopyAdditionalFiles();
                CreateAppDomain();
                CreateProbe();

                s_log.Debug(".ctor -- Done");
            }
            catch (Exception ex)
            {
                s_log.Debug(".ctor -- Caught exception: ", ex);
                Dispose();
                throw;
            }
        }
        #endregion

        #region Create
        /// <summary>
        /// Instances retrieval (singleton pattern).
        /// </summary>
        /// <remarks>
        /// One pool instance (and necessarily one appdomain) is active per mapped directory.
        /// </remarks>
        /// <param name="directory">Specify the directory you are interested in</param>
        /// <returns>An instance that you can use.  If this is the first time creation, the instance will be fully primed upon return</returns>
        public static AssemblyPoolInspector CreateForDirectory(string directory)
        {
            Validate.IsNotNullOrEmpty(directory, "directory");
            s_log.DebugFormat("CreateForDirectory -- Start -- directory = {0}", directory);

            // Normalizing first makes spellings that normalize alike share one cached instance and
            // one domain.
            directory = StringHelper.NormalizeDirectoryName(directory);

            // The lock is held for the whole construction, including all file copying. Concurrent
            // callers for the same directory wait and receive the same instance, and callers for
            // other directories wait as well.
            lock (s_instances)
            {
                // We already have the inspector => return it
                if (s_instances.ContainsKey(directory))
                {
                    s_log.Debug("CreateForDirectory -- Instance already available, returning instance");
                    return s_instances[directory];
                }

                // Let's create a new inspector and return it
                try
                {
                    s_log.Debug("CreateForDirectory -- About to create new instance");
                    AssemblyPoolInspector inspector = new AssemblyPoolInspector(directory);
                    s_instances.Add(directory, inspector);

                    s_log.Debug("CreateForDirectory -- Instance created, returning instance");
                    return inspector;
                }
                catch (Exception ex)
                {
                    s_log.Debug("CreateForDirectory -- Failed to create instance, returning null.  Exception: ", ex);
                    return null;
                }
            }
        }
        #endregion

        #region GetPropertiesWithAttribute
        /// <summary>
        /// This call is transferred to the remote probe.
        /// </summary>
        /// <param name="assemblyFullName">See <see cref="GetPropertiesWithAttribute"/></param>
        /// <param name="typeFullName">See <see cref="GetPropertiesWithAttribute"/></param>
        /// <param name="attributeFullName">See <see cref="GetPropertiesWithAttribute"/></param>
        /// <returns>See <see cref="GetPropertiesWithAttribute"/></returns>
        public TordeniaDictionary<string, Type> GetPropertiesWithAttribute(string assemblyFullName, string typeFullName, string attributeFullName)
        {
            Validate.IsNotNullOrEmpty(assemblyFullName, "assemblyFullName");
            Validate.IsNotNullOrEmpty(typeFullName, "typeFullName");
            Validate.IsNotNullOrEmpty(attributeFullName, "attributeFullName");
            Validate.IsNotNull(m_probe, "m_probe");

            s_log.Debug("GetPropertiesWithAttribute -- Start");
            try
            {
                TordeniaDictionary<string, Type> result = m_probe.GetPropertiesWithAttribute(assemblyFullName, typeFullName, attributeFullName);
                s_log.DebugFormat("GetPropertiesWithAttribute -- Done, found {0} properties", result.Count);
                return result;
            }
            catch (Exception ex)
            {
                s_log.Warn("GetPropertiesWithAttribute -- Caught exception: ", ex);
                return null;
            }
        }
        #endregion

        #region CreateMessageForInterface
        /// <summary>
        /// This call is transferred to the remote probe - see <see cref="ReflectionHelper.CreateMessageForInterfaceInPool"/>
        /// </summary>
        /// <param name="assemblyFullName">See <see cref="ReflectionHelper.CreateMessageForInterfaceInPool"/></param>
        /// <param name="interfaceFullName">See <see cref="ReflectionHelper.CreateMessageForInterfaceInPool"/></param>
        /// <param name="methodName">See <see cref="ReflectionHelper.CreateMessageForInterfaceInPool"/></param>
        /// <returns>See <see cref="ReflectionHelper.CreateMessageForInterfaceInPool"/></returns>
        public Message CreateMessageForInterface(string assemblyFullName, string interfaceFullName, string methodName)
        {
            Validate.IsNotNullOrEmpty(assemblyFullName, "assemblyFullName");
            Validate.IsNotNullOrEmpty(interfaceFullName, "interfaceFullName");
            Validate.IsNotNullOrEmpty(methodName, "methodName");
            Validate.IsNotNull(m_probe, "m_probe");

            return m_probe.CreateMessageForInterface(assemblyFullName, interfaceFullName, methodName);
        }
        #endregion

        #region Assemblies loading and inspector primming
        /// <summary>
        /// Just make sure that the base directory is available
        /// </summary>
        private void CreateBaseDirectory()
        {
            if (!Directory.Exists(m_baseDirectory))
                Directory.CreateDirectory(m_baseDirectory);
        }

        /// <summary>
        /// Each assembly the probe's assembly references is loaded into the current domain to find
        /// its file, then copied into the pool, overwriting any existing copy. The probe's own
        /// assembly is copied last.
        /// </summary>
        private void CopyProbeAssemblies()
        {
            #region Copy the referenced assemblies
            Type probeType = typeof(AssemblyPoolInspectorProbe);

            // Referenced assemblies
            AssemblyName[] names = probeType.Assembly.GetReferencedAssemblies();
            foreach (AssemblyName name in names)
            {
                Assembly assembly = ReflectionHelper.LoadAssembly(name, false);
                CopyAssemblyFileToBaseDir(assembly);
            }

            // Self
            CopyAssemblyFileToBaseDir(probeType.Assembly);
            #endregion
        }

        private void CopyAdditionalFiles()
        {
            s_log.Debug("CopyAdditionalFiles -- Start");
            string file;
            string dir;

            // Copies only the top-level files of this assembly's directory; subdirectories are not
            // walked.
            ReflectionHelper.GetAssemblyFileAndDirectory(Assembly.GetExecutingAssembly(), out file, out dir);

            string[] files = Directory.GetFiles(dir);
            int copiedCount = 0;
            int failedCount = 0;
            int skippedCount = 0;

            foreach (string fn in files)
            {
                string sourceFile = null;
                try
                {
                    sourceFile = fn;
                    // GetFiles returns paths prefixed with dir as given, so the remainder is the
                    // path relative to it, appended to the pool directory.
                    string destFile = m_baseDirectory + fn.Substring(dir.Length);

                    DateTime sourceWritten = File.GetLastWriteTimeUtc(sourceFile);
                    // A missing destination file reads as 1601-01-01 UTC, so absent files are
                    // always copied. Otherwise a file is copied only when the source is strictly
                    // newer, and equal timestamps are skipped.
                    DateTime destWritten = File.GetLastWriteTimeUtc(destFile);

                    if (sourceWritten > destWritten)
                    {
                        File.Copy(sourceFile, destFile, true);
                        s_log.DebugFormat("CopyAdditionalFiles -- Copied '{0}' --> '{1}'", sourceFile, destFile);
                        copiedCount++;
                    }
                    else
                    {
                        s_log.DebugFormat("CopyAdditionalFiles -- Skipped file '{0}': newer version already present", sourceFile);
                        skippedCount++;
                    }
                }
                catch (Exception ex)
                {
                    // A failing file is counted and logged, and the loop continues with the rest,
                    // so one locked file does not stop the others.
                    s_log.WarnFormat("CopyAdditionalFiles -- Exception while copying file '{0}':{1}{2}", sourceFile, Environment.NewLine, ex);
                    failedCount++;
                }
            }

            s_log.DebugFormat("CopyAdditionalFiles -- Done -- Copied: {0}; Skipped: {1}; Failed {2}", copiedCount, skippedCount, failedCount);
        }

        private void CopyAssemblyFileToBaseDir(Assembly assembly)
        {
            string file;
            string directory;

            if (ReflectionHelper.GetAssemblyFileAndDirectory(assembly, out file, out directory))
            {
                File.Copy(directory + file, m_baseDirectory + file, true);
                s_log.Debug("CopyAssemblyFileToBaseDir -- Copied file");
            }
            else
                s_log.Debug("CopyAssemblyFileToBaseDir -- Unable to copy file");
        }

        private void CreateAppDomain()
        {
            AppDomainSetup domainSetup = new AppDomainSetup();
            // Assemblies in the new domain are resolved from the pool copies, not from the
            // program's own directory.
            domainSetup.ApplicationBase = m_baseDirectory;
            // With ShadowCopyFiles set to the string "true" and no directory list, the domain
            // loads shadow copies of the pool files and does not lock them, so later copies can
            // overwrite them.
            domainSetup.ShadowCopyDirectories = null;
            domainSetup.ShadowCopyFiles = "true";

            // The GUID keeps domain names unique even for the same directory. Null evidence means
            // the current domain's evidence is used.
            m_appDomain = AppDomain.CreateDomain(string.Format("AssemblyDirectoryInspector Domain for {0}{1}", m_baseDirectory, Guid.NewGuid().ToString()),
                                                 null,
                                                 domainSetup);
        }

        private void CreateProbe()
        {
            Type probeType = typeof(AssemblyPoolInspectorProbe);
            // CreateInstanceAndUnwrap loads the probe assembly by full name inside the new domain,
            // which is why it was copied into the pool. The result is a proxy, so every call on
            // m_probe runs in that domain.
            m_probe = (AssemblyPoolInspectorProbe)m_appDomain.CreateInstanceAndUnwrap(probeType.Assembly.FullName, probeType.FullName);
            Validate.IsNotNull(m_probe, "m_probe");
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            s_log.Debug("Dispose -- Start");
            if (m_appDomain != null)
            {
                try
                {
                    s_log.Debug("Dispose -- About to unload appdomain");

                    // Unload can throw if a thread in the domain cannot be stopped. The failure is
                    // only logged, and the field is cleared in any case, so a second Dispose does
                    // nothing.
                    AppDomain.Unload(m_appDomain);
                    s_log.Debug("Dispose -- Appdomain unloaded");
                }
                catch (Exception ex)
                {
                    s_log.Debug("Dispose -- Exception while trying to unload appdomain: ", ex);
                }
                finally
                {
                    m_appDomain = null;
                }
            }

            s_log.Debug("Dispose -- Done");
        }
        #endregion
    }
}
