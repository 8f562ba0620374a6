/*
 * Converts between bool and text: the instance methods read and write a single flag string, and
 * ObjectToBool coerces arbitrary objects, such as database values, with a fallback default.
 */
using System;

namespace Fensanix.Foundation.Convertors;

public class SystemBooleanConvertor : IConvertor
{
    public Type ObjectType => typeof(bool);

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");
        // Only "n", "0" and "false", in any case, read as false; all other non-empty text, such as
        // "no", reads as true.
        if (stringRepresentation.ToLower() == "n" || stringRepresentation.ToLower() == "0" || stringRepresentation.ToLower() == "false")
        {
            return false;
        }
        return true;
    }

    public string ConvertObjectToString(object obj)
    {
        Validate.IsNotNull(obj, "obj");
        Validate.IsOfType(obj, "obj", typeof(bool));
        return ((bool)obj).ToString();
    }

    public static bool ObjectToBool(object o, bool smart, bool defaultIfEmptyOrError)
    {
        if (o == null || o == DBNull.Value)
        {
            return defaultIfEmptyOrError;
        }
        if (o is bool)
        {
            return (bool)o;
        }
        string text = o.ToString();
        if (string.IsNullOrEmpty(text))
        {
            return defaultIfEmptyOrError;
        }
        // In smart mode the first letter decides, so "yes" and "ja" give true and "nein" gives
        // false. Other text counts only as a whole integer, which is true unless it is 0.
        if (smart)
        {
            switch (text[0])
            {
                case 'Y':
                case 'y':
                case 'J':
                case 'j':
                case 'T':
                case 't':
                case 'O':
                case 'o':
                    return true;
                case 'N':
                case 'n':
                case 'F':
                case 'f':
                    return false;
                default:
                    if (int.TryParse(text, out int result))
                    {
                        return result != 0;
                    }
                    break;
            }
        }
        bool result2;
        // Non-smart calls and unmatched smart text end here; only "true" or "false" in any case
        // parse, so a non-smart "1" gives the default.
        return bool.TryParse(text, out result2) ? result2 : defaultIfEmptyOrError;
    }
}
