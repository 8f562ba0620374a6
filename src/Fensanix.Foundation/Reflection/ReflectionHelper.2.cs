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
	public class ReflectionHelperCommon
	{
		#region Public members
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
		#endregion

		#region Private parts
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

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
