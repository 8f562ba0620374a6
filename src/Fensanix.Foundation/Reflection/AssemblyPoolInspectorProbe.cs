/*
 * A MarshalByRefObject that the assembly pool inspector creates inside its own AppDomain through
 * CreateInstanceAndUnwrap, so each call from the host domain goes through a proxy and runs here,
 * with assemblies loaded into the pool domain. Both query methods first resolve the type through
 * ReflectionHelper.FindTypeWithFullName, which loads the named assembly into this domain if
 * needed. One method then collects attribute-marked properties, and the other builds a Message for
 * an interface method. A type that cannot be found, or an input that fails the checks, gives a
 * null return rather than an exception.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using System;
using System.Reflection;

namespace Fensanix.Foundation.Reflection
{
    /// <summary>
    /// MarshalByRefObject hosting AssemblyPoolInspector's remote part--the entity probing for desired information in 
    /// loaded assemblies.
    /// </summary>
    internal class AssemblyPoolInspectorProbe : MarshalByRefObject
    {
        #region Logging
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AssemblyPoolInspectorProbe()
        {
            s_log.DebugFormat(".ctor -- Type = {0}", this.GetType().AssemblyQualifiedName);
        }
        #endregion

        #region Interface 
        /// <summary>
        /// Overriden and invoked by distributed environment
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Lease never expires (we return immediately, no KeepAlive request, etc...)
            return null;
        }

        /// <summary>
        /// Builds a name-to-type map of the public properties that carry the requested attribute;
        /// for example a type with properties A (marked) and B (unmarked) yields {A: typeof(A's
        /// property type)}.
        /// </summary>
        public TordeniaDictionary<string, Type> GetPropertiesWithAttribute(string assemblyFullName, string typeFullName, string attributeFullName)
        {
            Validate.IsNotNullOrEmpty(assemblyFullName, "assemblyFullName");
            Validate.IsNotNullOrEmpty(typeFullName, "typeFullName");
            Validate.IsNotNullOrEmpty(attributeFullName, "attributeFullName");

            s_log.DebugFormat("GetPropertiesWithAttribute -- assemblyFullName = {0}; typeFullName = {1}; attributeFullName = {2}",
                              assemblyFullName,
                              typeFullName,
                              attributeFullName);

            Type type = ReflectionHelper.FindTypeWithFullName(assemblyFullName, typeFullName);
            if (type == null)
            {
                s_log.Warn("GetPropertiesWithAttribute -- Failed to find type, returning null");
                return null;
            }

            TordeniaDictionary<string, Type> result = new TordeniaDictionary<string, Type>();
            // The parameterless overload returns public properties only, both instance and static;
            // non-public properties are never inspected.
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Retrieve custom attributes
                object[] attributes = property.GetCustomAttributes(false);
                bool foundAttribute = false;
                foreach (object attribute in attributes)
                {
                    // The attribute is matched by full-name string, not by Type identity, so the
                    // attribute type itself need not be resolvable from the caller's domain.
                    if (attribute.GetType().FullName == attributeFullName)
                        foundAttribute = true;
                }

                // Skip if not found
                if (!foundAttribute)
                {
                    s_log.DebugFormat("GetPropertiesWithAttribute -- Property '{0}' not marked with requested atribute => skipping", property.Name);
                }
                else
                {
                    // Found
                    result.Add(property.Name, property.PropertyType);
                    s_log.DebugFormat("GetPropertiesWithAttribute -- Added property '{0}', type is '{1}'", property.Name, property.PropertyType);
                }
            }
            s_log.DebugFormat("GetPropertiesWithAttribute -- Done -- {0} properties found", result.Count);
            return result;
        }

        /// <summary>
        /// Returns a Message only when the type exists, is an interface and exposes a method with
        /// that name; otherwise null.
        /// </summary>
        public Message CreateMessageForInterface(string assemblyFullName, string interfaceFullName, string methodName)
        {
            Validate.IsNotNullOrEmpty(assemblyFullName, "assemblyFullName");
            Validate.IsNotNullOrEmpty(interfaceFullName, "interfaceFullName");
            Validate.IsNotNullOrEmpty(methodName, "methodName");

            s_log.DebugFormat("CreateMessageForInterface -- assemblyFullName = {0}; interfaceFullName = {1}; methodName = {2}",
                              assemblyFullName,
                              interfaceFullName,
                              methodName);

            Type type = ReflectionHelper.FindTypeWithFullName(assemblyFullName, interfaceFullName);
            if (type == null)
            {
                s_log.Warn("GetPropertiesWithAttribute -- Failed to find type, returning null");
                return null;
            }

            if (!type.IsInterface)
            {
                s_log.Warn("GetPropertiesWithAttribute -- Specified type is not an interface, returning null");
                return null;
            }

            // GetMethod on an interface type sees only that interface's own members, so a method
            // inherited from a base interface gives null here; several overloads with this name
            // make it throw AmbiguousMatchException to the caller.
            if (type.GetMethod(methodName) == null)
            {
                s_log.Warn("GetPropertiesWithAttribute -- Specified method is not defined on the interface, returning null");
                return null;
            }
            return Message.FromInterfaceMethod(type, methodName);
        }
        #endregion
    }
}
