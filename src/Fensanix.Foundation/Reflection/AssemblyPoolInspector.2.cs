using System;
using System.IO;
using System.Reflection;
using System.Security.Policy;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Reflection
{
	/// <summary>
	/// Assembly pool directory inspector.  Inspect the directory and allows interaction with any assembly
	/// types within the directory, also defines various directory operations.  The probe is intended to be created
	/// in new <see cref="AppDomain"/> so we can unload everything later on without any locks to the files (otherwise we
	/// would not be able to delete the files we used in the probe)
	/// </summary>
	internal class AssemblyPoolInspector : IDisposable
	{
		#region Public interface
		/// <summary>
		/// Gets instance AssemblyDirectoryInspector for a given directory.
		/// </summary>
		/// <param name="directory">The directory.</param>
		/// <returns>
		/// instance of <see cref="AssemblyPoolInspector"/> or <see langword="null"/> on error
		/// </returns>
		public static AssemblyPoolInspector CreateForDirectory(string directory)
		{
			Validate.IsNotNullOrEmpty(directory, "directory");

			s_log.DebugFormat("CreateForDirectory -- Start -- directory = {0}", directory);

			directory = StringHelper.NormalizeDirectoryName(directory);

			// The lock covers both the lookup and the construction, so concurrent callers for the
			// same directory share one inspector, and files are not copied twice at once.
			lock (s_instances)
			{
				// Return the instance only if it has been already created and can be reused.
				if (s_instances.ContainsKey(directory))
				{
					s_log.Debug("CreateForDirectory -- Instance already available, returning instance");
					// Cached instances are never removed or disposed, so each directory's
					// AppDomain stays loaded for the life of the process.
					return s_instances[directory];
				}

				// Create new instance
				try
				{
					s_log.Debug("CreateForDirectory -- About to create new instance");
					// An inspector whose setup failed throws from the constructor and is not
					// cached.
					AssemblyPoolInspector newInspector = new AssemblyPoolInspector(directory);
					s_instances.Add(directory, newInspector);
					s_log.Debug("CreateForDirectory -- Instance created, returning instance");
					return newInspector;
				}
				catch (Exception e)
				{
					s_log.Debug("CreateForDirectory -- Failed to create instance, returning null.  Exception: ", e);
					return null;
				}
			}
		}

		/// <summary>
		/// Gets type properties probing with given type and attribute names
		/// </summary>
		/// <param name="assemblyFullName">Name of assembly where we are going to look for the type <paramref name="typeFullName"/> </param>
		/// <param name="typeFullName">Full type name to probe</param>
		/// <param name="attributeFullName">Full attribute name to probe</param>
		/// <returns>Found properties or <see langword="null" /> on failure</returns>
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
				// The call into the probe crosses the AppDomain boundary through remoting, so the
				// result and the Type values in it must be marshalled back to this domain.
				s_log.DebugFormat("GetPropertiesWithAttribute -- Done, found {0} properties", result.Count);
				return result;
			}
			catch (Exception e)
			{
				s_log.Warn("GetPropertiesWithAttribute -- Caught exception: ", e);
				return null;
			}
		}

		/// <summary>
		/// Creates a message instance for a given interface and a <see cref="Message.HandledMethodName"/>
		/// </summary>
		/// <param name="assemblyFullName">Name of assembly where we are going to look for the interface <paramref name="interfaceFullName"/></param>
		/// <param name="interfaceFullName">Full name of the interface</param>
		/// <param name="methodName">Full method name</param>
		/// <returns>Created message or <see langword="null"/> on failure</returns>
		public Message CreateMessageForInterface(string assemblyFullName, string interfaceFullName, string methodName)
		{
			Validate.IsNotNullOrEmpty(assemblyFullName, "assemblyFullName");
			Validate.IsNotNullOrEmpty(interfaceFullName, "interfaceFullName");
			Validate.IsNotNullOrEmpty(methodName, "methodName");
			Validate.IsNotNull(m_probe, "m_probe");

			// Unlike GetPropertiesWithAttribute, exceptions from the probe reach the caller here.
			// ReflectionHelper catches them.
			return m_probe.CreateMessageForInterface(assemblyFullName, interfaceFullName, methodName);
		}
		#endregion

		#region Private parts
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static readonly TordeniaDictionary<string, AssemblyPoolInspector> s_instances = new TordeniaDictionary<string, AssemblyPoolInspector>();

		/// <summary>
		/// Constructor for new instance
		/// </summary>
		/// <param name="directory">Directory to inspect, must not be null or empty</param>
		private AssemblyPoolInspector(string directory)
		{
			s_log.DebugFormat(".ctor -- Start -- directory = {0}", directory);

			// Make sure the base directory is in the same format as AssemblyInfo.Location
			try
			{
				Validate.IsNotNullOrEmpty(directory, "directory");
				m_baseDirectory = StringHelper.NormalizeDirectoryName(directory);

				// The order matters: the files must be in the base directory before the AppDomain
				// rooted there is created, and the probe type can only be instantiated inside that
				// domain.
				CreateBaseDirectory();
				CopyProbeAssemblies();
				CopyAdditionalFiles();
				CreateAppDomain();
				CreateProbe();

				s_log.Debug(".ctor -- Done");
			}
			catch (Exception e)
			{
				s_log.Debug(".ctor -- Caught exception: ", e);
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// Base directory for our probe
		/// </summary>
		private readonly string m_baseDirectory;

		/// <summary>
		/// AppDomain we created specifically for our probe.  Must be unloaded in Dispose(), otherwise our file handles would
		/// remained opened and wouldn't allow us to remove the directory.
		/// </summary>
		private AppDomain m_appDomain;

		/// <summary>
		/// Our new-AppDomain probe.  See class documentation for details.
		/// </summary>
		private AssemblyPoolInspectorProbe m_probe;

		private void CreateBaseDirectory()
		{
			if (!Directory.Exists(m_baseDirectory))
			{
				Directory.CreateDirectory(m_baseDirectory);
			}
		}

		private void CopyProbeAssemblies()
		{
			Type probeType = typeof (AssemblyPoolInspectorProbe);

			// probe dependency assemblies
			foreach (AssemblyName assemblyName in probeType.Assembly.GetReferencedAssemblies())
			{
				// LoadAssembly returns null on failure. GetAssemblyFileAndDirectory then fails
				// validation and throws, which aborts construction.
				Assembly assembly = ReflectionHelper.LoadAssembly(assemblyName, false);
				CopyAssemblyFileToBaseDir(assembly);
			}

			// probe assemblies
			CopyAssemblyFileToBaseDir(probeType.Assembly);
		}

		private void CopyAdditionalFiles()
		{
			s_log.Debug("CopyAdditionalFiles -- Start");

			// Make a note of the source directory
			string file, sourceDirectory;
			// Every file next to this assembly is copied, so the probe domain can resolve
			// dependencies that the probe assembly references only indirectly.
			ReflectionHelper.GetAssemblyFileAndDirectory(Assembly.GetExecutingAssembly(), out file, out sourceDirectory);

			int filesCopied = 0;
			int filesSkipped = 0;
			int filesFailed = 0;

			// Iterate all the files in the source directory
			string[] availableFiles = Directory.GetFiles(sourceDirectory);
			foreach (string sourceFile in availableFiles)
			{
				// Function variable to log exceptions and warnings
				string fileBeingProcessed = null;

				try
				{
					fileBeingProcessed = sourceFile;

					// Construct paths
					string targetFile = m_baseDirectory + sourceFile.Substring(sourceDirectory.Length);

					// Get files versions. The "new" file is the file that was modified last
					DateTime newWriteTimeUtc = File.GetLastWriteTimeUtc(fileBeingProcessed);
					// For a target that does not exist, this returns the 1601 file-time epoch, so
					// a missing file always counts as older and gets copied.
					DateTime oldWriteTimeUtc = File.GetLastWriteTimeUtc(targetFile);

					if (newWriteTimeUtc > oldWriteTimeUtc)
					{
						File.Copy(fileBeingProcessed, targetFile, true);
						s_log.DebugFormat("CopyAdditionalFiles -- Copied '{0}' --> '{1}'", fileBeingProcessed, targetFile);
						filesCopied++;
					}
					else
					{
						s_log.DebugFormat("CopyAdditionalFiles -- Skipped file '{0}': newer version already present", fileBeingProcessed);
						filesSkipped++;
					}
				}
				catch (Exception e)
				{
					s_log.WarnFormat("CopyAdditionalFiles -- Exception while copying file '{0}':{1}{2}", fileBeingProcessed, Environment.NewLine, e);
					++filesFailed;
				}
			}

			s_log.DebugFormat("CopyAdditionalFiles -- Done -- Copied: {0}; Skipped: {1}; Failed {2}", filesCopied, filesSkipped, filesFailed);
		}

		private void CopyAssemblyFileToBaseDir(Assembly assembly)
		{
			string file, dir;
			ReflectionHelper.GetAssemblyFileAndDirectory(assembly, out file, out dir);
			if (file != null && dir != null)
			{
				// Concatenation works because both directories are normalized. Overwriting is
				// allowed, because shadow copying keeps the pooled files unlocked.
				File.Copy(dir + file, m_baseDirectory + file, true);
				s_log.Debug("CopyAssemblyFileToBaseDir -- Copied file");
			}
			else
			{
				s_log.Debug("CopyAssemblyFileToBaseDir -- Unable to copy file");
			}
		}

		private void CreateAppDomain()
		{
			// Setup the appdomain
			AppDomainSetup setup = new AppDomainSetup();
			setup.ApplicationBase = m_baseDirectory;
			setup.ShadowCopyDirectories = null;
			// Shadow copying makes the new domain load copies of the pooled assemblies, so the
			// files in the pool are not locked and can be replaced or deleted.
			setup.ShadowCopyFiles = "true";

			// A GUID is added to the friendly name so that each domain is distinct, even when
			// created for the same directory.
			m_appDomain = AppDomain.CreateDomain("AssemblyDirectoryInspector Domain for " + m_baseDirectory + Guid.NewGuid().ToString(), null, setup);
		}

		private void CreateProbe()
		{
			// Crate the probe
			Type probeType = typeof (AssemblyPoolInspectorProbe);
			// CreateInstanceAndUnwrap resolves the probe assembly from the new domain's
			// ApplicationBase, which is why it was copied there first. The returned object is a
			// remoting proxy.
			m_probe = (AssemblyPoolInspectorProbe) m_appDomain.CreateInstanceAndUnwrap(probeType.Assembly.FullName, probeType.FullName);
			Validate.IsNotNull(m_probe, "m_probe");
		}

		/// <summary>
		/// Unloads appdomain when the object is being discarded.
		/// </summary>
		public void Dispose()
		{
			s_log.Debug("Dispose -- Start");
			if (m_appDomain != null)
			{
				try
				{
					s_log.Debug("Dispose -- About to unload appdomain");
					// Unload can throw, for example if a thread cannot be stopped. The domain
					// reference is cleared in every case, so Dispose does not try again.
					AppDomain.Unload(m_appDomain);
					s_log.Debug("Dispose -- Appdomain unloaded");
				}
				catch (Exception e)
				{
					s_log.Debug("Dispose -- Exception while trying to unload appdomain: ", e);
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
