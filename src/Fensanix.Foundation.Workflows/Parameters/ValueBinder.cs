/*
 * Holds a named value of type T captured at construction, with no owner object and no reflection;
 * Get returns the stored value, and BindToMember always throws NotSupportedException, so this
 * binder can only be built with its value.
 */
using System;
using System.Reflection;

namespace Fensanix.Foundation.Workflows.Parameters
{    
    public class ValueBinder<T> : Binder
    {
        public static bool CanWrite        { get { return false; } }
        public static Type TypeOfValue     { get { return typeof(T); } }

        private T m_value;

        public ValueBinder(string name)
            : base(name)
        {
            m_value = default(T);
        }

        public ValueBinder(string name, T value)
            : base(name)
        {
            m_value = value;
        }

        public T Get()
        {
            return m_value;
        }

        #region Binder
        public override Type BindingType { get { return typeof(T); } }

        public override void BindToMember(object valueOwner, MemberInfo valueInfo)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
