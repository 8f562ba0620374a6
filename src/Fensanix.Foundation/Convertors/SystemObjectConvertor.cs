/*
 * Converts supported values to text and back by picking, on each call, the bool, DateTime, double,
 * int or string convertor from a TypeCode. Writing looks at the value itself. Reading needs
 * ObjectType to be set first, since a string alone does not say what to produce.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Convertors;

public class SystemObjectConvertor : IConvertor
{
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private Type m_objectType;

    public Type ObjectType
    {
        get
        {
            return m_objectType;
        }
        set
        {
            m_objectType = value;
        }
    }

    public string ConvertObjectToString(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        IConvertor convertor = null;
        // GetTypeCode reports an enum by its underlying type, so an int-based enum goes through
        // the int convertor and comes out as its number.
        switch (Type.GetTypeCode(obj.GetType()))
        {
            case TypeCode.Boolean:
                convertor = new SystemBooleanConvertor();
                break;
            case TypeCode.DateTime:
                convertor = new SystemDateTimeConvertor();
                break;
            case TypeCode.Double:
                convertor = new SystemDoubleConvertor();
                break;
            case TypeCode.Int32:
                convertor = new SystemInt32Convertor();
                break;
            case TypeCode.String:
                convertor = new SystemStringConvertor();
                break;
            // Other types, such as decimal or long, are written with their own ToString after a
            // warning instead of failing.
            default:
                s_log.WarnFormat("The type '{0}' of the object has no convertor!. The default to string is used.", obj.GetType());
                return obj.ToString();
        }
        return convertor.ConvertObjectToString(obj);
    }

    public object ConvertStringToObject(string stringRepresentation)
    {
        Validate.IsNotNull(m_objectType, "ObjecType");
        IConvertor convertor = null;
        // Nullable types have TypeCode Object, so an ObjectType of int? falls to the default case
        // and throws like any unsupported type.
        switch (Type.GetTypeCode(m_objectType))
        {
            case TypeCode.Boolean:
                convertor = new SystemBooleanConvertor();
                break;
            case TypeCode.DateTime:
                convertor = new SystemDateTimeConvertor();
                break;
            case TypeCode.Double:
                convertor = new SystemDoubleConvertor();
                break;
            case TypeCode.Int32:
                convertor = new SystemInt32Convertor();
                break;
            case TypeCode.String:
                convertor = new SystemStringConvertor();
                break;
            default:
                throw new FensanixException(FensanixErrors.NoConvertorForType(s_log, m_objectType.ToString()));
        }
        return convertor.ConvertStringToObject(stringRepresentation);
    }
}
