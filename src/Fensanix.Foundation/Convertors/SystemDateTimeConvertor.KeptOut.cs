/*
 * Converts between DateTime and invariant-culture text. ObjectToDateTimeOrNull coerces arbitrary
 * objects by trying several layouts in turn, returning null for empty input and, unless
 * throwOnError is set, for unparsable input.
 */
using System;
using System.Globalization;

namespace Fensanix.Foundation.Convertors;

public class SystemDateTimeConvertor : IConvertor
{
    public Type ObjectType => typeof(DateTime);

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");
        return DateTime.Parse(stringRepresentation, CultureInfo.InvariantCulture);
    }

    public string ConvertObjectToString(object obj)
    {
        Validate.IsNotNull(obj, "obj");
        Validate.IsOfType(obj, "obj", typeof(DateTime));
        return ((DateTime)obj).ToString(CultureInfo.InvariantCulture);
    }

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
            string text = o.ToString();
            // This first attempt uses the current culture; only text it rejects reaches the fixed
            // yyyyMMdd and yyyy-MM-dd layouts below.
            if (DateTime.TryParse(text, out DateTime result))
            {
                return result;
            }
            // Eight characters are read as yyyyMMdd; non-digits or an out-of-range month or day
            // throw and land in the catch.
            if (text.Length == 8)
            {
                return new DateTime(Convert.ToInt32(text.Substring(0, 4)), Convert.ToInt32(text.Substring(4, 2)), Convert.ToInt32(text.Substring(6, 2)));
            }
            if (text.Length == 10 && text[4] == '-' && text[7] == '-')
            {
                return new DateTime(Convert.ToInt32(text.Substring(0, 4)), Convert.ToInt32(text.Substring(5, 2)), Convert.ToInt32(text.Substring(8, 2)));
            }
            // Last resort: it throws for unparsable text, so the catch decides between rethrowing
            // and returning null.
            return DateTime.Parse(text);
        }
        catch
        {
            if (throwOnError)
            {
                throw;
            }
        }
        return null;
    }
}
