/*
 * Resolves provider instances and primary-key metadata for business-object types from
 * BusinessObjectsInfo, and builds typed objects from delimited text lines. ReadFromCSV finds the
 * header, maps each header column to the property whose SboColumnDefinitionAttribute column name
 * matches it, then passes each data row with that column-to-property map to SetValues, which
 * converts and assigns the text values by reflection. The shared logger records provider warnings
 * and feeds the primary-key error.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Contains helper funcitons to generics
    /// </summary>
    public static class SboBusinessObjectHelper
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets the BO provider.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>
        /// The BO provider
        /// </returns>
        public static SboBOProvider<T> GetProvider<T>() where T : SboBusinessObject
        {
            // The as cast gives null both when no provider can be built and when the provider
            // built for typeof(T) is not a SboBOProvider<T>.
            return GetProvider(typeof(T)) as SboBOProvider<T>;
        }

        public static ISboBOProvider GetProvider(Type boType)
        {
            Validate.IsNotNull(boType, "BusinessObjectType");

            // The provider type comes from the metadata registered for boType; when it is null,
            // the method logs a warning and returns null.
            Type providerType = BusinessObjectsInfo.Instance[boType].ProviderType;

            if (providerType == null)
            {
                s_log.WarnFormat("The business object '{0}' has no provider", boType);
                return null;
            }

            // A new provider is created through its parameterless constructor on each call, so
            // callers never share an instance.
            ISboBOProvider provider = Activator.CreateInstance(providerType) as ISboBOProvider;

            if (provider == null)
            {
                s_log.WarnFormat("The provider of type '{0}' does not inherite from '{1}'.", providerType,
                                  typeof(SboBOProvider<SboBusinessObject>));
                return null;
            }

            return provider;
        }

        /// <summary>
        /// Gets the primary key column name.
        /// </summary>
        /// <param name="boType">The type.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="columnName">Name of the column.</param>
        public static void GetPrimaryKeyTableAndColumnName(Type boType, out string tableName, out string columnName)
        {
            BusinessObjectInfo info = BusinessObjectsInfo.Instance[boType];
            tableName = info.TableName;

            Collection<BusinessObjectPropertyInfo> primaryKeys = info.PrimaryKeys;
            // Two or more primary keys raise a FensanixException that carries the count; the code
            // then reads primaryKeys[0], so the type needs at least one primary key.
            if (primaryKeys.Count > 1)
            {
                //more then 1 pkey found, and this is not allowed
                throw new FensanixException(FensanixErrors.MoreThenOnePrimaryKeyFound(s_log, boType.ToString(), primaryKeys.Count));
            }

            SboColumnDefinitionAttribute columnDefinition = primaryKeys[0].ColumnDefinition;
            // columnName is null when the key property has no column definition.
            columnName = columnDefinition?.ColumnName;
        }

        /// <summary>
        /// Blank lines before the first non-blank line are skipped; that line is the header, and
        /// each later non-blank line becomes one new T.
        /// </summary>
        public static Collection<T> ReadFromCSV<T>(string[] fileLines, bool ignoreExtraColumns) where T : new()
        {
            PropertyInfo[] propertyInfos = typeof(T).GetProperties();
            string[] header = null;
            bool isQuoted = true;
            int nLine = -1;
            while (++nLine < fileLines.Length)
            {
                if (String.IsNullOrEmpty(fileLines[nLine].Trim()))
                {
                    continue;
                }
                else
                {
                    // Quoted separators are tried first: a header "Code","Name" splits on "," with
                    // its quotes into "Code and Name", and the leftover quotes are trimmed below.
                    header = fileLines[nLine].Split(new []{"\",\"", "','", "\";\"", "';'"}, StringSplitOptions.None);
                    // A single element means no quoted separator was found, so the line is
                    // split on bare ',' and ';' instead.
                    if (header.Length <= 1)
                    {
                        // isQuoted is kept so that every data row is split the same way as the
                        // header.
                        isQuoted = false;
                        header = fileLines[nLine].Split(new char[] { ',', ';' });
                    }

                    break;
                }
            }
            // header stays null only when there are no lines or every line is blank.
            if (header == null)
            {
                throw new Exception("File is empty !");
            }
            for (int i = 0; i < header.Length; i++)
            {
                header[i] = header[i].Trim(new char[] { ' ', '\t', '"', '\'' });
            };
            // Parallel to header: slot i gets the property name for header column i, or stays null
            // when no property maps to it.
            string[] typeFieldNames = new string[header.Length];
            string missingKeyColumns = "";
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                SboColumnDefinitionAttribute columnAttribute = SboAttributeHelper.GetSboColumnDefinitionAttribute(propertyInfo);

                bool isColumnFound = false;
                for (int i = 0; i < header.Length; i++)
                {
                    // Names are compared ignoring case, and the first matching header column wins,
                    // so a repeated header column stays unmapped.
                    if (String.Compare(header[i], columnAttribute.ColumnName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        typeFieldNames[i] = propertyInfo.Name;
                        isColumnFound = true;
                        break;
                    }
                }
                if (!isColumnFound && columnAttribute.IsPrimaryKey)
                {
                    // Missing key columns collect as ", A, B"; Substring(2) below strips the
                    // leading separator.
                    missingKeyColumns += ", " + columnAttribute.ColumnName;
                }
            }
            if (!String.IsNullOrEmpty(missingKeyColumns))
            {
                throw new Exception("Key column(s) '" + missingKeyColumns.Substring(2) + "' not found !");
            }
            Collection<T> collection = new Collection<T>();
            // nLine carries on from the header line, so data reading starts on the line after it.
            while (++nLine < fileLines.Length)
            {
                T newObject = new T();
                string currentLine = fileLines[nLine].Trim();
                if (String.IsNullOrEmpty(currentLine))
                {
                    continue;
                }
                string[] values;
                if (isQuoted)
                {
                    values = currentLine.Split(new[] { "\",\"", "','", "\";\"", "';'" }, StringSplitOptions.None);
                }
                else
                {
                    values = currentLine.Split(new char[] {',', ';'});
                }
                if (values.Length != header.Length)
                {
                    throw new Exception(string.Format("Line {0}: number of columns ({1}) doesn't match header ({2})", nLine + 1, values.Length, header.Length));
                }
                for (int i = 0; i < header.Length; i++)
                {
                    values[i] = values[i].Trim(new char[] { ' ', '\t', '"', '\'' });
                };
                SetValues(newObject, typeFieldNames, values, ignoreExtraColumns);
                collection.Add(newObject);
            }
            return collection;
        }

        /// <summary>
        /// colNames and values are parallel arrays indexed by column; a null or empty name means
        /// that column maps to no property.
        /// </summary>
        public static void SetValues(object bo, string[] colNames, string[] values, bool ignoreExtraColumns)
        {
            Type type = bo.GetType();
            for (int i = 0; i < colNames.Length; i++)
            {
                PropertyInfo propInfo = String.IsNullOrEmpty(colNames[i])
                    ? null
                    : type.GetProperty(colNames[i],
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
                if (propInfo != null)
                {
                    try
                    {
                        string nextValue = values[i];
                        // The literal text NULL leaves the property at its current value, which
                        // for a newly created T is its default.
                        if (nextValue != "NULL")
                        {
                            if (nextValue.StartsWith("'") && nextValue.EndsWith("'"))
                            {
                                // A value wrapped in single quotes is unwrapped, and doubled
                                // quotes inside collapse to one, e.g. 'O''B' becomes O'B.
                                nextValue = nextValue.Substring(1, nextValue.Length - 2).Replace("''", "'");
                            }
                            if (propInfo.PropertyType == typeof(bool))
                            {
                                // Only an exact "Y" gives true; any other text, including "y",
                                // gives false.
                                propInfo.SetValue(bo, (nextValue == "Y" ? true : false), null);
                            }
                            else if (propInfo.PropertyType == typeof(int))
                            {
                                // int and double values go through Convert, which throws on
                                // non-numeric text; properties of any other type receive the raw
                                // string.
                                propInfo.SetValue(bo, Convert.ToInt32(nextValue), null);
                            }
                            else if (propInfo.PropertyType == typeof(double))
                            {
                                propInfo.SetValue(bo, Convert.ToDouble(nextValue), null);
                            }
                            else
                            {
                                propInfo.SetValue(bo, nextValue, null);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any conversion or assignment failure is rethrown with the raw value and
                        // target name, and the original is kept as the inner exception.
                        throw new Exception("Error while assigning value '" + values[i] + "' to field " + colNames[i], ex);
                    }
                }
                else if (!ignoreExtraColumns)
                {
                    // Reached for a column with no matching property; with ignoreExtraColumns set,
                    // such columns are silently skipped.
                    throw new Exception("Field " + colNames[i] + " unknown for type " + type.Name + " !");
                }
            }
        }
    }
}
