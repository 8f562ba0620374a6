/*
 * Represents a call as a named message with an ordered list of typed parameters.
 * FromInterfaceMethod takes the name "Namespace.IType.Method" from an interface method and adds
 * one parameter per method parameter, in declared order and without values. ToString writes a
 * header line followed by each parameter on its own indented line.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Fensanix.Foundation.Messages
{
    [Serializable]
    public class Message
    {
        private string m_name;
        /// <summary>
        /// Created together with the message and exposed directly by Parameters, so callers fill it
        /// in place.
        /// </summary>
        private Collection<Parameter> m_parameters = new Collection<Parameter>();

        public Message( string name )
        {
            Validate.IsNotNullOrEmpty( name, "name" );

            m_name = name;
        }

        public static Message FromInterfaceMethod(Type interfaceType, string methodName)
        {
            Validate.IsInterface( interfaceType, "interfaceType" );
            Validate.IsNotNullOrEmpty( methodName, "methodName" );

            // A lookup by name alone finds only methods declared on this interface, not inherited
            // ones. It throws AmbiguousMatchException when the name is overloaded.
            MethodInfo methodInfo = interfaceType.GetMethod(methodName);
            Validate.IsNotNull( methodInfo, "methodInfo" );

            Message message = new Message(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", interfaceType.FullName, methodName));

            foreach (ParameterInfo parameterInfo in methodInfo.GetParameters())
            {
                Parameter parameter = new Parameter(parameterInfo.Name, parameterInfo.ParameterType);
                message.Parameters.Add( parameter );
            }
            return message;
        }

        public string Name { get { return m_name; } set { Validate.IsNotNullOrEmpty( value, "value" ); m_name = value; } }

        public Collection<Parameter> Parameters { get { return m_parameters; } }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // With one parameter the header is "Message 'M'; 1 parameter:"; with none it is
            // "Message 'M'; 0 parameters." and nothing follows.
            sb.AppendFormat(CultureInfo.InvariantCulture, "Message '{0}'; {1} parameter{2}{3}", m_name, m_parameters.Count, m_parameters.Count == 1 ? "" : "s",
                            m_parameters.Count == 0 ? "." : ":");

            foreach (Parameter p in m_parameters)
            {
                sb.Append(Environment.NewLine);
                sb.Append("    ");
                sb.Append( p );
            }

            return sb.ToString();
        }
    }
}
