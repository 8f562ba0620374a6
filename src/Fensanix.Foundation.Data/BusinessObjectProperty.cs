using System;
using System.Diagnostics;

namespace Fensanix.Foundation.Data {

    /// <summary>
    /// Represents a property of a BusinessObject
    /// </summary>
    /// <remarks>
    /// This struct is the basis of the DataBinding between Fensanix business objects and WPF. 
    /// This structure encapsulates the <c>Old value</c> of a BusinessObject and the <c>New value</c>, per business object property.
    /// </remarks>
    /// <typeparam name="T">The type of the value for the given property.</typeparam>
    [DebuggerDisplay("{DebugString}")]
    public struct BusinessObjectProperty<T> : IBusinessObjectProperty {
        /// <summary>
        /// Holds the internal flags of the property.
        /// </summary>
        private BOPropFlag m_flags;

        /// <summary>
        /// Holds the oldvalue of the BusinessObject.
        /// </summary>
        private T m_oldValue;

        /// <summary>
        /// Holds the newvalue of the BusinessObject.
        /// </summary>
        private T m_newValue;

        #region constructors
        public BusinessObjectProperty (T val) {
            // Clearing the whole struct first leaves no stale flags or old value, so the only
            // flags set afterwards are Implicit and NewValue.
            this = default (BusinessObjectProperty<T>);
            // Implicit marks an instance built from a bare T, which Set uses to merge only the
            // values that are present instead of copying all state.
            m_flags = BOPropFlag.Implicit;
            NewValue = val;
        }

        #endregion

        #region Value Properties

        /// <summary>
        /// Gets whether the old value exists.
        /// </summary>
        public bool HasOldValue {
            get { return (m_flags & BOPropFlag.OldValue) != 0; }
        }

        /// <summary>
        /// Value of the old value.
        /// </summary>
        public T OldValue {
            get { return m_oldValue; }
            set {
                m_oldValue = value;
                m_flags |= BOPropFlag.OldValue;
            }
        }

        /// <summary>
        /// Gets whether the new value exists.
        /// </summary>
        public bool HasNewValue {
            get { return (m_flags & BOPropFlag.NewValue) != 0; }
        }

        /// <summary>
        /// Value of the new value.
        /// </summary>
        public T NewValue {
            get { return m_newValue; }
            set {
                m_newValue = value;
                m_flags |= BOPropFlag.NewValue;
            }
        }

        /// <summary>
        /// Gets or sets the Actual value of the property depending on whether
        /// there is a new value.
        /// 
        /// *Important*
        /// 
        /// We have three cases to consider:
        /// 1. BusinessObjectProperty is new, that means there aren't old or new values, therefore NewValue is set. HasOldValue == false && HasNewValue == true
        /// 2. BusinessObjectProperty is opened from the database, therefore OldValue is set. HasOldValue == true && HasNewValue == false
        /// 3. NewValue is set after the BusinessObject was opened. HasOldValue == true && HasNewValue == true
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public T Value {
            // A new value wins over an old one; with neither flag set the getter yields default(T)
            // rather than a stored field.
            get { return HasNewValue == true ? m_newValue : HasOldValue == true ? m_oldValue : default (T); }
            set {
                // A new value is kept only when it differs from the old one; with no old value
                // every assignment counts as a change.
                if (!HasOldValue || (value == null && m_oldValue != null) || (value != null && !value.Equals (m_oldValue))) {
                    m_newValue = value;
                    m_flags |= BOPropFlag.NewValue;
                } else {
                    // Assigning back the old value drops the pending change, so HasNewValue turns
                    // false and Value falls back to OldValue.
                    m_newValue = default (T);
                    m_flags &= ~BOPropFlag.NewValue;
                }
            }
        }

        /// <summary>
        /// Returns a string that represents the current object
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public string DebugString {
            // The cast to object lets the ternary mix T with the "<empty>" placeholder string.
            get { return string.Format ("Old: {0}, New: {1}", HasOldValue ? (object)m_oldValue : "<empty>", HasNewValue ? (object)m_newValue : "<empty>"); }
        }

        #endregion

        #region methods

        /// <summary>
        /// Clears all values and flags of this instance.
        /// </summary>
        public void Clear () {
            // Zeroing the flags makes HasOldValue and HasNewValue both false, so Value returns
            // default(T).
            m_flags = (BOPropFlag)0;
            m_oldValue = default (T);
            m_newValue = default (T);
        }

        /// <summary>
        /// Will set all values from another BusinessObjectProperty instance, while saving old and new values differently.
        /// </summary>
        public void Set (BusinessObjectProperty<T> value) {
            // An implicit source, such as one made from a plain T, only overlays the values it
            // has; the current old value survives when the source has none.
            if ((value.Flags & BOPropFlag.Implicit) != 0) {
                if (value.HasOldValue)
                    OldValue = value.OldValue;
                if (value.HasNewValue)
                    NewValue = value.NewValue;
            } else {
                // A non-implicit source replaces flags and both values, so it behaves as a full
                // copy.
                m_flags = value.m_flags;
                m_oldValue = value.m_oldValue;
                m_newValue = value.m_newValue;
            }
        }

        public override string ToString () {
            // A null Value, for example for a reference type with neither value set, gives an empty
            // string, as string.Format writes null.
            return this.Value == null ? string.Empty : this.Value.ToString ();
        }
        #endregion

        #region conversion operators
        /// <summary>
        /// Lets the property be read wherever a T is expected; the result is Value, not NewValue.
        /// </summary>
        public static implicit operator T (BusinessObjectProperty<T> prop) {
            return prop.Value;
        }
        /// <summary>
        /// Assigning a plain T builds an Implicit instance holding only a new value, with no old
        /// value.
        /// </summary>
        public static implicit operator BusinessObjectProperty<T> (T val) {
            return new BusinessObjectProperty<T> (val);
        }
        #endregion

        #region IBusinessObjectProperty
        public BOPropFlag Flags {
            get { return m_flags; }
        }

        public object OldValueAsObject {
            get { return m_oldValue; }
            // The cast throws when the object is not a T, and for a value-type T when it is null.
            set { OldValue = (T)value; }
        }

        public object NewValueAsObject {
            get { return m_newValue; }
            set { NewValue = (T)value; }
        }

        public object ValueAsObject {
            get {
                return Value;
            }
            set {
                Value = (T)value;
            }
        }

        /// <summary>
        /// After a save the new value becomes the baseline: for example Old 1 with New 2 becomes
        /// Old 2 with no new value.
        /// </summary>
        public void CommitNewValue () {
            if (HasNewValue) {
                m_oldValue = m_newValue;
                m_newValue = default (T);
                // The flags are replaced, not combined: only OldValue stays set, so Value returns
                // the committed value through m_oldValue.
                m_flags = BOPropFlag.OldValue;
            }
        }
        #endregion
    }
}
