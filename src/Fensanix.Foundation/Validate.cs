/*
 * Provides argument checks that throw FensanixException carrying a FensanixError from the
 * FensanixErrors factories. Each factory is handed s_log, so the error is logged before the
 * exception is thrown. Most checks first require a non-empty parameterName, so a missing name
 * raises StringIsNullOrEmpty for "parameterName" before the real check runs. IsWithinLength is the
 * exception and throws ArgumentException instead.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation
{
    public class Validate
    {
        /// <summary>
        /// The logger is taken for the declaring type of the running method, which is Validate's
        /// static initializer, so all failures are logged under Validate.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        public static void IsNotNull(Object parameterToCheck, String parameterName)
        {
            // Calling IsNotNullOrEmpty here does not loop back, because that method never
            // validates its own name argument.
            IsNotNullOrEmpty(parameterName, "parameterName");

            if (parameterToCheck == null)
            {
                // For example, IsNotNull(null, "order") throws with an ObjectIsNull error whose
                // message parameter is "order".
                throw new FensanixException( FensanixErrors.ObjectIsNull(s_log, parameterName));
            }
            else
            {
                return;
            }
        }


        /// <summary>
        /// Null and "" both fail this check.
        /// </summary>
        public static void IsNotNullOrEmpty(String parameterToCheck, String parameterName)
        {
            if (String.IsNullOrEmpty(parameterToCheck))
            {
                throw new FensanixException( FensanixErrors.StringIsNullOrEmpty(s_log, parameterName));
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// A null collection and an empty one give different error codes: ObjectIsNull and
        /// ObjectHasUnexpectedValue.
        /// </summary>
        public static void IsNotNullOrEmpty<T>(ICollection<T> coll, String parameterName)
        {
            if (coll == null)
            {
                throw new FensanixException( FensanixErrors.ObjectIsNull(s_log, parameterName));
            }

            if (coll.Count == 0)
            {
                throw new FensanixException( FensanixErrors.ObjectHasUnexpectedValue(s_log, parameterName));
            }

            return;
        }

        public static void IsOfType( Type parameterToCheck, String parameterName, Type reference )
        {
            // Wraps the single reference into an array so the params overload does the work.
            Validate.IsOfType( parameterToCheck, parameterName, new Type[]{reference} );
        }

        public static void IsOfType(Type parameterToCheck, String parameterName, params Type[] references)
        {
            Validate.IsNotNull(parameterToCheck, "parameterToCheck");
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");
            // A null references array is reported under the name "reference".
            Validate.IsNotNull(references, "reference");

            // The check passes if any reference is assignable from the type. For example,
            // typeof(List<int>) checked against IList and string passes through IList. An empty
            // references array leaves this false, so it throws.
            bool isOfType = false;
            foreach (Type reference in references)
            {
                if (reference.IsAssignableFrom(parameterToCheck))
                {
                    isOfType = true;
                }
            }

            if (!isOfType)
            {
                // The error records the checked type itself as the unexpected type.
                throw new FensanixException( FensanixErrors.ObjectHasUnexpectedType(s_log, parameterName, parameterToCheck));
            }

            return;
        }

        /// <summary>
        /// Intended for types that don't derive from the owner/Base/Parent type 
        /// but just implement certain interfaces e.g. custom attributes
        /// We'll use the reference type, so if it is an interface then implemented by the object type
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="parameterName"></param>
        public static void IsOfType(Object obj, String parameterName, Type reference)
        {
            // IsInstanceOfType tests the runtime object, so an interface reference passes for any
            // object whose class implements it. A null object is reported as "objectToCheck".
            Validate.IsNotNull(obj, "objectToCheck");
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");
            Validate.IsNotNull(reference, "reference");

            if (!reference.IsInstanceOfType(obj))
            {
                // Reports the object's runtime type, not the reference type.
                throw new FensanixException( FensanixErrors.ObjectHasUnexpectedType(s_log, parameterName, obj.GetType()));
            }
            return;
        }

        public static void IsInterface(Type parameterToCheck, String parameterName)
        {
            Validate.IsNotNull(parameterToCheck, "parameterToCheck");
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");

            if (!parameterToCheck.IsInterface)
            {
                throw new FensanixException( FensanixErrors.TypeIsNotAnInterface(s_log, parameterName));
            }
            else
            {
                return;
            }
        }

        public static void IsEqual(int parameterToCheck, String parameterName, int reference)
       {
            Validate.IsNotNullOrEmpty( parameterName, "parameterName" );

           // IsEqual, IsGreater and IsLesser all throw ObjectHasUnexpectedValue, so the error code
           // does not tell which comparison failed.
           if (parameterToCheck != reference)
           {
               throw new FensanixException( FensanixErrors.ObjectHasUnexpectedValue(s_log, parameterName));
           }
           else
           {
               return;
           }
       }

        public static void IsGreater(int parameterToCheck, String parameterName, int reference)
        {
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");

            // The comparison is strict: IsGreater(5, "n", 5) throws, while 6 passes.
            if (parameterToCheck <= reference)
            {
                throw new FensanixException( FensanixErrors.ObjectHasUnexpectedValue(s_log, parameterName));
            }
            else
            {
                return;
            }
        }

        public static void IsLesser(int parameterToCheck, String parameterName, int reference)
        {
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");

            // Also strict: IsLesser(5, "n", 5) throws, while 4 passes.
            if (parameterToCheck >= reference)
            {
                throw new FensanixException( FensanixErrors.ObjectHasUnexpectedValue(s_log, parameterName));
            }
            else
            {
                return;
            }
        }
        
        public static void MatchesRegex( String parameterToCheck, String parameterName, String regularExpression )
        {
            // IgnorePatternWhitespace drops unescaped spaces in the pattern and treats # as the
            // start of a comment. Multiline lets ^ and $ match at line breaks, so ^\d+$ succeeds
            // on "abc\n123" because one line fits. An unanchored pattern may match anywhere in the
            // string.
            RegexOptions regexOptions = RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace;
            Regex regexInstance = new Regex(regularExpression, regexOptions);

            if (!regexInstance.Match(parameterToCheck).Success)
            {
                throw new FensanixException( FensanixErrors.StringHasInvalidFormat(s_log, parameterName));
            }
        }

        public static void IsGeneric(Type parameterToCheck, String parameterName)
        {
            Validate.IsNotNull(parameterToCheck, "parameterToCheck");
            Validate.IsNotNullOrEmpty(parameterName, "parameterName");

            // IsGenericType is true for both constructed and open generic types, such as List<int>
            // and List<>.
            if (!parameterToCheck.IsGenericType)
            {
                throw new FensanixException( FensanixErrors.TypeIsNotGeneric(s_log, parameterName));
            }
            else
            {
                return;
            }
        }

		public static void IsNotEmpty(Guid guid, String parameterName)
		{
			Validate.IsNotNull(guid, "Guid");
			Validate.IsNotNullOrEmpty(parameterName, "parameterName");

			// Only Guid.Empty is rejected; any other value passes.
			if (Guid.Empty == guid)
			{
				throw new FensanixException(FensanixErrors.GuidIsEmpty(s_log, parameterName));
			}
			else
			{
				return;
			}
		}
        /// <summary>
        /// Checks length constrains. If string is null, length check is passed.
        /// </summary>
        /// <param name="parameterValue">Value to check.</param>
        /// <param name="parameterName">Name of the parameter to check.</param>
        /// <param name="maxLength">Max allowed length.</param>
        /// <exception cref="ArgumentException">Thrown if checking fails.</exception>
        public static void IsWithinLength(String parameterValue, String parameterName, Int32 maxLength)
        {
            // A null value passes. This check throws ArgumentException, unlike the other checks,
            // which throw FensanixException.
            if(parameterValue != null && parameterValue.Length > maxLength)
            {
                // With maxLength 10, a string of length 10 passes and length 11 throws with the
                // message "Value exceeds length 10" and the given parameter name.
                throw new System.ArgumentException("Value exceeds length " + maxLength.ToString(), parameterName);    
            }
        }
	}
}
