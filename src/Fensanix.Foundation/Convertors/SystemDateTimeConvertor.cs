#region Usings

using System;
using System.Globalization;

#endregion

namespace Fensanix.Foundation.Convertors
{
        /// <summary>
        /// Converts the string representation of a DateTime to a DateTime
        /// and vice versa. It uses InvariantCulture (Format, Hour, Year, Number separators etc)
        /// </summary>
        public class SystemDateTimeConvertor : IConvertor
        {
                #region IConvertor Members

                /// <summary>
                /// Returns the System.Type being handled by this convertor
                /// </summary>
                public Type ObjectType
                {
                        get { return typeof(DateTime); }
                }

                /// <summary>
                /// Converts the given string into a new DateTime
                /// </summary>
                /// <param name="stringRepresentation"></param>
                /// <returns></returns>
                public object ConvertStringToObject(string stringRepresentation)
                {
                        Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");
                        return DateTime.Parse(stringRepresentation, CultureInfo.InvariantCulture);
                }

                /// <summary>
                /// Converts the given datetime into a string representation
                /// </summary>
                /// <param name="obj"></param>
                /// <returns></returns>
                public string ConvertObjectToString(object obj)
                {
                        Validate.IsNotNull(obj, "obj");
                        Validate.IsOfType(obj, "obj", typeof(DateTime));

                        return ((DateTime)obj).ToString(CultureInfo.InvariantCulture);
                }

                #endregion

                /// <summary>
                /// Converts an object to DateTime?.
                /// </summary>
                /// <param name="o">The object to convert</param>
                /// <returns>null if NullOrDBNull or conversion error</returns>
                /// <param name="throwOnError">If true, it will re-throw the exception resulting from conversion error</param>
                public static DateTime? ObjectToDateTimeOrNull(object o, bool throwOnError)
                {
                        if (o == null || o == DBNull.Value)
                        {
                                return null;
                        }
                        try
                        {
                                if (o is DateTime)
                                {
                                        return (DateTime)o;
                                }

                                string s = o.ToString();

                                DateTime d;
                                if (DateTime.TryParse(s, out d))
                                {
                                        return d;
                                }

                                if (s.Length == 8)
                                {
                                        return new DateTime(
                                                Convert.ToInt32(s.Substring(0, 4)),
                                                Convert.ToInt32(s.Substring(4, 2)),
                                                Convert.ToInt32(s.Substring(6, 2)));
                                }

                                if (s.Length == 10 && s[4] == '-' && s[7] == '-')
                                {
                                        return new DateTime(
                                                Convert.ToInt32(s.Substring(0, 4)),
                                                Convert.ToInt32(s.Substring(5, 2)),
                                                Convert.ToInt32(s.Substring(8, 2)));
                                }
                                return DateTime.Parse(s);
                        }
                        catch
                        {
                                if (throwOnError)
                                {
                                        throw;
                                }
                                return null;
                        }
                }
        }
}
