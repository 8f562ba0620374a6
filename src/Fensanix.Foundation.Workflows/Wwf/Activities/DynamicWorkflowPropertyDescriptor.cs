using System;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Fensanix.Foundation.Wwf.Activities
{
    /// <summary>
    /// A property of a DynamicPropertyActivity; its value is the one in the activity's
    /// ParameterBindings under the property name (null while there is no binding).
    /// </summary>
    public class DynamicWorkflowPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type m_componentType;
        private readonly Type m_propertyType;

        public DynamicWorkflowPropertyDescriptor(Type componentType, string name, Type propertyType)
            : base(name, new Attribute[] { new BrowsableAttribute(true), new CategoryAttribute("Parameters"), new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden) })
        {
            m_componentType = componentType;
            m_propertyType = propertyType;
        }

        public override Type ComponentType
        {
            get { return m_componentType; }
        }

        public override Type PropertyType
        {
            get { return m_propertyType; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// The value is stored through ParameterBindings, not as a property of its own.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            WorkflowParameterBindingCollection bindings = ((DynamicPropertyActivity)component).ParameterBindings;
            return bindings.Contains(Name) ? bindings[Name].Value : null;
        }

        /// <summary>
        /// Sets the value of the binding under the property name, adding the binding first when
        /// there is none.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            WorkflowParameterBindingCollection bindings = ((DynamicPropertyActivity)component).ParameterBindings;
            if (!bindings.Contains(Name))
            {
                bindings.Add(new WorkflowParameterBinding(Name));
            }
            bindings[Name].Value = value;
            OnValueChanged(component, EventArgs.Empty);
        }
    }
}
