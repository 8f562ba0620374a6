/*
 * Combo box entry for a batch attribute that passes its code as both code and name, and builds its
 * displayed text from the attached BatchAttributeInfo.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.CommonUI;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Gui
{
    public class ComboBoxItemBatchAttribute : ComboBoxItemCodeName
    {
        private BatchAttributeInfo m_info;

        public ComboBoxItemBatchAttribute(string code, BatchAttributeInfo info) : base(code, code)
        {
            this.m_info = info;
        }

        public BatchAttributeInfo Info
        {
            get { return m_info; }
            set { m_info = value; }
        }

        public string Description
        {
            get
            {
                return this.ToString();
            }
        }

        public override string ToString()
        {
            // With an empty code the text is the info's own Code. Otherwise it is the translation,
            // or the name when there is no translation, followed by the code: name "Color" with
            // code "C1" gives "Color (C1)".
            if (string.IsNullOrEmpty(base.Code))
            {
                return Convert.ToString(m_info.Code, CultureInfo.InvariantCulture);
            }
            return string.Format("{0} ({1})", string.IsNullOrEmpty(m_info.Translation) ? m_info.Name : m_info.Translation, Code);
        }
    }
}
