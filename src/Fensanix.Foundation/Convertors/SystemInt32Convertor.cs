/*
 * Converts between int and invariant-culture text. It also offers lenient coercions from arbitrary
 * objects to int or int?, where empty input and conversion failures map to defaults or null and
 * failures are logged at debug level. The extension class forwards to these static coercions.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Convertors;

public class SystemInt32Convertor : IConvertor
{
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public Type ObjectType => typeof(int);

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");
        return int.Parse(stringRepresentation, CultureInfo.InvariantCulture);
    }

    public string ConvertObjectToString(object obj)
    {
        Validate.IsNotNull(obj, "obj");
        Validate.IsOfType(obj.GetType(), "obj", typeof(int), typeof(Enum));
        // The unboxing cast also accepts an enum whose underlying type is int and writes its
        // numeric value; enums of other underlying types fail here.
        return ((int)obj).ToString(CultureInfo.InvariantCulture);
    }

    public static int ObjectToInt(object o, int DefaultIfEmpty, int DefaultIfError)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return DefaultIfEmpty;
        }
        try
        {
            // Convert.ToInt32 rounds fractions to the nearest even integer, for example 2.5 gives
            // 2 and 3.5 gives 4. Text must be a whole number in the current culture, so "2.5"
            // gives DefaultIfError, as does overflow.
            return Convert.ToInt32(o);
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        return DefaultIfError;
    }

    /// <summary>
    /// The value as an int; defaultValue when it is empty or no number.
    /// </summary>
    public static int ObjectToInt(object o, int defaultValue = 0)
    {
        return ObjectToInt(o, defaultValue, defaultValue);
    }

    public static int? ObjectToIntOrNull(object o)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return null;
        }
        try
        {
            return Convert.ToInt32(o);
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        return null;
    }

    public static int? ObjectToIntOrNull(object o, int altNullValue)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return null;
        }
        try
        {
            int num = Convert.ToInt32(o);
            // A value equal to altNullValue counts as missing, for example with altNullValue -1 an
            // input of -1 gives null.
            return num == altNullValue ? null : num;
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        return null;
    }
}

/// <summary>
/// <see cref="SystemInt32Convertor"/> conversions as extension methods.
/// </summary>
public static class SystemInt32ConvertorExtensions
{
    /// <summary>
    /// As an extension it can be called on a null reference, which yields defaultValue.
    /// </summary>
    public static int ObjectToInt(this object o, int defaultValue)
    {
        return SystemInt32Convertor.ObjectToInt(o, defaultValue, defaultValue);
    }

    public static int? ObjectToIntOrNull(this object o)
    {
        return SystemInt32Convertor.ObjectToIntOrNull(o);
    }
}
