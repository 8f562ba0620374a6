/*
 * Abstract base for named parameter binders: the name is fixed at construction, while each derived
 * class reports its value type and decides how it attaches to an owner's field or property.
 */
using System;
using System.Reflection;

namespace Fensanix.Foundation.Workflows.Parameters
{
    public abstract class Binder
    {
        public abstract Type BindingType { get; }

        public abstract void BindToMember(object valueOwner,MemberInfo valueInfo);

        private string m_name;

        #region Properties
        public string Name { get { return m_name; } }
        #endregion

        #region .Ctor
        public Binder(string name)
        {
            m_name = name;
        }
        #endregion
    }
}
