using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Text;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Reflection
{
	/// <summary>
	/// Very helpful helper class
	/// </summary>
	public static class ReflectionHelper
	{
		#region Public members
		/// <summary>
		/// Tries to load an arbitrary assembly.  The method will try to use <see cref="Assembly.Load(AssemblyName)"/>
		/// for this task and optionally will try to load also all referenced assemblies, recursively (all depths
		/// will be included).
		/// </summary>
		/// <param name="name">Assembly name to be loaded.</param>
		/// <param name="includeReferencedAssemblies">If true, all assemblies that are (recursively) referenced by the assembly <paramref name="name"/> will also be loaded.</param>
		/// <returns>Reference to the loaded assembly or <see langword="null"/> on failure</returns>
		public static Assembly LoadAssembly(AssemblyName name, bool includeReferencedAssemblies)
		{
			s_log.DebugFormat("LoadAssembly -- Start loading assembly '{0}', includeReferencedAssemblies = {1}", name, includeReferencedAssemblies);

			// The result is null when loading fails, either here or in LoadOrGetAssembly; nothing
			// is thrown for a missing assembly.
			Assembly loadedAssembly;

			if (includeReferencedAssemblies)
			{
				// User requested to load also assemblies referenced by the assembly itself, recursively.
				loadedAssembly = LoadAssemblyWithReferences(name, null, 0);
			}
			else
			{
				// Only load the specified assembly.  Make sure we reference the same version, since the user can for example
				// load multiple versions of Foundation into the same program.  Generally, he would load only those he needs
				// the most, but it might happen.  In that case the normal Assembly.Load() procedure on this line would reference
				// assemblies from a random Foundation version.  Since we DO need the right versions, we have to keep track.
				loadedAssembly = LoadOrGetAssembly(name);
			}

			// With referenced assemblies included, only the root assembly's result is checked
			// here. A reference that fails to load is logged deeper down and then ignored.
			if (loadedAssembly == null)
			{
				s_log.WarnFormat("LoadAssembly -- Failed to load assembly '{0}'", name);
			}
			else
			{
				s_log.DebugFormat("LoadAssembly -- Done loading assembly '{0}'", name);
			}

			return loadedAssembly;
		}

		/// <summary>
		/// Gets the location of the assembly -- the full path and file, in two outputs.  Method allways sets the
		/// <paramref name="file"/> and <paramref name="directory"/> to <see langword="null"/> on failure.
		/// </summary>
		/// <param name="assembly">Reference to validly loaded assembly</param>
		/// <param name="file">Assembly file, without path</param>
		/// <param name="directory">Directory where the file lies</param>
		/// <returns>true on success, false on failure</returns>
		public static bool GetAssemblyFileAndDirectory(Assembly assembly, out string file, out string directory)
		{
			Validate.IsNotNull(assembly, "assembly");

			// Location is empty for assemblies loaded from a byte array or created dynamically.
			// Those have no file to report, so both outputs become null and the method returns
			// false.
			if (string.IsNullOrEmpty(assembly.Location))
			{
				file = null;
				directory = null;
				return false;
			}

			// Only the Windows backslash separator is searched. A location using '/' would give -1
			// and fail the check below.
			int lastBackslashPos = assembly.Location.LastIndexOf('\\');

			// The separator must sit after the first character and before the last, so both the
			// directory and the file name are non-empty. For example, "C:\a\b.dll" has its last
			// backslash at index 4 and splits into "C:\a" and "b.dll".
			Validate.IsGreater(lastBackslashPos, "lastBackslashPos", 0);
			Validate.IsLesser(lastBackslashPos, "lastBackslashPos", assembly.Location.Length - 1);

			directory = assembly.Location.Substring(0, lastBackslashPos);
			// The directory is normalized because callers concatenate it directly with a file
			// name, as in dir + file, so its form must match what NormalizeDirectoryName produces.
			directory = StringHelper.NormalizeDirectoryName(directory);

			file = assembly.Location.Substring(lastBackslashPos + 1);

			return true;
		}

		/// <summary>
		/// Searches in all loaded assemblies and tries to find a given type.
		/// </summary>
		/// <param name="assemblyQualifiedName">assembly-qualified name of the type to find, see <see cref="Type.AssemblyQualifiedName"/> </param>
		/// <returns>Found type or <see langword="null"/> on failure</returns>
		public static Type FindTypeWithAssemblyQualifiedName(string assemblyQualifiedName)
		{
			// Type.GetType with a bare full name searches only the calling assembly and mscorlib.
			// The assembly part of the qualified name is what allows other assemblies to be
			// resolved.
			Type foundType = Type.GetType(assemblyQualifiedName);
			if (foundType == null)
			{
				s_log.WarnFormat("FindTypeWithAssemblyQualifiedName -- Type '{0}'  could not be found.  Returning null.", assemblyQualifiedName);
				return null;
			}

			return foundType;
		}

		/// <summary>
		/// Finds a type with a given assembly full and full type name, loading the assembly and extracting the type as needed.
		/// First tries to find the assembly in already loaded assemblies and only loads if it isn't found.
		/// </summary>
		/// <param name="assemblyFullName">Assembly full name (one of the variants in <see cref="AssemblyName"/>), must not be null or empty</param>
		/// <param name="typeFullName">Type name with complete namespace data, must not be null or empty</param>
		/// <returns>Found type or <see langword="null"/> on failure, also on <paramref name="assemblyFullName"/> or <paramref name="typeFullName"/> empty or null</returns>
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

			// LoadOrGetAssembly reuses an assembly already loaded in this AppDomain when its
			// FullName matches exactly. That keeps the requested version rather than whatever
			// Assembly.Load would bind to.
			Assembly referencedAssembly = LoadOrGetAssembly(new AssemblyName(assemblyFullName));
			if (referencedAssembly == null)
			{
				s_log.WarnFormat("FindTypeWithFullName -- Finding type '{0}' in assembly '{1}' -- Failed to load asembly, returning null.", typeFullName, assemblyFullName);
				return null;
			}
			Type previousClassReference = referencedAssembly.GetType(typeFullName);
			if (previousClassReference == null)
			{
				s_log.WarnFormat("FindTypeWithFullName -- Finding type '{0}' in assembly '{1}' -- Loaded assembly, but failed to find the type.  Returning null.", typeFullName, assemblyFullName);
				return null;
			}

			s_log.Debug("FindTypeWithFullName -- OK, found type");
			return previousClassReference;
		}

		/// <summary>
		/// Finds a type the in all loaded assemblies.  Does not trigger loading of any assemblies.
		/// </summary>
		/// <param name="fullTypeName">Type name with complete namespace data, must not be null or empty</param>
		/// <returns>Found type or <see langword="null"/> on failure</returns>
		/// <remarks>This method can return Type data for interfaces and abstract base classes.  It will not exclude any </remarks>
		public static Type FindTypeWithFullName(string fullTypeName)
		{
			s_log.DebugFormat("FindTypeWithFullName -- Looking for type '{0}'", fullTypeName);

			if (string.IsNullOrEmpty(fullTypeName))
			{
				s_log.DebugFormat("FindTypeWithFullName -- Invalid string, returning null");
				return null;
			}

			Type foundType = Type.GetType(fullTypeName);

			if (foundType != null)
			{
				s_log.Debug("FindTypeWithFullName -- Found type using Type.GetType");
				return foundType;
			}

			// The type was not found in either mscorlib or the executing assembly; get all the assemblies loaded into
			// the current app domain and try to find the type in there. If such type could not be found, null is returned.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				s_log.DebugFormat("FindTypeWithFullName -- Scanning assembly '{0}'", assembly.FullName);

				// Passing false makes a miss return null instead of throwing. The scan follows
				// GetAssemblies order, so when several loaded assemblies define the same full
				// name, the first one in that order wins.
				foundType = assembly.GetType(fullTypeName, false);
				if (foundType != null)
				{
					s_log.Debug("FindTypeWithFullName -- Found type in assembly");
					return foundType;
				}
			}

			s_log.Debug("FindTypeWithFullName -- Failed to find type, returning null");
			return null;
		}

		/// <summary>
		/// Gets properties with a given attribute within a given assemly &amp; type name, in the default assembly
		/// pool directory (read-only collection).
		/// </summary>
		/// <param name="assemblyFullName">Name of assembly where we are going to look for the type <paramref name="typeFullName"/> </param>
		/// <param name="typeFullName">Full name of the type</param>
		/// <param name="attributeFullName">Full attribute name to look for</param>
		/// <returns>Found properties or <see langword="null"/> on failure (also on empty or null <paramref name="assemblyFullName"/> or <paramref name="typeFullName"/>).</returns>
		/// <remarks>Could potentially throw exception(s) other than ArgumentException</remarks>
		public static TordeniaDictionary<string, Type> GetPropertiesWithAttributeInPool(string assemblyFullName, string typeFullName, string attributeFullName)
		{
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
						  assemblyFullName, typeFullName, attributeFullName);

			try
			{
				// Inspectors are cached per directory, so this reuses a single probe AppDomain
				// across calls instead of copying files and creating a domain each time.
				AssemblyPoolInspector inspector = AssemblyPoolInspector.CreateForDirectory(AssemblyPoolDirectory);
				if (inspector == null)
				{
					s_log.WarnFormat("GetPropertiesWithAttributeInPool -- Failed to create inspector, returning null");
					return null;
				}

				TordeniaDictionary<string, Type> result = inspector.GetPropertiesWithAttribute(assemblyFullName, typeFullName, attributeFullName);

				s_log.Debug("GetPropertiesWithAttributeInPool -- Done");

				return result;
			}
			catch (Exception e)
			{
				s_log.Warn("GetPropertiesWithAttributeInPool -- Caught exeception:", e);
				return null;
			}
		}

		/// <summary>
		/// Gets properties with a given attribute within a given type
		/// </summary>
		/// <param name="type">Type we're going to examine, must not be null</param>
		/// <param name="attribute">Attribute for which we're looking, must not be null</param>
		/// <returns>List of found properties (can be an empty collection)</returns>
		/// <exception cref="ArgumentNullException">If any parameter is null</exception>
		public static Collection<PropertyInfo> GetPropertiesWithAttribute(Type type, Type attribute)
		{
			Validate.IsNotNull(type, "type");
			Validate.IsNotNull(attribute, "attribute");

			s_log.DebugFormat("GetPropertiesWithAttribute -- type = {0}; attribute = {1}", type.FullName, attribute.FullName);

			Collection<PropertyInfo> result = new Collection<PropertyInfo>();

			foreach (PropertyInfo propertyInfo in type.GetProperties())
			{
				// Passing false means attributes are matched only where they are declared on the
				// property itself; attributes from an overridden base property are not considered.
				// GetProperties() returns public properties only.
				if (propertyInfo.GetCustomAttributes(attribute, false).Length == 0)
				{
					s_log.DebugFormat("GetPropertiesWithAttribute -- Property '{0}' not marked with requested atribute => skipping", propertyInfo.Name);
					continue;
				}

				result.Add(propertyInfo);
				s_log.DebugFormat("GetPropertiesWithAttribute -- Added property '{0}', type is '{1}'", propertyInfo.Name, propertyInfo.PropertyType);
			}

			s_log.DebugFormat("GetPropertiesWithAttribute -- Done -- {0} properties found", result.Count);

			return result;
		}

		/// <summary>
		/// Creates a message instance for a given interface and a <see cref="Message.HandledMethodName"/>.  The interface is
		/// searched in the default assembly pool directory.
		/// </summary>
		/// <param name="assemblyFullName">Name of assembly where we are going to look for the interface <paramref name="interfaceFullName"/>.  Must not be null or empty.</param>
		/// <param name="interfaceFullName">Full name of the interface, must not be null or empty</param>
		/// <param name="methodName">Full method name, must not be null or empty</param>
		/// <returns>Created message or <see langword="null"/> on failure (or invalid parameters).</returns>
		/// <remarks>Could potentially throw exception(s) other than ArgumentException</remarks>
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
				assemblyFullName, interfaceFullName, methodName);

			try
			{
				// This uses the same shared pool directory and cached inspector as
				// GetPropertiesWithAttributeInPool.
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
			catch (Exception e)
			{
				s_log.Warn("CreateMessageForInterfaceInPool -- Caught exeception: ", e);
				return null;
			}
		}
		#endregion

		#region Private parts
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Assemly pool directory contents.  Must not be modified.
		/// </summary>
		public static readonly string AssemblyPoolDirectory = Path.Combine(Path.GetTempPath(), "FensanixAssemblyPool");

		private static Assembly LoadAssemblyWithReferences(AssemblyName assemblyName, List<Assembly> alreadyProcessed, int recursionCount)
		{
			Validate.IsNotNull(assemblyName, "assemblyName");

			// A null list marks the outermost call, which must have depth 0. Every recursive call
			// passes the shared list with a depth above 0.
			if (alreadyProcessed == null)
			{
				alreadyProcessed = new List<Assembly>();
				Validate.IsEqual(recursionCount, "recursionCount", 0);
			}
			else
			{
				Validate.IsGreater(recursionCount, "recursionCount", 0);
			}

			string indent = new string(' ', recursionCount * 2);

			s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Start -- About to evaluate assembly {1}", indent, assemblyName.FullName);

			// The list of processed assemblies stops cycles between mutually referencing
			// assemblies and keeps each one from being visited twice. Matching is by exact
			// FullName, so two versions of the same assembly are treated as different.
			foreach (Assembly assembly in alreadyProcessed)
			{
				if (assembly.FullName == assemblyName.FullName)
				{
					s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Already processed, returning reference to assembly", indent);
					return assembly;
				}
			}

			Assembly loadedAssembly = LoadOrGetAssembly(assemblyName);
			if (loadedAssembly == null)
			{
				s_log.WarnFormat("LoadAssemblyWithReferences -- Failed to load assembly '{0}'", assemblyName.FullName);
				return null;
			}

			s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Loaded assembly, about to process referenced assemblies", indent);

			// The assembly is added before its references are walked, so a reference cycle that
			// leads back here stops at the check above.
			alreadyProcessed.Add(loadedAssembly);

			// Now iterate through all referenced assemblies and reload them recursively.  The whole outcome is something like
			// LoadAssembly( "A" ) => "B", "C" and the .NET fmw can handle the rest.
			foreach (AssemblyName name in loadedAssembly.GetReferencedAssemblies())
			{
				// The result is ignored. A reference that fails to load does not stop the rest
				// from loading.
				LoadAssemblyWithReferences(name, alreadyProcessed, recursionCount + 1);
			}

			s_log.DebugFormat("{0}LoadAssemblyWithReferences -- Done, returning assembly reference", indent);

			return loadedAssembly;
		}

		private static Assembly LoadOrGetAssembly(AssemblyName assemblyName)
		{
			AppDomain appDomain = AppDomain.CurrentDomain;

			s_log.DebugFormat("LoadOrGetAssembly -- About to find assembly {0}. AppDomain base directory is {1}",
				assemblyName.FullName, appDomain.RelativeSearchPath);
			// The FullName comparison includes version, culture and public key token. A request
			// made with a partial name therefore never matches here and always falls through to
			// Assembly.Load.
			foreach (Assembly loadedAssembly in appDomain.GetAssemblies())
			{
				if (loadedAssembly.FullName == assemblyName.FullName)
				{
					s_log.Debug("LoadOrGetAssembly -- Assembly already loaded in appdomain => returning assembly");
					return loadedAssembly;
				}
			}

			s_log.Debug("LoadOrGetAssembly -- Assembly not yet available => About to load assembly");

			try
			{
				Assembly newAssembly = Assembly.Load(assemblyName);
				s_log.Debug("LoadOrGetAssembly -- Done => returning assembly");
				return newAssembly;
			}
			catch (Exception e)
			{
				// Any load failure turns into null, logged only at debug level; callers check for
				// null.
				s_log.Debug("LoadOrGetAssembly -- Assembly.Load() failed, returning null.  Exception: ", e);
				return null;
			}
		}

		#region Generics Code Handling

		/// <summary>
		/// Checks if the type is a generic nullable type
		/// </summary>
		/// <param name="type">System.Type</param>
		/// <returns>true if the type is generic nullable type</returns>
		public static bool IsTypeNullable(Type type)
		{
			Validate.IsNotNull(type, "Type");

			// This is true only for a closed or open Nullable<T> itself, not for other generic
			// value types.
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		/// <summary>
		/// Returns most common default value for non reference types. For nulllable type, struct and numerics
		/// it returns assocoiated default specicit value, for all reference types returns null
		/// </summary>
		/// <param name="targetType">Target type</param>
		/// <returns>For nullahle typless default value for method parameter if it is not provided
		/// by caller <br>For numerics, DateTime etc. non nullable value types <b> default </b> common value.
		/// For other type such as reference types <b>null </b> value</br> </returns>
		public static object DefaultForType(Type targetType)
		{
			// This throws NullReferenceException on a null argument, because there is no
			// validation here.
			if (!targetType.IsValueType)
			{
				return null;
			}

			// For value types this gives the zeroed default, such as 0, false or
			// DateTime.MinValue. Nullable<T> is a value type, but boxing its default gives null.
			return Activator.CreateInstance(targetType);
		}

		/// <summary>
		/// Gets full type name with the assembly name
		/// </summary>
		/// <param name="type">System.Type to get full name for</param>
		/// <returns>string, e.g. System.String, mscorlib</returns>
		public static string GetTypeAndAssemblyName(Type type)
		{
			Validate.IsNotNull(type, "Type");
			System.Text.StringBuilder typeName = new System.Text.StringBuilder(255);
			// Appending the Type uses its ToString, which gives the full name with namespace.
			// Generic types include their argument list, for example
			// "System.Collections.Generic.List`1[System.Int32], mscorlib".
			typeName.Append(type);
			typeName.Append(", ");
			typeName.Append(type.Assembly.GetName().Name);
			return typeName.ToString();
		}

		/// <summary>
		/// Gets assembly name, e.g. mscorlib
		/// </summary>
		/// <param name="type">System.Type to get assembly nem for</param>
		/// <returns>String with assembly name</returns>
		public static string GetAssemblyName(Type type)
		{
			Validate.IsNotNull(type, "Type");
			return type.Assembly.GetName().Name;
		}

		/// <summary>
		/// Returns assemlby from which the method or member comes from
		/// </summary>
		/// <param name="method">Method or memeber</param>
		/// <returns>Assembly</returns>
		public static string GetAssemblyName(MemberInfo method)
		{
			Validate.IsNotNull(method, "MemberInfo");
			// This throws inside the overload if DeclaringType is null, which is the case for
			// global module members.
			return GetAssemblyName(method.DeclaringType);
		}
		#endregion

		/// <summary>
		/// Compacts stack trace
		/// </summary>
		/// <param name="trace">Stack trace</param>
		/// <returns>Compacted stack trace, for example:
		///
		/// <code>
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportDataFr...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportDataWi...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportAdmini...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportOrders...
		/// </code>
		/// </returns>
		public static string CompactStackTrace(string trace)
		{
			return CompactStackTrace(trace, false);
		}

		/// <summary>
		/// Compacts stack trace
		/// </summary>
		/// <param name="trace">Stack trace</param>
		/// <param name="skipInnerSystemCalls">If <code>true</code> System namespace calls at the beginning of the stack are skipped</param>
		/// <returns>Compacted stack trace, for example:
		///
		/// <code>
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportDataFr...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportDataWi...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportAdmini...
		/// ..... Fensanix.Foundation.Data.OrdersDbSchema.ImportOrders...
		/// </code>
		/// </returns>
		public static string CompactStackTrace(string trace, bool skipInnerSystemCalls)
		{
			if(string.IsNullOrEmpty(trace))
			{
				return trace;
			}

			// Split to individual lines
			string[] lines = trace.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			int skippedLinesNumber = 0;

			// Iterate lines
			for(int line = 0; line < lines.Length; line++)
			{
				// Trim the currently processed line
				lines[line] = lines[line].Trim();

				// Optionally skip System calls
				if(skipInnerSystemCalls && !lines[line].StartsWith("at System."))
				{
					// One System frame is kept just before the first non-System frame. For
					// example, if that frame is at index 3, output starts at index 2. If it is at
					// index 0, nothing is skipped.
					skippedLinesNumber = line == 0 ? 0 : (line - 1);
					skipInnerSystemCalls = false;
				}

				// Find the first slash
				int lastSlash = lines[line].IndexOf('\\');

				// Handled also the situation when there are no slashes in the line
				if(lastSlash < 0)
				{
					lastSlash = lines[line].Length;
				}

				// The compacting part
				// Iterate characters and compact the lines if possible
				int linePos = 0;
				while(linePos < lastSlash)
				{
					// Tha last encountered dot position
					// init -1 so we know if any dots were skipped
					int lastDot = -1;
					int secondLastDot = -1;

					// Iterate line characters in order to find 2 dots.
					// There is indication that compacting is needed
					int workingPos = linePos;
					while(workingPos < lastSlash)
					{
						// Get character and move the position
						char character = lines[line][workingPos++];

						if(character == '.')
						{
							// The two most recent dots in the current run of identifier characters
							// are tracked. Everything before the second-to-last dot is replaced by
							// "..".
							secondLastDot = lastDot;
							lastDot = workingPos - 1;
						}
						else if(!char.IsLetterOrDigit(character) && character != '_')
						{
							break;
						}
					}

					// Find out if compacting is needed
					if(secondLastDot >= 0)
					{
						// Get dots difference
						int difference = secondLastDot - linePos - 2;

						// Copy path up to the 2nd last dot
						lines[line] = lines[line].Substring(0, linePos) + ".." + lines[line].Substring(secondLastDot);

						// Get new dot position
						linePos = workingPos - 1 - difference;

						// Old slash position
						lastSlash -= difference;
					}
					else
					{
						// A run with fewer than two dots is left alone, and scanning resumes after
						// the character that ended it.
						linePos = workingPos;
					}
				}

				// Kill what goes on the left of penultimate slash
				// Compact for example C:\TordeniaPositioning\Bin\Release\Unit\RecordWarehouseMovement\Lib\... => ...Lib\...
				lastSlash = lines[line].IndexOf('\\');
				if(lastSlash >= 0)
				{
					// Correct lastSlash position
					if(lastSlash >= 2 && char.IsLetter(lines[line][lastSlash - 2]) && lines[line][lastSlash - 1] == ':')
					{
						lastSlash -= 2;
					}
					else
					{
						lastSlash += 1;
					}

					// Look for last slash
					int lastSlashInTheMiddle = lines[line].LastIndexOf('\\');

					// Check the result we obtained
					if(lastSlashInTheMiddle > 0)
					{
						// Look for penultimate slash
						int penultimateSlash = lines[line].LastIndexOf('\\', lastSlashInTheMiddle - 1, lastSlashInTheMiddle - 1);

						// Perform compacting
						if(penultimateSlash >= 0)
						{
							lines[line] = lines[line].Substring(0, lastSlash) + "..." + lines[line].Substring(penultimateSlash);
						}
					}
				}
			}

			// If skipping never ended because every line was a System frame, skippedLinesNumber
			// stays 0 and all lines are returned.
			return string.Join(Environment.NewLine, lines, skippedLinesNumber, lines.Length - skippedLinesNumber);
		}

		/// <summary>
		/// Dumps any object to the <see cref="StringBuilder"/> (for debug purposes)
		/// </summary>
		/// <param name="type">Data type of the object to examine.  May be null, in that case the <paramref name="obj"/> is used for this purpose.</param>
		/// <param name="obj">Object to examine - can be null</param>
		/// <param name="name">Object name, can be empty</param>
		/// <param name="prefix">Output dump prefix, used for indentation</param>
		/// <param name="levels">Number of iterations that should be performed, prevents eternal recursion</param>
		/// <param name="strDump">Where we are going to store the result.  This method expects non null, non empty collection here.</param>
		public static void DumpObject(Type type, String name, object obj, String prefix, int levels, StringBuilder strDump)
		{
			if (type == null)
			{
				if (obj == null)
				{
					strDump.AppendFormat("{0}{1} = null\r\n", prefix, name);
					return;
				}

				type = obj.GetType();
			}

			// Strings count as values so that they print as text rather than being enumerated
			// character by character, since string implements IEnumerable.
			if (type.IsValueType || Array.IndexOf(s_typesAsValue, type) >= 0)
			{
				// Nested blocks are indented by two more spaces at each level.
				strDump.AppendFormat("{0}{1} {2} = {3}\r\n", prefix, type.Name, name, obj);
				return;
			}

			strDump.AppendFormat("{0}{1} {2} {{\r\n", prefix, type.Name, name);

			// If object is a collection of items - iterate the collection and recursively dump objects in it.
			System.Collections.IEnumerable enumerable = obj as System.Collections.IEnumerable;
			// Collections are enumerated without checking levels, so the recursion through
			// collections is limited only by the data itself.
			if (enumerable != null)
			{
				int itemnum = 0;
				foreach (object item in enumerable)
				{
					if (item != null)
					{
						// Check if the object is <see cref="DictionaryEntry"/>.  Since it is struct it cannot be null, so we don't need any special checks for this.
						if (item.GetType().GetProperty("Key") != null)
						{
							// Dump key and value only
							PropertyInfo keyProperty = item.GetType().GetProperty("Key");
							PropertyInfo valueProperty = item.GetType().GetProperty("Value");
							DumpObject(null, string.Format("[{0}]", keyProperty.GetValue(item, null)), valueProperty.GetValue(item, null),
								prefix + "  ", levels - 1, strDump);
						}
						else
						{
							// Dump the whole item
							DumpObject(null, string.Format("[{0}]", itemnum++), item, prefix + "  ", levels - 1, strDump);
						}
					}
					else
					{
						// Item is null => dump null value
						DumpObject(null, string.Format("[{0}]", itemnum++), null, prefix + "  ", levels - 1, strDump);
					}
				}
			}
			else
			{

				// Iterate the members of the object and dump them.  Members may be fields or properties; in both cases we dump their number values
				// (using ToString()).  In case of fields we also iterate through all other objects that can be dumped, but only if <see cref="levels"/>
				// is greater than zero.
				foreach (MemberInfo memberInfo in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy))
				{
					switch (memberInfo.MemberType)
					{
						case MemberTypes.Field:
							// When obj is null, because the caller passed only a type, this throws
							// for instance fields. That exception is not caught here, unlike the
							// property branch.
							object memberValue = ((FieldInfo) memberInfo).GetValue(obj);

							if (levels > 0 && memberValue != null)
							{
								DumpObject(null, memberInfo.Name, memberValue, prefix + "  ", levels - 1, strDump);
								break;
							}

							// Try to get the underlying typess of a generics type
							Type[] genericArgumentsArray = ((FieldInfo) memberInfo).FieldType.GetGenericArguments();
							if (genericArgumentsArray == null || genericArgumentsArray.Length == 0)
							{
								// Normal type, not generics
								strDump.AppendFormat("{0}  {1} {2} = {3}\r\n", prefix, ((FieldInfo) memberInfo).FieldType.Name, memberInfo.Name, memberValue);
								break;
							}

							// Check if it's nullable type
							if (genericArgumentsArray.Length == 1 && ((FieldInfo) memberInfo).FieldType.Name == "Nullable`1")
							{
								strDump.AppendFormat("{0}  {1}? {2} = {3}\r\n", prefix, genericArgumentsArray[0].Name, memberInfo.Name, memberValue);
								break;
							}

							// Get the name of underlying types involved in the generics
							strDump.AppendFormat("{0}  {1}<", prefix, ((FieldInfo) memberInfo).FieldType.Name);
							strDump.Append(genericArgumentsArray[0].Name);
							for (int i = 1; i < genericArgumentsArray.Length; i++)
							{
								strDump.Append(", ");
								strDump.Append(genericArgumentsArray[i].Name);
							}
							strDump.AppendFormat(">{0} = {1}\r\n", memberInfo.Name, memberValue);
							break;

						case MemberTypes.Property:
							ParameterInfo[] paramInfos = ((PropertyInfo) memberInfo).GetIndexParameters();
							// Indexed properties cannot be read without arguments, so only their
							// signature is printed, for example "String Item[Int32] = {...}".
							if (paramInfos.Length == 0)
							{
								// Dump properties only
								try
								{
									object memberPropertyValue = ((PropertyInfo) memberInfo).GetValue(obj, null);
									if (levels > 0 && memberPropertyValue != null)
									{
										DumpObject(null, memberInfo.Name, memberPropertyValue, prefix + "  ", levels - 1, strDump);
									}
									else
									{
										// Try to get the underlying types of a generics type
										Type[] genericArgumentsArray2 = ((PropertyInfo) memberInfo).PropertyType.GetGenericArguments();
										if (genericArgumentsArray2 == null || genericArgumentsArray2.Length == 0)
										{
											// Normal type, not generics
											strDump.AppendFormat("{0}  {1} {2} = {3}\r\n", prefix, ((PropertyInfo) memberInfo).PropertyType.Name, memberInfo.Name, memberPropertyValue);
										}
										else
										{
											// Check if it's nullable type
											if (genericArgumentsArray2.Length == 1 && ((PropertyInfo) memberInfo).PropertyType.Name == "Nullable`1")
											{
												strDump.AppendFormat("{0}  {1}? {2} = {3}\r\n", prefix, genericArgumentsArray2[0].Name, memberInfo.Name, memberPropertyValue);
											}
											else
											{
												// Get the name of underlying types involved in the generics
												strDump.AppendFormat("{0}  {1}<", prefix, ((PropertyInfo) memberInfo).PropertyType.Name);
												strDump.Append(genericArgumentsArray2[0].Name);
												for (int i2 = 1; i2 < genericArgumentsArray2.Length; i2++)
												{
													strDump.Append(", ");
													strDump.Append(genericArgumentsArray2[i2].Name);
												}
												strDump.AppendFormat(">{0} = {1}\r\n", memberInfo.Name, memberPropertyValue);
											}
										}
									}
								}
								catch (Exception e)
								{
									// A getter that throws, or a reflection error, is written into
									// the dump as the exception message instead of stopping the
									// dump.
									strDump.AppendFormat("{0}  {1} {2} = {3}\r\n", prefix, ((PropertyInfo) memberInfo).PropertyType.Name, memberInfo.Name, e.Message);
								}
							}
							else
							{
								// We don't dump complicated properties
								strDump.AppendFormat("{0}  {1} {2}[", prefix, ((PropertyInfo) memberInfo).PropertyType.Name, memberInfo.Name);
								strDump.Append(paramInfos[0].ParameterType.Name);
								for (int i = 1; i < paramInfos.Length; i++)
								{
									strDump.Append(", ");
									strDump.Append(paramInfos[i].ParameterType.Name);
								}
								strDump.Append("] = {...}\r\n");
							}
							break;
					}
				}
			}
			strDump.AppendFormat("{0}}}\r\n", prefix);
		}

		/// <summary>
		/// For the internal use of <see cref="ReflectionHelper.DumpObject"/>
		/// </summary>
		private static readonly Type[] s_typesAsValue = {typeof (String)};
		#endregion
	}
}
