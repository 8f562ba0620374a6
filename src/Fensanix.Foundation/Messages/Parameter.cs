using System;
using System.Globalization;

namespace Fensanix.Foundation.Messages
{
    /// <summary>
    /// One named argument of a <see cref="Message"/>: its name, its declared type and its value.
    /// </summary>
    [Serializable]
    public class Parameter
    {
        private string m_name;
        private Type m_type;
        private object m_value;

        /// <summary>
        /// A parameter of the given type, with no value set yet.
        /// </summary>
        public Parameter( string name, Type type )
        {
            Validate.IsNotNullOrEmpty( name, "name" );
            Validate.IsNotNull( type, "type" );

            m_name = name;
            m_type = type;
        }

        /// <summary>
        /// A parameter holding the given value; its type is the value's type (object for null).
        /// </summary>
        public Parameter( string name, object value )
            : this( name, value == null ? typeof( object ) : value.GetType() )
        {
            m_value = value;
        }

        public string Name { get { return m_name; } }

        public Type Type { get { return m_type; } }

        public object Value { get { return m_value; } set { m_value = value; } }

        public override string ToString()
        {
            return string.Format( CultureInfo.InvariantCulture, "{0} ({1}) = {2}", m_name, m_type.FullName, m_value ?? "null" );
        }
    }
}
