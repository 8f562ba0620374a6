/*
 * Wraps a named in-out value of type T as a link to an instance field or property of an owner
 * object. Get and Set go through reflection on every call, so a value the workflow sets is written
 * straight back into the owner's member, which lets a caller collect outputs. BindToMember checks
 * that the member's type is exactly T and that a property has a setter before storing the pair.
 */
using System.Diagnostics;
using System.Reflection;
using System;

namespace Fensanix.Foundation.Workflows.Parameters
{
    [DebuggerDisplay("{DebugString}")]
    public class ReadWriteBinder<T> : Binder
    {
        #region Binding attributes
        public static bool CanWrite { get { return true; } }
        public static Type TypeOfValue { get { return typeof(T); } }
        #endregion
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string DebugString
        {
            get
            {
                // Reads m_valueInfo, so it needs a bound member.
                return string.Format("({0}) {1} <-> {2}.{3}", BindingType.Name, Name, m_valueInfo.DeclaringType.Name, m_valueInfo.Name);
            }
        }

        private MemberInfo m_valueInfo;
        private object m_valueOwner = null;

        /// <summary>
        /// Binds nothing; BindToMember must run before Get or Set, since both switch on
        /// m_valueInfo.
        /// </summary>
        public ReadWriteBinder(string name)
            : base(name)
        { }

        public ReadWriteBinder(string name, object valueOwner, string valueMemberName)
            : base(name)
        {
            // Searches public and non-public instance fields and properties, not static ones; when
            // several match, the first returned is used.
            var members = valueOwner.GetType().GetMember(valueMemberName, MemberTypes.Field|MemberTypes.Property, BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
            if (members == null || members.Length < 1)
            {
                throw new MissingMemberException(valueMemberName);
            }

            BindToMember(valueOwner, members[0]);
        }

        /// <summary>
        /// Reads the owner's current member value on each call; any member kind other than field or
        /// property gives default(T).
        /// </summary>
        public T Get()
        {
            switch (m_valueInfo.MemberType)
            {
                case MemberTypes.Field:    return (T)((FieldInfo)m_valueInfo).GetValue(m_valueOwner);
                case MemberTypes.Property: return (T)((PropertyInfo)m_valueInfo).GetValue(m_valueOwner,null);
            }
            return default(T);
        }

        /// <summary>
        /// Writes through to the owner, so the caller who supplied the owner sees the new value
        /// after the workflow sets it.
        /// </summary>
        public void Set(T value)
        {
            switch (m_valueInfo.MemberType)
            {
                case MemberTypes.Field:    ((FieldInfo)m_valueInfo).SetValue(m_valueOwner, value); break;
                case MemberTypes.Property: ((PropertyInfo)m_valueInfo).SetValue(m_valueOwner, value, null); break;
            }
        }

        #region Binder
        public override Type BindingType { get { return typeof(T); } }

        /// <summary>
        /// The type must equal T exactly, so an int property cannot bind as
        /// ReadWriteBinder&lt;object&gt;. Properties also need a setter; fields only get the type
        /// check. A field type mismatch throws MemberAccessException here, where ReadOnlyBinder
        /// throws FieldAccessException.
        /// </summary>
        public override void BindToMember(object valueOwner, MemberInfo valueInfo)
        {
            switch (valueInfo.MemberType)
            {
                case MemberTypes.Property :
                {
                    var property = (PropertyInfo)valueInfo;
                    if (property.PropertyType != typeof(T))
                    {
                        throw new MemberAccessException(
                            string.Format("Property '{0} {1}.{2}' cannot be bound as '{3}' !", property.PropertyType.Name, property.DeclaringType.Name, property.Name, typeof(T).Name));
                    }
                    if (!property.CanWrite)
                    {
                        throw new MemberAccessException(
                            string.Format("Property '{0} {1}.{2} cannot be bound as ReadWrite !", property.PropertyType.Name, property.DeclaringType.Name, property.Name));
                    }
                    break;
                }
                case MemberTypes.Field :
                {
                    var field = (FieldInfo)valueInfo;
                    if (field.FieldType != typeof(T))
                    {
                        throw new MemberAccessException(
                            string.Format("Field '{0} {1}.{2}' cannot be bound as '{3}' !", field.FieldType.Name, field.DeclaringType.Name, field.Name, typeof(T).Name));
                    }
                    break;
                }
            }

            // Both fields are replaced, so calling this again rebinds the binder.
            m_valueOwner   = valueOwner;
            m_valueInfo    = valueInfo;
        }
        #endregion
    }
}
