/*
 * Answers two reflection queries about a type given by assembly and type full names: which of its
 * properties carry an attribute with a given full name, and which Message describes a call to an
 * interface method. The class derives from MarshalByRefObject and its lifetime service returns
 * null, so it can be called through a remoting proxy from another application domain without its
 * lease expiring. Both methods check their string arguments, resolve the type through
 * ReflectionHelper.FindTypeWithFullName, and return null after a warning when the type or member
 * cannot be used.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;

namespace Fensanix.Foundation.Reflection
{
    internal class AssemblyPoolInspectorProbe : MarshalByRefObject
    {
        #region Fields

        static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        #endregion

        #region \[Constructors\]

        //-========================================================================
        public AssemblyPoolInspectorProbe()
        //-========================================================================
        {
            s_log.DebugFormat( ".ctor -- Type = {0}",
                               GetType().AssemblyQualifiedName );
        }

        #endregion

        #region Public -- Overrides

        //-========================================================================
        public override object InitializeLifetimeService()
        //-========================================================================
        {
            // Let this object live forever
            return null;
        }

        #endregion

        #region  Public

        //-========================================================================
        public TordeniaDictionary<string,Type> GetPropertiesWithAttribute( string assemblyFullName, string typeFullName, string attributeFullName )
        //-========================================================================
        {
            Validate.IsNotNullOrEmpty( assemblyFullName, "assemblyFullName" );
            Validate.IsNotNullOrEmpty( typeFullName, "typeFullName" );
            Validate.IsNotNullOrEmpty( attributeFullName, "attributeFullName" );

            s_log.DebugFormat( "GetPropertiesWithAttribute -- assemblyFullName = {0}; typeFullName = {1}; attributeFullName = {2}",
                               assemblyFullName,
                               typeFullName,
                               attributeFullName );

            // A null type means the assembly or type was not found; returning null instead of an
            // empty dictionary lets the caller tell "not found" apart from "no matching
            // properties".
            Type t = ReflectionHelper.FindTypeWithFullName( assemblyFullName, typeFullName );
            if ( t == null )
            {
                s_log.Warn( "GetPropertiesWithAttribute -- Failed to find type, returning null" );
                return null;
            }
            TordeniaDictionary<string,Type> res = new TordeniaDictionary<string, Type>();
            
            // GetProperties returns public properties only, both instance and static.
            PropertyInfo[] props = t.GetProperties();
            foreach ( PropertyInfo prop in props )
            {
                object[] attributes = prop.GetCustomAttributes( false );
                Boolean found = false;
                foreach ( object attrib in attributes )
                {
                    // Attributes are matched by full name string rather than by Type, so a copy of
                    // the attribute type loaded separately under the same full name still matches.
                    // The loop keeps going after a match; found only records that at least one
                    // attribute matched.
                    if ( attrib.GetType().FullName == attributeFullName )
                    {
                        found = true;
                    }
                }
                if ( !found )
                {
                    s_log.DebugFormat( "GetPropertiesWithAttribute -- Property '{0}' not marked with requested atribute => skipping",
                                       prop.Name );
                    continue;
                }
                // Each matching property name maps to its declared type; a marked property Count
                // of type int gives Count mapped to System.Int32.
                res.Add( prop.Name, prop.PropertyType );
                s_log.DebugFormat( "GetPropertiesWithAttribute -- Added property '{0}', type is '{1}'",
                                   prop.Name,
                                   prop.PropertyType );
            }

            s_log.DebugFormat( "GetPropertiesWithAttribute -- Done -- {0} properties found", res.Count );
            return res;
        }

        //-========================================================================
        public Message CreateMessageForInterface( string assemblyFullName, string interfaceFullName, string methodName )
        //-========================================================================
        {
            Validate.IsNotNullOrEmpty( assemblyFullName, "assemblyFullName" );
            Validate.IsNotNullOrEmpty( interfaceFullName, "interfaceFullName" );
            Validate.IsNotNullOrEmpty( methodName, "methodName" );

            s_log.DebugFormat( "CreateMessageForInterface -- assemblyFullName = {0}; interfaceFullName = {1}; methodName = {2}",
                               assemblyFullName,
                               interfaceFullName,
                               methodName );

            // These three checks repeat the conditions Message.FromInterfaceMethod validates, so a
            // missing type, a type that is not an interface or an unknown method name gives a
            // logged warning and null instead of reaching those Validate calls.
            Type t = ReflectionHelper.FindTypeWithFullName( assemblyFullName, interfaceFullName );
            if ( t == null )
            {
                s_log.Warn( "GetPropertiesWithAttribute -- Failed to find type, returning null" );
                return null;
            }
            if ( !t.IsInterface )
            {
                s_log.Warn( "GetPropertiesWithAttribute -- Specified type is not an interface, returning null" );
                return null;
            }
            if ( t.GetMethod( methodName ) == null )
            {
                s_log.Warn( "GetPropertiesWithAttribute -- Specified method is not defined on the interface, returning null" );
                return null;
            }
            // The message is named "<interface full name>.<method>" and lists the method's
            // parameters with their names and types, without setting any values.
            return Message.FromInterfaceMethod( t, methodName );
        }

        #endregion

    }
}
