/*
 * Mutable value type that pairs a value code with its description, as returned by
 * SboColumnDefinitionAttribute.ValidColumnValues. Because it is a struct, an element copied out of
 * an array is independent, and changing the copy leaves the array unchanged. A default instance
 * has both strings null.
 */
namespace Fensanix.Foundation.Data.Sbo.Attributes
{
    public struct SboValidValue
    {
        private string m_value;
        private string m_descr;

        public string Value
        {
            get
            {
                return this.m_value;
            }
            set
            {
                this.m_value = value;
            }
        }

        public string Description
        {
            get
            {
                return this.m_descr;
            }
            set
            {
                this.m_descr = value;
            }
        }

        public SboValidValue(string value, string description)
        {
            this.m_value = value;
            this.m_descr = description;
        }
    }
}
