using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Fensanix.Foundation.Reflection
{
    /// <summary>
    /// Reflection helper methods
    /// </summary>
    public class ReflectionHelper : ReflectionHelperCommon
    {
        #region Logging
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Assembly pool
        /// <summary>
        /// Assemblies directory for inspectors
        /// </summary>
        public static readonly string AssemblyPoolDirectory = Path.Combine(Path.GetTempPath(), @"FensanixAssemblyPool");
        #endregion

        #region LoadAssembly handling
        /// <summary>
        /// Loads the specified assembly in the AppDomain, optionally including all assemblies referencecd in it
        /// </summary>
        /// <param name="name">Name of the assembly</param>
        /// <param name="includeReferencedAssemblies">Include (true) or exclude (false) the referenced assembiles</param>
        /// <returns></returns>
        public static Assembly LoadAssembly(AssemblyName name, bool includeReferencedAssemblies)
        {
            s_log.DebugFormat("LoadAssembly -- Start loading assembly '{0}', includeReferencedAssemblies = {1}", name, includeReferencedAssemblies);

            Assembly assembly;

            // Both branches return null on failure rather than throwing, for example for a
            // resource assembly name.
            if (includeReferencedAssemblies)
                assembly = LoadAssemblyWithReferences(name, null, 0);
            else
                assembly = LoadOrGetAssembly(name);

            if (assembly == null)
                s_log.WarnFormat("LoadAssembly -- Failed to load assembly '{0}'", name);
            else
                s_log.DebugFormat("LoadAssembly -- Done loading assembly '{0}'", name);
            return assembly;
        }

        /// <summary>
        /// Finds the file name and it's base directory for the requested assembly.
        /// </summary>
        /// <param name="assembly">[IN] Specify the assembly you are searching for.</param>
        /// <param name="file">[OUT] Receives the file name for the requested assembly.</param>
        /// <param name="directory">[OUT] Receives the normalized base directory name for the specified file.</param>
        /// <returns>True if anything was returned in the <paramref name="file"/> and in the <paramref name="directory"/>.</returns>
        public static bool GetAssemblyFileAndDirectory(Assembly assembly, out string file, out string directory)
        {
            Validate.IsNotNull(assembly, "assembly");

            // Location is empty for assemblies loaded from bytes or emitted at run time, which
            // have no file; both outputs are then null.
            if (string.IsNullOrEmpty(assembly.Location))
            {
                file = null;
                directory = null;
                return false;
            }

            string location = assembly.Location;
            // Only a backslash counts as a separator. For "C:\bin\App.dll" the last backslash is
            // at index 6, giving directory "C:\bin" (then normalized) and file "App.dll". The
            // checks below require the backslash to be neither the first nor the last character.
            int lastBackslashPos = location.LastIndexOf('\\');

            Validate.IsGreater(lastBackslashPos, "lastBackslashPos", 0);
            Validate.IsLesser(lastBackslashPos, "lastBackslashPos", location.Length - 1);

            directory = location.Substring(0, lastBackslashPos);
            directory = StringHelper.NormalizeDirectoryName(directory);
            file = location.Substring(lastBackslashPos + 1);

            return true;
        }
        #endregion

        #region FindType
        /// <summary>
        /// Returns the type in teh assembly quallified name.  The name can include any number the qualification in any form.
        /// </summary>
        /// <param name="assemblyQualifiedName">Specify fully qualified type name, including notation on culture, version and public key token.</param>
        /// <returns>Null, if the type could not be found.</returns>
        public static Type FindTypeWithAssemblyQualifiedName(string assemblyQualifiedName)
        {
            Type type = TypeResolver.GetType(assemblyQualifiedName, false);
            if (type != null)
                return type;

            s_log.WarnFormat("FindTypeWithAssemblyQualifiedName -- Type '{0}'  could not be found.  Returning null.", assemblyQualifiedName);
            return null;
        }

        /// <summary>
        /// Finds the type from the requested assembly by using the full type name.
        /// </summary>
        /// <param name="assemblyFullName">Specify assembly where we will be lookgin for the type.</param>
        /// <param name="typeFullName">Specify type's full name (not only name, but also the namespace, etc).</param>
        /// <returns>The type, if it was located.  Null, if not found.</returns>
        public static Type FindTypeWithFullName(string assemblyFullName, string typeFullName)
        {
            if (string.IsNullOrEmpty(assemblyFullName))
            {
                s_log.Warn("FindTypeWithFullName -- assemblyName invalid, returning null");
                return null;
            }
            if (string.IsNullOrEmpty(typeFullName))
            {
                s_log.Warn("FindTypeWithFullName -- fullTypeName invalid, returning null");
                return null;
            }

            s_log.DebugFormat("FindTypeWithFullName -- Finding type '{0}' in assembly '{1}'", typeFullName, assemblyFullName);

            // Try to load assembly (if not loaded yet) using the full assembly name
            Assembly assembly = LoadOrGetAssembly(new AssemblyName(assemblyFullName));
            // The assembly is matched by simple name only, so the version, culture and key in
            // assemblyFullName do not restrict which loaded assembly is used. Null also covers
            // resource assembly names.
            if (assembly == null)
            {
                s_log.WarnFormat("FindTypeWithFullName -- Finding type '{0}' in assembly '{1}' -- Failed to load asembly, returning null.",
                                 typeFullName,
                                 assemblyFullName);
                return null;
            }

            // Find the type
            Type result = assembly.GetType(typeFullName);
            // The single-argument GetType returns null rather than throwing when the type is
            // absent, and the name is matched case-sensitively.
            if (result == null)
            {
                s_log.WarnFormat("FindTypeWithFullName -- Finding type '{0}' in assembly '{1}' -- Loaded assembly, but failed to find the type.  Returning null.",
                                 typeFullName,
                                 assemblyFullName);
                return null;
            }

            // Found!
            s_log.Debug("FindTypeWithFullName -- OK, found type");
            return result;
        }

        /// <summary>
        /// Finds the type from the currently loaded assemblies using its full name.
        /// </summary>
        /// <remarks>
        /// Using Assemlby.GetType(typeName, throwExceptionIfNotFound=false) would preferred, but doesn't work for generic
        /// types from mscorlib (e.g. List <ValidationResult> can be found, but List <ValidationResult> can not be).  This
        /// is not a problem though, as we will actually use the old method on failure, so it's possible to detect types
        /// from the mscorlib as well.
        /// </remarks>
        /// <param name="fullTypeName">Specify type's full name (not only name, but also the namespace, etc).</param>
        /// <returns>The type, if it was located.  Null, if not found.</returns>
        public static Type FindTypeWithFullName(string fullTypeName)
        {
            s_log.DebugFormat("FindTypeWithFullName -- Looking for type '{0}'", fullTypeName);

            if (string.IsNullOrEmpty(fullTypeName))
            {
                s_log.DebugFormat("FindTypeWithFullName -- Invalid string, returning null");
                return null;
            }

            // First try the oldies but the goodies
            Type type = TypeResolver.GetType(fullTypeName, false);
            if (type != null)
            {
                s_log.Debug("FindTypeWithFullName -- Found type using Type.GetType");
                return type;
            }

            // Failed, let's go the hard way
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Assemblies are scanned in the order the domain reports them and the first match
            // wins. A type name defined in two loaded assemblies therefore resolves to whichever
            // comes first.
            foreach (Assembly assembly in assemblies)
            {
                s_log.DebugFormat("FindTypeWithFullName -- Scanning assembly '{0}'", assembly.FullName);
                // Using Assemlby.GetType(typeName, throwExceptionIfNotFound=false) doesn't work for generic types from mscorlib
                // (e.g. List<ValidationResult> can be found, but List<ValidationResult> can not be).
                // It's still supposable, because even if we fail, we exactly have what we wanted:  the type does not exit in this
                // assembly.

                type = assembly.GetType(fullTypeName, false, false);
                if (type != null)
                {
                    s_log.Debug("FindTypeWithFullName -- Found type in assembly");
                    return type;
                }
            }

            s_log.Debug("FindTypeWithFullName -- Failed to find type, returning null");
            return null;
        }
        #endregion

        #region Properties retrieval
        /// <summary>
        /// Retrieves a list of properties in a type that are marked with a specific attribute.
        /// </summary>
        /// <param name="assemblyFullName">Specify the assembly name where we will be searching for type.</param>
        /// <param name="typeFullName">Specify the full type name that we will be inspecting (no support for generic use *W, [N]).</param>
        /// <param name="attributeFullName">Specify full type name for the attribute that we are looking for in properties.</param>
        /// <returns>A dictionary (name,type - of the property), or null on failure.</returns>
        public static TordeniaDictionary<string, Type> GetPropertiesWithAttributeInPool(string assemblyFullName, string typeFullName, string attributeFullName)
        {
            // Each argument is checked here so that empty input returns null instead of reaching
            // the inspector's own validation.
            if (string.IsNullOrEmpty(assemblyFullName))
            {
                s_log.Warn("GetPropertiesWithAttributeInPool -- assemblyFullName is null or empty, returning null");
                return null;
            }
            if (string.IsNullOrEmpty(typeFullName))
            {
                s_log.Warn("GetPropertiesWithAttributeInPool -- typeFullName is null or empty, returning null");
                return null;
            }
            if (string.IsNullOrEmpty(attributeFullName))
            {
                s_log.Warn("GetPropertiesWithAttributeInPool -- attributeFullName is null or empty, returning null");
                return null;
            }

            s_log.DebugFormat("GetPropertiesWithAttributeInPool -- assemblyFullName = {0}; typeFullName = {1}; attributeFullName = {2}",
                              assemblyFullName,
                              typeFullName,
                              attributeFullName);

            try
            {
                // All callers in the process share one inspector for the pool directory. The first
                // call copies files and creates the isolated domain, and later calls reuse it.
                AssemblyPoolInspector inspector = AssemblyPoolInspector.CreateForDirectory(AssemblyPoolDirectory);

                if (inspector == null)
                {
                    s_log.WarnFormat("GetPropertiesWithAttributeInPool -- Failed to create inspector, returning null");
                    return null;
                }

                TordeniaDictionary<string, Type> properties = inspector.GetPropertiesWithAttribute(assemblyFullName, typeFullName, attributeFullName);
                s_log.Debug("GetPropertiesWithAttributeInPool -- Done");
                return properties;
            }
            catch (Exception ex)
            {
                // Any failure, including one raised inside the isolated domain, is logged and
                // turned into null. Callers see null alike for bad input, a missing type and an
                // infrastructure error.
                s_log.Warn("GetPropertiesWithAttributeInPool -- Caught exeception:", ex);
                return null;
            }
        }
        #endregion

        #region message support
        /// <summary>
        /// Create a new instance of the Message instance corresponding to invoking interface method <paramref name="interfaceFullName"/>.<paramref name="methodName"/>.
        /// </summary>
        /// <param name="assemblyFullName">Specify the assembly that will be probed for this call.</param>
        /// <param name="interfaceFullName">Specify the interface type full name (the one that has the method you want to call).</param>
        /// <param name="methodName">Specify the method name that we are about to call later on (the one you will be invoking on the message).</param>
        /// <returns>A new message instance, or null on failure.</returns>
        public static Message CreateMessageForInterfaceInPool(string assemblyFullName, string interfaceFullName, string methodName)
        {
            if (string.IsNullOrEmpty(assemblyFullName))
            {
                s_log.Warn("CreateMessageForInterfaceInPool -- assemblyFullName is null or empty, returning null");
                return null;
            }
            if (string.IsNullOrEmpty(interfaceFullName))
            {
                s_log.Warn("CreateMessageForInterfaceInPool -- interfaceFullName is null or empty, returning null");
                return null;
            }
            if (string.IsNullOrEmpty(methodName))
            {
                s_log.Warn("CreateMessageForInterfaceInPool -- methodName is null or empty, returning null");
                return null;
            }

            s_log.DebugFormat("CreateMessageForInterfaceInPool -- assemblyFullName = {0}; interfaceFullName = {1}; methodName = {2}",
                              assemblyFullName,
                              interfaceFullName,
                              methodName);

            try
            {
                // This uses the same shared inspector as GetPropertiesWithAttributeInPool, so the
                // message is built inside the isolated domain.
                AssemblyPoolInspector inspector = AssemblyPoolInspector.CreateForDirectory(AssemblyPoolDirectory);

                if (inspector == null)
                {
                    s_log.WarnFormat("CreateMessageForInterfaceInPool -- Failed to create inspector, returning null");
                    return null;
                }

                Message message = inspector.CreateMessageForInterface(assemblyFullName, interfaceFullName, methodName);
                s_log.Debug("CreateMessageForInterfaceInPool -- Done");
                return message;
            }
            catch (Exception ex)
            {
                // Exceptions from the isolated domain, such as an ambiguous method name, end here
                // and become null.
                s_log.Warn("CreateMessageForInterfaceInPool -- Caught exeception: ", ex);
                return null;
            }
        }
        #endregion

        #region LoadAssembly implementation
        /// <summary>
        /// Tries to load the requested assembly, and all its referenced assemblies into the running AppDomain
        /// </summary>
        /// <param name="assemblyName">Name of the assembly that is to be loaded</param>
        /// <param name="alreadyProcessed">Already processed assemblies (final error detection so we do not start looping) - pasys null for default value</param>
        /// <param name="recursionCount">Recursion count (just for the logging supportS)</param>
        /// <returns></returns>
        private static Assembly LoadAssemblyWithReferences(AssemblyName assemblyName, List<Assembly> alreadyProcessed, int recursionCount)
        {
            Validate.IsNotNull(assemblyName, "assemblyName");

            // The top-level call passes null and depth 0, and recursive calls pass the shared list
            // and a positive depth; these checks enforce that pairing.
            if (alreadyProcessed == null)
            {
                alreadyProcessed = new List<Assembly>();
                Validate.IsEqual(recursionCount, "recursionCount", 0);
            }
            else
                Validate.IsGreater(recursionCount, "recursionCount", 0);

            // This indentation is for the log only: two spaces per level, so depth 3 gives 6
            // spaces.
            string tabs = new string(' ', recursionCount * 2);

            s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Start -- About to evaluate assembly {1}", tabs, assemblyName.FullName);

            // Check if the assembly is already being processed (loop-stopper)
            foreach (Assembly processedAssembly in alreadyProcessed)
            {
                // The loop-stopper compares simple names ignoring case. A second version of an
                // already processed assembly is therefore not loaded, and the first one is
                // returned instead.
                if (string.Equals(processedAssembly.GetName().Name, assemblyName.Name, StringComparison.OrdinalIgnoreCase))
                {
                    s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Already processed ({1}), returning reference to assembly", tabs, processedAssembly.FullName);
                    return processedAssembly;
                }
            }

            // Try to load the assembly
            Assembly assembly = LoadOrGetAssembly(assemblyName);
            if (assembly == null)
            {
                s_log.WarnFormat("LoadAssemblyWithReferences -- Failed to load assembly '{0}'", assemblyName.FullName);
                return null;
            }

            s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Loaded assembly {1}, about to process referenced assemblies", tabs, assembly.FullName);
            // The assembly is added before recursing so that cyclic references, such as A to B to
            // A, stop at the check above. Only loaded assemblies enter the list, so a reference
            // that fails to load is attempted again each time it appears.
            alreadyProcessed.Add(assembly);

            // Now go though all refrenced assembly names
            AssemblyName[] referencedAssemblyNames = assembly.GetReferencedAssemblies();
            foreach (AssemblyName referencedAssemblyName in referencedAssemblyNames)
            {
                // Results of referenced loads are ignored. A failing reference is only logged and
                // does not make this call return null.
                LoadAssemblyWithReferences(referencedAssemblyName, alreadyProcessed, recursionCount + 1);
            }

            s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Done, returning assembly reference", tabs);
            return assembly;
        }

        /// <summary>
        /// Adopted from http://www.codeproject.com/KB/dotnet/DynamicAssemblyResolve.aspx
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <returns></returns>
        public static Assembly LoadOrGetAssembly(AssemblyName assemblyName)
        {
            AppDomain appDomain = AppDomain.CurrentDomain;

            s_log.DebugFormat("LoadOrGetAssembly -- About to find assembly {0}. AppDomain base directory is {1}", assemblyName.FullName, appDomain.BaseDirectory);

            // Check if this is a resource assembly.  Those will be handled automatically by .NET Framework
            if (assemblyName.Name.EndsWith(".resources", StringComparison.OrdinalIgnoreCase))
            {
                s_log.Debug("LoadOrGetAssembly -- Resource assembly => returning null");
                return null;
            }

            // Check if the assembly has been loaded already
            Assembly loadedAssembly = null;
            Assembly[] assemblies = appDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                if (!assembly.IsDynamic)
                {
                    AssemblyName loadedName = assembly.GetName();

                    if (string.Equals(loadedName.Name, assemblyName.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (loadedAssembly == null || loadedName.Version > loadedAssembly.GetName().Version)
                            loadedAssembly = assembly;
                    }
                }
            }

            if (loadedAssembly != null)
            {
                s_log.DebugFormat("LoadOrGetAssembly -- Assembly already loaded in appdomain as {0} => returning assembly", loadedAssembly.FullName);
                return loadedAssembly;
            }

            // Now lets search all directories that AppDomain is using for probing, starting with the appdomain's base directory and with the relative search path (if available)
            s_log.Debug("LoadOrGetAssembly -- Assembly not yet available => About to search the application directory");

            // Every probe directory is scanned and the highest version wins across all of them.
            // Because the comparison is strict, a tie keeps the first file seen, so the base
            // directory beats search paths and a .dll beats an .exe of the same version.
            string bestAssemblyFile = null;
            Version bestVersion = null;
            foreach (string directory in GetProbeDirectories())
            {
                if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
                {
                    // Look for the assembly in the requested directory
                    foreach (string extension in new string[] { ".dll", ".exe" })
                    {
                        string filePath = Path.Combine(directory, assemblyName.Name + extension);
                        if (File.Exists(filePath))
                        {
                            Version candidateVersion;
                            try
                            {
                                // GetAssemblyName reads only the manifest and throws for native or
                                // unreadable files. Those are skipped rather than aborting the
                                // search.
                                AssemblyName dll = AssemblyName.GetAssemblyName(filePath);
                                candidateVersion = dll.Version;
                            }
                            catch (Exception ex)
                            {
                                s_log.DebugFormat("LoadOrGetAssembly -- Skipping '{0}': {1}", filePath, ex.Message);
                                continue;
                            }

                            if (bestVersion == null || candidateVersion > bestVersion)
                            {
                                bestAssemblyFile = filePath;
                                bestVersion = candidateVersion;
                            }
                        }
                    }
                }
            }

            if (bestAssemblyFile != null)
            {
                try
                {
                    // The file found here may carry a different version from the one requested.
                    // Any load failure falls through to Assembly.Load.
                    Assembly requestedAssembly = Assembly.LoadFrom(bestAssemblyFile);
                    s_log.DebugFormat("LoadOrGetAssembly -- Loaded {0} (requested {1}) from '{2}' => returning assembly",
                                      requestedAssembly.FullName, assemblyName.FullName, bestAssemblyFile);
                    return requestedAssembly;
                }
                catch (Exception ex)
                {
                    s_log.Debug("LoadOrGetAssembly -- Assembly.LoadFrom() failed, falling back to Assembly.Load().  Exception: ", ex);
                }
            }

            // Last resort: try to resolve with std AssemblyResolve mechanism
            try
            {
                // Assembly.Load applies the runtime's normal probing, including AssemblyResolve
                // handlers. This method returns null rather than throwing when nothing is found.
                Assembly assembly = Assembly.Load(assemblyName);
                s_log.Debug("LoadOrGetAssembly -- Done (via Assembly.Load) => returning assembly");
                return assembly;
            }
            catch (Exception ex)
            {
                s_log.Debug("LoadOrGetAssembly -- Assembly.Load() failed, returning null.  Exception: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Allows for iteration over probe directories, starting with the current/active AppDomain application base directory
        /// and following up with all relative serach paths as provided by the AppDomain.
        /// </summary>
        /// <returns>Enumeration of search paths (as absolute paths)</returns>
        private static IEnumerable<string> GetProbeDirectories()
        {
            AppDomain appDomain = AppDomain.CurrentDomain;

            // The base directory always comes first, which gives it priority under the tie rule in
            // LoadOrGetAssembly.
            yield return appDomain.BaseDirectory;

            if (!string.IsNullOrEmpty(appDomain.RelativeSearchPath))
            {
                // RelativeSearchPath is a semicolon-separated list. Empty entries are skipped and
                // each entry is trimmed before being combined; an entry that is already absolute
                // replaces the base directory in Path.Combine.
                string[] relativePaths = appDomain.RelativeSearchPath.Split(';');
                foreach (string path in relativePaths)
                {
                    if (!string.IsNullOrEmpty(path))
                        yield return Path.Combine(appDomain.BaseDirectory, path.Trim());
                }
            }
        }
        #endregion

        #region DefaultInstance support
        /// <summary>
        /// Finds the default value for the specified type.
        /// </summary>
        /// <param name="targetType">The type in question.</param>
        /// <returns>For value types we return default(TYPE).  Defaults inclue 0 for int64s, null for object types, false for bool, etc..
        /// For reference types, always returns null.
        /// </returns>
        public static object DefaultForType(Type targetType)
        {
            if (!targetType.IsValueType)
                return null;

            // Activator creates a zeroed value, such as 0 for int and false for bool. For a
            // nullable type such as int? the boxed result is null.
            return Activator.CreateInstance(targetType);
        }
        #endregion

        #region Assembly name retrieval
        /// <summary>
        /// Get the assembly name for the target type. E.g. Fensanix.Foundation.
        /// </summary>
        /// <param name="type">The target type.</param>
        /// <returns>The assembly name.</returns>
        public static string GetAssemblyName(Type type)
        {
            Validate.IsNotNull(type, "Type");
            return type.Assembly.GetName().Name;
        }

        /// <summary>
        /// Get the assembly name for the target member info. E.g. Fensanix.Commerce.Backend.Foundation
        /// </summary>
        /// <param name="method">The target member info.</param>
        /// <returns>The assembly name.</returns>
        public static string GetAssemblyName(MemberInfo method)
        {
            Validate.IsNotNull(method, "MemberInfo");
            // This uses the declaring type, so a member inherited from a base type reports the
            // base type's assembly.
            return GetAssemblyName(method.DeclaringType);
        }
        #endregion
    }
}
