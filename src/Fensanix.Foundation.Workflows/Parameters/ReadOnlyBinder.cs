/*
 * Wraps a named input value of type T in one of two ways: as a fixed value, or as a live link to
 * an instance field or property of an owner object. BindToMember checks the type and records the
 * pair, and Get then either returns the stored value or reads the member by reflection on every
 * call, so later changes on the owner are seen. An implicit conversion lets a binder be used where
 * a T is expected, and the static Make helper infers T from the value.
 */
using System.Diagnostics;
using System.Reflection;
using System;

namespace Fensanix.Foundation.Workflows.Parameters
{
    [DebuggerDisplay("{DebugString}")]
    public class ReadOnlyBinder<T> : Binder
    {
        #region Binding attributes
        public static bool CanWrite { get { return false; } }
        public static Type TypeOfValue { get { return typeof(T); } }
        #endregion

        /// <summary>
        /// Shows "(Type) Name &lt;- value X" for a fixed value and "(Type) Name &lt;- Owner.Member"
        /// for a member link, matching the two states of m_valueInfo.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string DebugString
        {
            get { return (m_valueInfo == null)
                ? string.Format("({0}) {1} <- value {2}", BindingType.Name, Name, m_valueOwner)
                : string.Format("({0}) {1} <- {2}.{3}", BindingType.Name, Name, m_valueInfo.DeclaringType.Name, m_valueInfo.Name); }
        }

        /// <summary>
        /// Null means m_valueOwner holds the value itself; otherwise m_valueOwner is the instance
        /// whose field or property m_valueInfo describes.
        /// </summary>
        private MemberInfo m_valueInfo;
        private object m_valueOwner = null;

        /// <summary>
        /// A null binder converts to default(T), so an unset optional parameter reads as 0, false
        /// or null instead of throwing.
        /// </summary>
        public static implicit operator T(ReadOnlyBinder<T> binder)
        {
            return binder!= null ? binder.Get() : default(T);
        }

        public ReadOnlyBinder(string name)
            : base(name)
        { }

        /// <summary>
        /// Searches public and non-public instance fields and properties only, so static members
        /// are not found; when several match, the first returned is used.
        /// </summary>
        public ReadOnlyBinder(string name, object valueOwner, string valueMemberName)
            : base(name)
        {
            var members = valueOwner.GetType().GetMember(valueMemberName, MemberTypes.Field | MemberTypes.Property,
                                                                          BindingFlags.Public |
                                                                          BindingFlags.NonPublic |
                                                                          BindingFlags.Instance);
            if (members == null || members.Length < 1)
            {
                throw new MissingMemberException(valueMemberName);
            }

            BindToMember(valueOwner, members[0]);
        }

        /// <summary>
        /// Binds in the fixed-value state: the value goes into the owner slot with no member info.
        /// A null value skips the type check in BindToMember.
        /// </summary>
        public ReadOnlyBinder(string name, T value) : base(name)
        {
            BindToMember(value, null);
        }

        public T Get()
        {
            // Fixed-value state: the stored object is cast straight to T.
            if (m_valueInfo == null) return (T)m_valueOwner;

            switch (m_valueInfo.MemberType)
            {
                case MemberTypes.Field: return (T)((FieldInfo)m_valueInfo).GetValue(m_valueOwner);
                case MemberTypes.Property: return (T)((PropertyInfo)m_valueInfo).GetValue(m_valueOwner, null);
            }
            // Reached only when the bound member is neither a field nor a property.
            return default(T);
        }

        #region Binder
        public override Type BindingType { get { return typeof(T); } }

        /// <summary>
        /// Member types must equal T exactly: a string property bound as
        /// ReadOnlyBinder&lt;object&gt; throws, while a raw string value passes because raw values
        /// use IsAssignableFrom. Both fields are overwritten, so a second call rebinds the binder.
        /// </summary>
        public override void BindToMember(object valueOwner, MemberInfo valueInfo)
        {
            if (valueInfo != null)
            {
                // Member info overrides binding with raw value
                switch (valueInfo.MemberType)
                {
                    case MemberTypes.Property :
                    {
                        var property = (PropertyInfo)valueInfo;
                        if (property.PropertyType != typeof(T))
                        {
                            throw new MemberAccessException(
                                string.Format("Property '{0} {1}.{2}' cannot be bound as '{3}' !",
                                              property.PropertyType.Name, property.DeclaringType.Name, property.Name,
                                              typeof(T).Name));
                        }
                        break;
                    }
                    case MemberTypes.Field :
                    {
                        var field = (FieldInfo)valueInfo;
                        if (field.FieldType != typeof(T))
                        {
                            throw new FieldAccessException(
                                string.Format("Field '{0} {1}.{2}' cannot be bound as '{3}' !",
                                                field.FieldType.Name, field.DeclaringType.Name, field.Name,
                                                typeof(T).Name));
                        }
                        break;
                    }
                }
            }
            else if (valueOwner != null)
            {
                if (!typeof(T).IsAssignableFrom(valueOwner.GetType()))
                {
                    throw new ArgumentException(
                        string.Format("Value of '{0}' cannot be bound as '{1}' !", valueOwner.GetType().Name,
                                      typeof(T).Name));
                }
            }
            m_valueOwner   = valueOwner;
            m_valueInfo    = valueInfo;
        }
        #endregion
    }

    /// <summary>
    /// Make("Count", 3) yields a ReadOnlyBinder&lt;int&gt; without the caller naming the type.
    /// </summary>
    public static class ReadOnlyBinder
    {
        public static ReadOnlyBinder<T> Make<T>(string name, T val)
        {
            return new ReadOnlyBinder<T>(name, val);
        }
    }
}
