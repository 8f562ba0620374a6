/*
 * Applies localized property values from an IResourceStore to objects, mostly Windows Forms
 * controls. LocalizeControl visits a control and, when recursive, each child depth-first.
 * LocalizeObject acts only on ILocalizable objects: it fetches the dictionary stored under the
 * object's key and passes each entry to SetObjectPropertyValue. Each entry's key is a property
 * path such as "Columns[\"Price\"].HeaderText", which is walked by reflection, resolving indexers
 * on the way, before the final property is set. A missing property, or a failed or null read along
 * a path, is logged and ends that entry only.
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
        #region Fields

        /// <summary>
        /// Maps a localization key to its path/value pairs; it is assigned only in the constructor.
        /// </summary>
        IResourceStore m_resourceStore;

        #endregion

        #region Constructors

        public Localizer( IResourceStore resourceStore )
        {
            Validate.IsNotNull( resourceStore, "resourceStore" );

            m_resourceStore = resourceStore;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static slot for a shared instance; it stays null until some caller assigns it.
        /// </summary>
        public static Localizer GUILocalizer {get; set;}

        #endregion

        #region Methods

        public void LocalizeControl( Control control )
        {
            // Defaults to recursive, so the whole control tree below the control is localized.
            LocalizeControl( control, true );
        }

        public void LocalizeControl( Control control, bool recursive )
        {
            Validate.IsNotNull( control, "control" );

			// The control is handled before its children, so a parent's values are in place before
			// any child is visited.
			LocalizeObject( control );

            if ( recursive )
            {
                foreach ( Control c in control.Controls )
                {
                    // recursive is true in this branch, so descendants at every depth are visited.
                    LocalizeControl( c, recursive );
                }
            }
        }

        public void LocalizeObject( object obj )
        {
            // Objects without ILocalizable carry no key and are left unchanged, so LocalizeControl
            // can pass every control through here.
            ILocalizable localizableObj = obj as ILocalizable;

            if ( localizableObj == null )
            {
                return;
            }

            LocalizeObject( obj, localizableObj.LocalizationKey );
        }

        public void LocalizeObject( object obj, string localizationKey )
        {
            // A null or empty key leaves nothing to look up. At debug level the object's type, its
            // Name and its parent's type are read by reflection so the unkeyed object can be
            // found; an object with no Name or Parent property is logged with blanks.
            if ( string.IsNullOrEmpty( localizationKey ) )
            {
                if ( s_log.IsDebugEnabled )
                {
                    Type objType = obj.GetType();
                    PropertyInfo piName = objType.GetProperty( "Name" );
                    PropertyInfo piParent = objType.GetProperty("Parent");
                    Type parentType = null;
                    if (piParent != null)
                    {
                        object parent = piParent.GetValue(obj, null);
                        if (parent != null)
                        {
                            parentType = parent.GetType();
                        }
                    }
                    s_log.DebugFormat( "The localization key for object of type '{0}' with name '{1}' and parent '{2}' is not filled in. This object can not be localized!", 
                        objType, piName == null ? "" : piName.GetValue(obj, null), parentType);
                }
                return;
            }

			// A null result leaves the object as it is; otherwise every pair is applied in the
			// dictionary's enumeration order.
			IDictionary<string, object> values = m_resourceStore.GetPropertyValues(localizationKey);

            if ( values != null )
            {
				foreach(var d in values)
				{
					SetObjectPropertyValue(obj, d.Key, d.Value);
				}
            }
        }

        public IResourceStore ResourceStore {get {return m_resourceStore;}}

        /// <summary>
        /// Trace "Cells[1][2].Value": the first segment splits into ["Cells","1","2"], so Cells is
        /// read, both indexes parse to ints and the Item(int, int) indexer is chosen. "Value" is
        /// the last segment, so it is set on the item that indexer returns. Quoted parts become
        /// string indexes, and other parts are converted with Convert.ToInt32.
        /// </summary>
        protected static void SetObjectPropertyValue( object obj, string propertyName, object value )
        {
            Validate.IsNotNull( obj, "Object" );
            Validate.IsNotNullOrEmpty( propertyName, obj.ToString() + ".PropertyName" );

            string[] propertyNames = propertyName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            object o = obj;
            for (int i = 0; i < propertyNames.Length; i++)
            {
                // Empty entries are dropped, so "Items[2]" yields ["Items", "2"] and a plain name
                // yields a single element.
                string[] propertyNamesWithPotentialIndexers = propertyNames[i].Split(new string[] { "[", "]" }, StringSplitOptions.RemoveEmptyEntries);

                Type oType = o.GetType();
                PropertyInfo propertyInfo = oType.GetProperty( propertyNamesWithPotentialIndexers[0] );
                if ( propertyInfo == null )
                {
                    // The log shows the whole path and the root object's type, not the segment
                    // that failed.
                    s_log.ErrorFormat( "SetObjectPropertyValue - The property with name '{0}' could not be found on the object of type '{1}'. So the value '{2}' could not be set on the object!", propertyName, obj.GetType(), value );
                    return;
                }
                object[] index = null;
                if (propertyNamesWithPotentialIndexers.Length > 1)
                {
                    // An indexed segment first reads the collection property itself; the indexer
                    // is then looked up on the collection's runtime type.
                    o = propertyInfo.GetValue(o, null);
                    oType = o.GetType();

                    // In a grid column collection, a quoted index is matched against each column's
                    // DataPropertyName or Name, so "Columns[\"Price\"]" finds a column bound to
                    // "Price" even when its Name differs. On a match the column becomes the
                    // current object and the indexer step is skipped. With no match, the code
                    // falls through to the collection's string indexer.
                    if (o is DataGridViewColumnCollection && propertyNamesWithPotentialIndexers[1].StartsWith("\""))
                    {
                        var datagridname = propertyNamesWithPotentialIndexers[1].Trim(new char[] { '"' });
                        var gridColumns = o as DataGridViewColumnCollection;
                        foreach (DataGridViewColumn gridColumn in gridColumns)
                        {
                            if (gridColumn.DataPropertyName == datagridname ||
                                gridColumn.Name == datagridname)
                            {
                                // gridColumns is cleared only on a match, and the check below uses
                                // that as the found flag.
                                gridColumns = null;
                                o = gridColumn;
                                break;
                            }
                        }

                        if (gridColumns == null)
                        {
                            continue;
                        }
                    }

                    // Each bracket pair gives one argument and one argument type, and the type
                    // array selects the Item overload; for example ["\"Price\"", "2"] selects
                    // (string, int).
                    index = new object[propertyNamesWithPotentialIndexers.Length - 1];
                    var indexarray = new Type[propertyNamesWithPotentialIndexers.Length - 1];
                    for (int j = 1; j < propertyNamesWithPotentialIndexers.Length; j++)
                    {
                        if (propertyNamesWithPotentialIndexers[j].StartsWith("\""))
                        {
                            index[j - 1] = propertyNamesWithPotentialIndexers[j].Trim(new char[] { '"' });
                            indexarray[j - 1] = typeof (string);
                        }
                        else
                        {
                            index[j - 1] = Convert.ToInt32(propertyNamesWithPotentialIndexers[j]);
                            indexarray[j - 1] = typeof(int);
                        }
                    }
                    
                    propertyInfo = oType.GetProperty("Item", indexarray);
                }
                // On the last segment the value is written, with index set to reach an indexer
                // item or null for a plain property.
                if ( i == propertyNames.Length - 1)
                {
                    propertyInfo.SetValue( o, value, index);
                    continue;
                }

                // Reading an intermediate value can throw, for example on an index out of range.
                // The error is logged with the root's Name for controls, and the entry is
                // abandoned.
                try
                {
                    o = propertyInfo.GetValue(o, index);
                }
                catch (Exception e)
                {
                    s_log.Error(string.Format("Error getting property '{0}' for object {1} while walking the property tree. So maybe the property does not exist.",
                        propertyName, obj is Control ? ((Control)obj).Name : obj.ToString()), e);
                    return;
                }
                // A null intermediate has no properties to walk, so the entry is abandoned here as
                // well.
                if (o == null)
                {
                    s_log.Error(string.Format("Error getting property '{0}' for object {1} while walking the property tree. So maybe the property does not exist.",
                        propertyName, obj is Control ? ((Control)obj).Name : obj.ToString()));
                    return;
                }
            }

            // The debug line reports the root object and the full path, not the nested object that
            // received the value.
            if ( s_log.IsDebugEnabled )
            {
                PropertyInfo piName = obj.GetType().GetProperty( "Name" );
                s_log.DebugFormat( "SetObjectPropertyValue - The value '{0}' is set on the property '{1}' of object of type '{2}' with name '{3}'", value, propertyName, obj.GetType(), piName == null ? "" : piName.GetValue( obj, null ) );
            }
        }

        #endregion

        #region Logging

        /// <summary>
        /// The logger is keyed to the declaring type, which reflection finds inside the static
        /// initializer.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        #endregion
    }
}
