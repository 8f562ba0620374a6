/*
 * Creates and fills the controls that DataGrid lays over its rows. The control type is fixed at
 * construction and created through its public parameterless constructor, and PropertyMappings pair
 * grid column names with control property names. SetControlProperties copies cell values into the
 * mapped public properties by reflection, converting them to each property's type, and logs
 * instead of throwing when a value cannot be set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.ComponentModel;

namespace Fensanix.Foundation.WinGui
{
    /// <summary />
    public class DataGridControlRowRenderer
    {
        /// <summary>
        /// Receives a warning for each mapped property that fails to be set.
        /// </summary>
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log =        
            Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Type m_controlType;

        /// <summary />
        public Collection<DataGridControlRowRendererPropertyMapping> PropertyMappings { get; } = 
            new Collection<DataGridControlRowRendererPropertyMapping>();

        /// <summary />
        public DataGridControlRowRenderer(Type controlType)
        {
            // controlType is checked with Validate for null and for being a Control type before it
            // is stored.
            Validate.IsNotNull(controlType, "controlType");
            Validate.IsOfType(controlType, "controlType", typeof(Control));

            this.m_controlType = controlType;
        }

        /// <summary />
        internal Control CreateNewControlInstance()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the stored type
            // and throws without one.
            return (Control)Activator.CreateInstance(this.m_controlType);
        }

        /// <summary>
        /// Only mappings whose GridColumnName is a key of propertyValues are applied; property
        /// names must match exactly, case included, and a mapping that names no public instance
        /// property is skipped silently.
        /// </summary>
        internal void SetControlProperties(Control control, IDictionary<string, object> propertyValues)
        {
            PropertyInfo[] controlPropertyInfos = 
                control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (DataGridControlRowRendererPropertyMapping item in this.PropertyMappings)
            {
                if (!propertyValues.ContainsKey(item.GridColumnName))
                {
                    continue;
                }

                foreach (PropertyInfo controlPropertyInfo in controlPropertyInfos)
                {
                    if (controlPropertyInfo.Name == item.ControlPropertyName)
                    {
                        object value = propertyValues[item.GridColumnName];
                        try
                        {
                            // DBNull from a data-bound cell becomes null on the property; a plain
                            // null does not match here and goes through Convert, which turns it
                            // into 0 for numeric types and into an empty string for String.
                            bool isNull = DBNull.Value.Equals(value);
                            if (isNull)
                            {
                                controlPropertyInfo.SetValue(control, null);
                            }
                            else
                            {
                                Type valueType = controlPropertyInfo.PropertyType;
                                // Nullable property types are unwrapped, so that an int? property,
                                // for example, is converted with Convert.ToInt32.
                                if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>))
                                {
                                    NullableConverter nullableConverter = new NullableConverter(valueType);
                                    valueType = nullableConverter.UnderlyingType;
                                }

                                object convValue;
                                // Convert parses strings in the current culture, so "42" becomes
                                // 42 for an Int32 property and a double 3.7 becomes 4; type codes
                                // not listed, such as Boolean or DateTime, pass the value through
                                // unchanged.
                                switch (Type.GetTypeCode(valueType))
                                {
                                    case TypeCode.Int16:
                                        convValue = Convert.ToInt16(value);
                                        break;
                                    case TypeCode.Int32:
                                        convValue = Convert.ToInt32(value);
                                        break;
                                    case TypeCode.Int64:
                                        convValue = Convert.ToInt64(value);
                                        break;
                                    case TypeCode.UInt16:
                                        convValue = Convert.ToUInt16(value);
                                        break;
                                    case TypeCode.UInt32:
                                        convValue = Convert.ToUInt32(value);
                                        break;
                                    case TypeCode.UInt64:
                                        convValue = Convert.ToUInt64(value);
                                        break;
                                    case TypeCode.Double:
                                        convValue = Convert.ToDouble(value);
                                        break;
                                    case TypeCode.Decimal:
                                        convValue = Convert.ToDecimal(value);
                                        break;
                                    case TypeCode.Single:
                                        convValue = Convert.ToSingle(value);
                                        break;
                                    case TypeCode.String:
                                        convValue = Convert.ToString(value);
                                        break;
                                    default:
                                        convValue = value;
                                        break;
                                }
                                controlPropertyInfo.SetValue(control, convValue);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed conversion or assignment is logged, and the remaining
                            // mappings still run.
                            s_log.WarnFormat("SetControlProperties -- Failed to set control property '{0}' -- Exception: {1}",
                                controlPropertyInfo.Name, ex);
                        }
                    }
                }
            }
        }
    }
}
