/*
 * Class attribute that carries a convertor code string, exposed read-only through ConvertorCode.
 */
using System;

namespace Fensanix.Foundation.Convertors;

[AttributeUsage(AttributeTargets.Class)]
public class ConvertorAttribute : Attribute
{
    private string m_convertorCode;

    public string ConvertorCode => m_convertorCode;

    public ConvertorAttribute(string convertorCode)
    {
        m_convertorCode = convertorCode;
    }
}
