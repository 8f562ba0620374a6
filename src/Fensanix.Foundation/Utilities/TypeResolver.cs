using System;
using System.Reflection;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Resolves a type from its (assembly qualified) name. Besides what Type.GetType finds, it finds
    /// types of assemblies already loaded in the application domain (also those loaded from a file
    /// or of another version than the name gives).
    /// </summary>
    public static class TypeResolver
    {
        /// <summary>
        /// The type, or null when it cannot be found.
        /// </summary>
        public static Type GetType(string typeName)
        {
            return GetType(typeName, false);
        }

        /// <summary>
        /// The type; when it cannot be found, null, or a TypeLoadException if throwOnError is set.
        /// </summary>
        public static Type GetType(string typeName, bool throwOnError)
        {
            Validate.IsNotNullOrEmpty(typeName, "typeName");

            Type type = Type.GetType(typeName, false);
            if (type != null)
            {
                return type;
            }

            // "Namespace.Type, Assembly, Version=..." -> type name and simple assembly name. A
            // generic type name holds commas inside brackets, so the split is after the last ']'.
            int bracket = typeName.LastIndexOf(']');
            int comma = typeName.IndexOf(',', bracket < 0 ? 0 : bracket);
            string fullName = (comma < 0 ? typeName : typeName.Substring(0, comma)).Trim();
            string assemblyName = null;
            if (comma >= 0)
            {
                string rest = typeName.Substring(comma + 1);
                int nextComma = rest.IndexOf(',');
                assemblyName = (nextComma < 0 ? rest : rest.Substring(0, nextComma)).Trim();
            }

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assemblyName != null && !string.Equals(assembly.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                type = assembly.GetType(fullName, false);
                if (type != null)
                {
                    return type;
                }
            }

            if (throwOnError)
            {
                throw new TypeLoadException(string.Format("Type '{0}' could not be found.", typeName));
            }
            return null;
        }
    }
}
