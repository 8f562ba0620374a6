/*
 * Tags a class with one SboControlType, set by the constructor and read back through ControlType.
 * AttributeUsage allows it only on classes, and only once per class because AllowMultiple keeps
 * its default.
 */
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using System;

namespace Fensanix.Foundation.SboGui.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SboControlAttribute : Attribute
    {
        private SboControlType m_controlType;

        public SboControlAttribute(SboControlType controlType)
        {
            m_controlType = controlType;
        }

        public SboControlType ControlType
        {
            get
            {
                return m_controlType;
            }
        }
    }
}
