using System;

namespace Fensanix.Foundation.Convertors
{
    /// <summary>
    /// This class converts strings to strings , compatible with the new Import API;
    /// </summary>
    public class SystemStringConvertor : IConvertor
    {
        #region IConvertor Members

        /// <summary>
        /// Returns the System.Type being handled by this convertor
        /// </summary>
        public Type ObjectType
        {
            get { return typeof (string); }
        }

        /// <summary>
        /// Returns the string that was sent to it
        /// </summary>
        /// <param name="stringRepresentation"></param>
        /// <returns></returns>
        public object ConvertStringToObject(string stringRepresentation)
        {
            return stringRepresentation;
        }

        /// <summary>
        /// Returns the string that was sent to it
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string ConvertObjectToString(object obj)
        {
            if (obj == null)
            {
                return null;
            }

            Validate.IsOfType(obj, "obj", typeof (string));

            return (string) obj;
        }

        #endregion
        
        /// <summary>
        ///   Converts an object to a string value.
        /// </summary>
        /// <param name="o"> Object to convert </param>
        public static string ObjectToStringOrNull(object o)
        {
            if (o == null || o == DBNull.Value)
            {
                return null;
            }
            return new SystemStringConvertor().ConvertObjectToString(o);
        }
    }
}
