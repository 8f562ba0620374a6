/*
 * Pass-through convertor for string values, in which null stays null in both directions.
 */
using System;

namespace Fensanix.Foundation.Convertors;

public class SystemStringConvertor : IConvertor
{
    public Type ObjectType => typeof(string);

    public object ConvertStringToObject(string stringRepresentation)
    {
        return stringRepresentation;
    }

    public string ConvertObjectToString(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        Validate.IsOfType(obj, "obj", typeof(string));
        return (string)obj;
    }

    public static string ObjectToStringOrNull(object o)
    {
        if (o == null || o == DBNull.Value)
        {
            return null;
        }
        // Non-string objects such as a boxed int still meet the type check and cast, so they are
        // not turned into text.
        return new SystemStringConvertor().ConvertObjectToString(o);
    }
}
