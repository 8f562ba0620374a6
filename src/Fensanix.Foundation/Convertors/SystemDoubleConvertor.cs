/*
 * Converts between double and invariant-culture text. It also offers lenient coercions from
 * arbitrary objects that fall back to caller-given defaults or null, logging caught conversion
 * failures at debug level.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Convertors;

public class SystemDoubleConvertor : IConvertor
{
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public Type ObjectType => typeof(double);

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNullOrEmpty(stringRepresentation, "stringRepresentation");
        return double.Parse(stringRepresentation, CultureInfo.InvariantCulture);
    }

    public string ConvertObjectToString(object obj)
    {
        Validate.IsNotNull(obj, "obj");
        Validate.IsOfType(obj, "obj", typeof(double));
        // The custom format writes up to 19 decimals with no exponent and no trailing zeros, for
        // example 2.50 gives "2.5" and 3.0 gives "3".
        return ((double)obj).ToString("0.###################", CultureInfo.InvariantCulture);
    }

    public static double ObjectToDouble(object o, double defaultIfEmpty, double defaultIfError)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return defaultIfEmpty;
        }
        try
        {
            return Convert.ToDouble(o);
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        try
        {
            if (double.TryParse(o.ToString(), out double result))
            {
                return result;
            }
        }
        catch (Exception ex2)
        {
            s_log.DebugFormat("Exception: {0}", ex2.ToString());
        }
        return defaultIfError;
    }

    public static double ObjectToDouble(object o, double defaultIfEmpty, double defaultIfError, IFormatProvider fmtProv)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return defaultIfEmpty;
        }
        try
        {
            if (o is double)
            {
                return (double)o;
            }
            // NumberStyles.Float allows sign, decimal point and exponent but no group separators,
            // so with an invariant provider "1,234.5" gives defaultIfError.
            if (double.TryParse(o.ToString(), NumberStyles.Float, fmtProv, out double result))
            {
                return result;
            }
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        return defaultIfError;
    }

    public static double? ObjectToDoubleOrNull(object o)
    {
        if (o == null || o == DBNull.Value || string.IsNullOrEmpty(o.ToString()))
        {
            return null;
        }
        try
        {
            return Convert.ToDouble(o);
        }
        catch (Exception ex)
        {
            s_log.DebugFormat("Exception: {0}", ex.ToString());
        }
        return null;
    }
}
