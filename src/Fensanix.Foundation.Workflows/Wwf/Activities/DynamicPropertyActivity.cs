/*
 * Lets a workflow activity show properties that are worked out per instance rather than declared.
 * The TypeDescriptionProvider attribute sends TypeDescriptor queries for DynamicPropertyActivity
 * to the provider below. Its Descriptor joins the Activity descriptor's properties with the
 * descriptors a subclass adds in GetPropertyDescriptors. The values of those descriptors live in
 * the ParameterBindings collection that the constructor creates, so a subclass only has to
 * describe names and types.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Fensanix.Foundation.Wwf.Activities
{
    /// <summary>
    /// Activity whose properties are not declared in code but built by GetPropertyDescriptors; their
    /// values are kept in ParameterBindings, one binding per property name.
    /// </summary>
    [TypeDescriptionProvider(typeof(DynamicPropertyActivityTypeDescriptionProvider))]
    public class DynamicPropertyActivity : BaseActivity
    {
        /// <summary>
        /// Registered as metadata and read-only, so it can only be set through
        /// SetReadOnlyPropertyValue. Content serialization makes the designer write the bindings
        /// inside the collection instead of replacing the collection.
        /// </summary>
        public static readonly DependencyProperty ParameterBindingsProperty = DependencyProperty.Register(
            "ParameterBindings",
            typeof(WorkflowParameterBindingCollection),
            typeof(DynamicPropertyActivity),
            new PropertyMetadata(DependencyPropertyOptions.Metadata | DependencyPropertyOptions.ReadOnly,
                                 new Attribute[] { new BrowsableAttribute(false), new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content) }));

        public DynamicPropertyActivity()
        {
            // This is the one place the collection is set, with this activity as its owner, before
            // any descriptor can read it.
            base.SetReadOnlyPropertyValue(ParameterBindingsProperty, new WorkflowParameterBindingCollection(this));
        }

        /// <summary>
        /// The values of the dynamic properties, one binding per property name; never null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public WorkflowParameterBindingCollection ParameterBindings
        {
            get
            {
                return (WorkflowParameterBindingCollection)base.GetValue(ParameterBindingsProperty);
            }
        }

        /// <summary>
        /// Adds the dynamic properties of this activity (PropertyDescriptor values keyed by name).
        /// </summary>
        protected virtual void GetPropertyDescriptors(IDictionary properties)
        {
        }

        /// <summary>
        /// Internal bridge that lets the provider's Descriptor reach the protected
        /// GetPropertyDescriptors.
        /// </summary>
        internal void AddDynamicProperties(IDictionary properties)
        {
            GetPropertyDescriptors(properties);
        }
    }

    /// <summary>
    /// Shows the dynamic properties of a DynamicPropertyActivity beside its declared ones.
    /// </summary>
    public class DynamicPropertyActivityTypeDescriptionProvider : TypeDescriptionProvider
    {
        public DynamicPropertyActivityTypeDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(Activity)))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
            DynamicPropertyActivity activity = instance as DynamicPropertyActivity;
            // A null instance, as in a query by type only, or any other kind of activity gets the
            // parent descriptor unchanged, with no dynamic properties.
            return activity == null ? parent : new Descriptor(parent, activity);
        }

        private class Descriptor : CustomTypeDescriptor
        {
            private readonly DynamicPropertyActivity m_activity;

            public Descriptor(ICustomTypeDescriptor parent, DynamicPropertyActivity activity) : base(parent)
            {
                m_activity = activity;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // A new, writable collection is filled so that the dynamic descriptors can be
                // appended after the declared ones.
                PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);
                foreach (PropertyDescriptor property in base.GetProperties(attributes))
                {
                    properties.Add(property);
                }

                // Rebuilt on every call, so the dynamic set may change between calls. Because the
                // table is keyed by name, a name added twice keeps the last descriptor. The
                // attributes filter applies only to the declared properties, and the Hashtable
                // gives the dynamic ones no fixed order.
                Hashtable dynamicProperties = new Hashtable();
                m_activity.AddDynamicProperties(dynamicProperties);
                foreach (PropertyDescriptor property in dynamicProperties.Values)
                {
                    properties.Add(property);
                }
                return properties;
            }
        }
    }
}
