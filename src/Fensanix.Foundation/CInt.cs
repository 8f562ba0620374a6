namespace Fensanix.Foundation
{
    /// <summary>
    /// An int held by reference, so one value can sit in several lists and fields and a Set
    /// through any of them is seen by all. Reads as a plain int. A value set outside the given
    /// bounds is brought back to the nearest one; a null bound does not limit.
    /// </summary>
    public class CInt
    {
        private readonly int? m_minValue;
        private readonly int? m_maxValue;
        private int m_value;

        public CInt(int value, int? minValue, int? maxValue)
        {
            m_minValue = minValue;
            m_maxValue = maxValue;
            Set(value);
        }

        public void Set(int value)
        {
            if (m_minValue.HasValue && value < m_minValue.Value)
            {
                value = m_minValue.Value;
            }
            if (m_maxValue.HasValue && value > m_maxValue.Value)
            {
                value = m_maxValue.Value;
            }
            m_value = value;
        }

        public static implicit operator int(CInt value)
        {
            return value.m_value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }
}
