using System;

namespace Fensanix.Foundation.Data {

    /// <summary>
    /// Holds information about a data column that is expected.
    /// </summary>
    [Serializable]
    public class ColumnDefinition {
        private string m_name;
        private Type[] m_types;

        /// <summary>
        /// Parameterless constructor, which serialization may need; it leaves Name and Types null.
        /// </summary>
        public ColumnDefinition () {
        }

        /// <summary>
        /// Shortcut for a column that allows exactly one type.
        /// </summary>
        public ColumnDefinition (string name, Type type) {
            Validate.IsNotNullOrEmpty (name, "name");
            Validate.IsNotNull (type, "type");

            m_name = name;
            m_types = new Type[] { type };
        }

        public ColumnDefinition (string name, Type[] types) {
            Validate.IsNotNullOrEmpty (name, "name");
            Validate.IsNotNull (types, "types");

            m_name = name;
            // The array is kept as passed, so changing it afterwards changes the allowed types.
            m_types = types;
        }

        /// <summary>
        /// Name of the column WITHOUT table prefix.
        /// </summary>
        public string Name {
            get { return m_name; }
            // Assignments are ignored; only the constructors set the name.
            set { }
        }

        /// <summary>
        /// Types that this column is allowed to have.
        /// </summary>
        public Type[] Types {
            get { return m_types; }
            set { }
        }
    }
}
