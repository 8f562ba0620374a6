using System;

namespace Fensanix.Foundation.Convertors
{
    /// <summary>
    /// Converts from/to System.Boolean
    /// </summary>
    public class SystemBooleanConvertor : IConvertor
    {
        #region IConvertor Members

        /// <summary>
        /// Returns the System.Type being handled by this convertor
        /// </summary>
        public Type ObjectType
        {
            get { return typeof (bool); }
        }

        /// <summary>
        /// Returns false for "n", "0" or "false" (case-insensitive), otherwise true
        /// </summary>
        /// <param name="stringRepresentation"></param>
        /// <returns></returns>
        public object ConvertStringToObject(string stringRepresentation)
        {
            Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");

            if (stringRepresentation.ToLower() == "n" || stringRepresentation.ToLower() == "0" ||
                stringRepresentation.ToLower() == "false")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Produces a string with either "True" or "False"
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string ConvertObjectToString(object obj)
        {
            Validate.IsNotNull(obj, "obj");
            Validate.IsOfType(obj, "obj", typeof (bool));

            return ((bool) obj).ToString();
        }

        #endregion

        /// <summary>
        ///   Converts an object to a boolean value
        /// </summary>
        /// <param name="o"> Object to convert </param>
        /// <param name="smart">
        ///   <see langword="true" />
        ///   to enable conversions mimicking SBO behaviour;
        ///   <see langword="false" />
        ///   to use standard native .NET conversions.
        /// </param>
        /// <param name="defaultIfEmptyOrError"> Return value in case of default argument ;or conversion error </param>
        public static bool ObjectToBool(object o, bool smart, bool defaultIfEmptyOrError)
        {
            if (o == null || o == DBNull.Value)
            {
                return defaultIfEmptyOrError;
            }

            if (o is bool)
            {
                return (bool) o;
            }

            var s = o.ToString();

            if (string.IsNullOrEmpty(s))
            {
                return defaultIfEmptyOrError;
            }

            bool result;

            if (smart)
            {
                switch (s[0])
                {
                    case 'f':
                    case 'F':
                    case 'n':
                    case 'N':
                        return false;

                    case 't':
                    case 'T':
                    case 'y':
                    case 'Y':
                    case 'j':
                    case 'J':
                    case 'o':
                    case 'O':
                        return true;

                    default:
                        {
                            int i;
                            if (int.TryParse(s, out i))
                            {
                                return i != 0;
                            }
                            break;
                        }
                }
            }

            if (!bool.TryParse(s, out result))
            {
                return defaultIfEmptyOrError;
            }

            return result;
        }
    }
}
