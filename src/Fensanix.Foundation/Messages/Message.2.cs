using System;
using System.Text;
using Fensanix.Foundation.Collections;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Fensanix.Foundation.Messages
{
    /// <summary>
    /// Represents a message - i.e., an object that encapsulates something that someone
    /// wants to send to something else - e.g., a command, an event.
    /// </summary>
    [Serializable]
    public class Message
    {
        #region Fields

        string m_name;
        /// <summary>
        /// The list is created when the message is, so Parameters is never null. Callers add to it
        /// in place because it has no setter.
        /// </summary>
        Collection<Parameter> m_parameters = new Collection<Parameter>();

        #endregion

        #region \[Constructors\]

        //-========================================================================
        public Message( string name )
        //-========================================================================
        {
            Validate.IsNotNullOrEmpty( name, "name" );
            m_name = name;
        }

        #endregion

        #region \[Standard Factory Methods\]
        //----------------------------------------------------------------------------------------

        /// <summary>
        /// Builds the message that the server can use to call the specified method
        /// via <see cref="IMessageSink"/> on the specified interface.
        /// </summary>
        /// <param name="interfaceType">Type of the interface on which the method will be called</param>
        /// <param name="methodName">The name of the method</param>
        /// <returns>
        /// The <see cref="Message"/> object representing the specified method call.
        /// </returns>
        //-========================================================================
        public static Message FromInterfaceMethod( Type interfaceType, string methodName )
        //-========================================================================
        {
            // Throws rather than returning null, unlike
            // AssemblyPoolInspectorProbe.CreateMessageForInterface, which checks these conditions
            // first.
            Validate.IsInterface( interfaceType, "interfaceType" );
            Validate.IsNotNullOrEmpty( methodName, "methodName" );

            // Lookup by name alone throws on overloaded methods, and a missing method fails the
            // validation below.
            System.Reflection.MethodInfo methodInfo = interfaceType.GetMethod( methodName );
            Validate.IsNotNull( methodInfo, "methodInfo" );

            // InvariantCulture keeps the name the same whatever the thread's culture, so sender
            // and receiver agree on it.
            Message result = new Message( string.Format( CultureInfo.InvariantCulture, 
                                                          "{0}.{1}",
                                                          interfaceType.FullName,
                                                          methodName ) );
            foreach ( System.Reflection.ParameterInfo methodParameterInfo in methodInfo.GetParameters() )
            {
                // Parameters take the order of the method's signature and have no value set, ready
                // to be filled in by whoever sends the message.
                Parameter parameter = new Parameter( methodParameterInfo.Name,
                                                     methodParameterInfo.ParameterType );

                result.Parameters.Add( parameter );
            }
            return result;
        }
        
        #endregion

        #region \[Public\]

        public string Name
        {
            get { return m_name; }
            set 
            { 
                // Name may be changed later but is held to the same non-empty rule as in the
                // constructor.
                Validate.IsNotNullOrEmpty( value, "value" );
                m_name = value; 
            }
        }

        public Collection<Parameter> Parameters
        {
            get { return m_parameters; }
        }

        //----------------------------------------------------------------------------------------
        public override string ToString()
        //----------------------------------------------------------------------------------------
        {
            StringBuilder result = new StringBuilder();
            // Example: two parameters give "Message 'X'; 2 parameters:" and none gives "Message
            // 'X'; 0 parameters."
            result.AppendFormat( CultureInfo.InvariantCulture,
                                 "Message '{0}'; {1} parameter{2}{3}",
                                 m_name,
                                 m_parameters.Count,
                                 m_parameters.Count == 1 ? "" : "s",
                                 m_parameters.Count == 0 ? "." : ":" );

            foreach ( Parameter p in m_parameters )
            {
                result.Append( Environment.NewLine );
                result.Append( "    " );
                result.Append( p );
            }

            return result.ToString();
        }
        
        #endregion

    } // class Message
}
