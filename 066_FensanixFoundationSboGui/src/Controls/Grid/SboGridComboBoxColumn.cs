namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls.ComboBox;

    /// <summary>
    /// Maps to the ComboBox control type through the attribute.
    /// </summary>
    [SboControl(SboControlType.ComboBox)]
    public class SboGridComboBoxColumn : SboGridColumn
    {
        private SboComboBoxValidValueCollection m_validValues;

        public SboGridComboBoxColumn()
        {
        }

        public SboComboBoxValidValueCollection ValidValues 
        {
            get
            {
                // The collection is created once on first access and reused.
                if (m_validValues == null)
                {
                    m_validValues = new SboComboBoxValidValueCollection(this);
                }

                return m_validValues;
            }
        }
    }
}
