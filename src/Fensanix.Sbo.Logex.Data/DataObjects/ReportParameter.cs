/*
 * Pairs a string name with a value of any type. The constructor sets both, both stay writable, and
 * [Serializable] lets the pair be serialized when the value itself can be.
 */
#region Using directives

using System;

#endregion

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ReportParameter
    {
        public ReportParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private object m_value;
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
