namespace Fensanix.Foundation
{
    /// <summary>
    /// A bool held by reference, so one value can sit in several lists and fields and a Set
    /// through any of them is seen by all. Reads as a plain bool.
    /// </summary>
    public class CBool
    {
        private bool m_value;

        public CBool(bool value)
        {
            m_value = value;
        }

        public void Set(bool value)
        {
            m_value = value;
        }

        public static implicit operator bool(CBool value)
        {
            return value.m_value;
        }

        public override string ToString()
        {
            return m_value.ToString();
        }
    }
}
