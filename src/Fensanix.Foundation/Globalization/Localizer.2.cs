/*
 * Applies localized property values to objects and Windows Forms controls. Each object that
 * implements ILocalizable supplies a key, and the resource store maps that key to property paths
 * and their values. SetObjectPropertyValue then walks each path by reflection and sets the value.
 * LocalizeControl does this for a control and, by default, for its whole child tree. Objects
 * without a key are skipped, with only a debug message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Globalization
{
    public class Localizer
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IResourceStore m_resourceStore;

        public Localizer(IResourceStore resourceStore)
        {
            Validate.IsNotNull(resourceStore, "resourceStore");
            m_resourceStore = resourceStore;
        }

        /// <summary>
        /// A static, settable shared instance that is null until some code assigns it.
        /// </summary>
        public static Localizer GUILocalizer { get; set; }

        public void LocalizeControl(Control control)
        {
            LocalizeControl(control, true);
        }

        public void LocalizeControl(Control control, bool recursive)
        {
            Validate.IsNotNull(control, "control");
            LocalizeObject(control);
            if (recursive)
            {
                // Depth-first: the parent is localized before its children, and each child gets
                // the same recursive flag.
                foreach (Control child in control.Controls)
                {
                    LocalizeControl(child, recursive);
                }
            }
        }

        public void LocalizeObject(object obj)
        {
            // Objects that do not implement ILocalizable are left untouched, so walking a control
            // tree changes only the controls that opt in.
            ILocalizable localizable = obj as ILocalizable;
            if (localizable == null)
            {
                return;
            }
            LocalizeObject(obj, localizable.LocalizationKey);
        }

        public void LocalizeObject(object obj, string localizationKey)
        {
            // A null or empty key sets nothing. With debug logging on, reflection reads the Name
            // and Parent properties, where they exist, to identify the object in the message.
            if (string.IsNullOrEmpty(localizationKey))
            {
                if (s_log.IsDebugEnabled)
                {
                    Type objectType = obj.GetType();

                    PropertyInfo nameProperty = objectType.GetProperty("Name");

                    PropertyInfo parentProperty = objectType.GetProperty("Parent");
                    Type parentType = null;
                    if (parentProperty != null)
                    {
                        object parent = parentProperty.GetValue(obj, null);
                        if (parent != null)
                        {
                            parentType = parent.GetType();
                        }
                    }
                    s_log.DebugFormat("The localization key for object of type '{0}' with name '{1}' and parent '{2}' is not filled in. This object can not be localized!",
                        objectType, nameProperty == null ? "" : nameProperty.GetValue(obj, null), parentType);
                }
                return;
            }
            // The store returns property paths mapped to values; a null result means there is
            // nothing to apply.
            IDictionary<string, object> localizedProperties = m_resourceStore.GetPropertyValues(localizationKey);
            if (localizedProperties != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in localizedProperties)
                {
                    SetObjectPropertyValue(obj, keyValuePair.Key, keyValuePair.Value);
                }
            }
        }

        public IResourceStore ResourceStore
        {
            get
            {
                return m_resourceStore;
            }
        }

        /// <summary>
        /// Sets one value at a dotted property path such as "Columns[\"colA\"].HeaderText". The
        /// path is split on dots, so a name that contains a dot cannot be addressed, and each part
        /// may carry bracketed indexes. Every part except the last is read to step down to the next
        /// owner, and the last part is written. A missing property, a failed read or a null
        /// intermediate value logs an error and returns without setting anything.
        /// </summary>
        protected static void SetObjectPropertyValue(object obj, string propertyName, object value)
        {
            Validate.IsNotNull(obj, "Object");
            Validate.IsNotNullOrEmpty(propertyName, obj.ToString() + ".PropertyName");
            
            // possibility to use datagridview specific syntax,example:
            // dataGridView.addColumnHiddenColumn.HeaderText
            // dataGridView.Columns["columnName"].HeaderText = "some text"
            // if columnName contains "." the compound string is split in to multiple parts
            string[] propertyNames = propertyName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            object propertyOwner = obj;
            for (int propertyIndex = 0; propertyIndex < propertyNames.Length; propertyIndex++)
            {
                // Splitting on both brackets turns "Columns[\"colA\"]" into "Columns" and
                // "\"colA\"", and turns "Items[0]" into "Items" and "0".
                string[] propertyIndexName = propertyNames[propertyIndex].Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);

                Type propertyOwnerType = propertyOwner.GetType();
                // The property is looked up on the current owner, not on the root object, although
                // the error message names the root's type.
                PropertyInfo propertyInfo = propertyOwnerType.GetProperty(propertyIndexName[0]);
                if (propertyInfo == null)
                {
                    s_log.ErrorFormat("SetObjectPropertyValue - The property with name '{0}' could not " +
                        "be found on the object of type '{1}'. So the value '{2}' could not be set on " +
                        "the object!", propertyName, obj.GetType(), value);
                    return;
                }
                object[] index = null;
                if (propertyIndexName.Length > 1)
                {
                    // With an index, the owner becomes the collection that the property returns,
                    // and the index is then applied through that collection's Item indexer.
                    propertyOwner = propertyInfo.GetValue(propertyOwner, null);
                    propertyOwnerType = propertyOwner.GetType();

                    // datagrid column collection can access column by name, example: Columns["columnName"]
                    if (propertyOwner is DataGridViewColumnCollection columns && propertyIndexName[1].StartsWith("\""))
                    {
                        // For "Columns[\"colA\"]" the column is matched on DataPropertyName or
                        // Name, and the first match wins.
                        string columnName = propertyIndexName[1].Trim('"');
                        foreach (DataGridViewColumn column in columns)
                        {
                            if (column.DataPropertyName == columnName || column.Name == columnName)
                            {
                                // Clearing columns marks the column as found, so the check after
                                // the loop skips the indexer lookup and carries on with the column
                                // as owner. If no column matches, the quoted name goes to the
                                // string indexer like any other index.
                                columns = null;
                                propertyOwner = column;
                                // column found => continue to set property of the collection reference
                                break;
                            }
                        }

                        // column found - continue with the next property on the column
                        if (columns == null)
                            continue;
                    }

                    index = new object[propertyIndexName.Length - 1];
                    Type[] indexTypeArr = new Type[propertyIndexName.Length - 1];
                    for (int indexNumber = 1; indexNumber < propertyIndexName.Length; indexNumber++)
                    {
                        // Quoted parts become string arguments and the rest are parsed as int, so
                        // "Cells[0][\"x\"]" looks for an Item indexer that takes (int, string).
                        if (propertyIndexName[indexNumber].StartsWith("\""))
                        {
                            index[indexNumber - 1] = propertyIndexName[indexNumber].Trim('"');
                            indexTypeArr[indexNumber - 1] = typeof(string);
                        }
                        else
                        {
                            index[indexNumber - 1] = Convert.ToInt32(propertyIndexName[indexNumber]);
                            indexTypeArr[indexNumber - 1] = typeof(int);
                        }
                    }
                    propertyInfo = propertyOwnerType.GetProperty("Item", indexTypeArr);
                }

                // On the last part the value is written, through the indexer when one was given:
                // "Items[0]" sets element 0 of Items.
                if (propertyIndex == propertyNames.Length - 1)
                {
                    propertyInfo.SetValue(propertyOwner, value, index);
                }
                else
                {
                    try
                    {
                        propertyOwner = propertyInfo.GetValue(propertyOwner, index);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(string.Format("Error getting property '{0}' for object {1} while walking " +
                            "the property tree. So maybe the property does not exist.", propertyName,
                            (obj is Control) ? ((Control)obj).Name : obj.ToString()), ex);
                        return;
                    }
                    // A null owner cannot be stepped into, so the walk stops here and the rest of
                    // the path stays unset.
                    if (propertyOwner == null)
                    {
                        s_log.Error(string.Format("Error getting property '{0}' for object {1} while " +
                            "walking the property tree. So maybe the property does not exist.", propertyName,
                            (obj is Control) ? ((Control)obj).Name : obj.ToString()));
                        return;
                    }
                }
            }

            // The debug message names the root object, not the final owner that received the
            // value.
            if (s_log.IsDebugEnabled)
            {
                PropertyInfo nameProperty = obj.GetType().GetProperty("Name");
                s_log.DebugFormat("SetObjectPropertyValue - The value '{0}' is set on the property '{1}' " +
                    "of object of type '{2}' with name '{3}'", value, propertyName, obj.GetType(),
                    nameProperty == null ? "" : nameProperty.GetValue(obj, null));
            }
        }

    }
}
