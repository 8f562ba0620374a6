using System;
using System.Collections.Generic;
using System.Reflection;

namespace Fensanix.Foundation.Wwf.Sbo.Utilities
{
	/// <summary>
	/// Helper class for reflection.
	/// </summary>
	public static class ReflectionHelper
	{
		/// <summary>
		/// Finds the method info.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="methodName">Name of the method.</param>
		public static MethodInfo FindMethodInfo(Type type, string methodName)
		{
			Validate.IsNotNull(type, "type");
			Validate.IsNotNullOrEmpty(methodName, "methodName");

			// Only public methods are searched, both instance and static, including inherited
			// ones.
			MethodInfo[] methodInfos = type.GetMethods();
			if (methodInfos.Length == 0)
			{
				// Returns null both when the type has no public methods and when none matches the
				// name.
				return null;
			}

			List<MethodInfo> mis = new List<MethodInfo>();
			foreach (MethodInfo mi in methodInfos)
			{
				if (mi.Name == methodName)
				{
					mis.Add(mi);
				}
			}

			// Get signature with the minimum number of the parameters
			MethodInfo method = null;
			// Among overloads with the same name, the one with the fewest parameters wins; on a
			// tie the first one found is kept, because the comparison is strict.
			foreach (MethodInfo mi in mis)
			{
				if (method == null)
				{
					method = mi;
				}
				else
				{
					// make sure, that we will get a current value with the minimal number of the parameters
					if (method.GetParameters().Length > mi.GetParameters().Length)
					{
						method = mi;
					}
				}
			}

			return method;
		}
	}
}
