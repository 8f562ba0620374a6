using System;

namespace Fensanix.Foundation.SboGui.Controls.ButtonComboBox
{
    public class SboButtonComboBoxValidValue
    {
        /// <summary>
        /// Must be assigned before Description or Value is read, since both read it without a null
        /// check.
        /// </summary>
        SAPbouiCOM.ValidValue m_validValue;

        [CLSCompliant(false)]
        protected internal SAPbouiCOM.ValidValue InternalSboValidValueObject
        {
            get { return m_validValue; }
            set { m_validValue = value; }
        }

        /// <summary>
        /// Gets the description of the ValidValue represented by this object
        /// </summary>
        public String Description
        {
            get
            {
                // Passes the description through from the SBO valid value.
                return m_validValue.Description;
            }
        }

        /// <summary>
        /// Gets the value of the ValidValue represented by this object
        /// </summary>
        public String Value
        {
            get
            {
                return m_validValue.Value;
            }
        }
     
    }
}
