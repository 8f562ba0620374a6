/*
 * Grid combo box column that exposes whether descriptions are shown and a lazily built valid value
 * collection bound to this column.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using Fensanix.Foundation.SboGui.Attributes;
    using Fensanix.Foundation.SboGui.Controls.ComboBox;

    [SboControl(SboControlType.ComboBox)]
    public class SboGridComboBoxColumn : SboGridColumn
    {
        /// <summary>
        /// Created on the first read of ValidValues and reused afterwards.
        /// </summary>
        private SboComboBoxValidValueCollection m_validValues;

        public SboGridComboBoxColumn()
        {
        }

        /// <summary>
        /// Gets whether the column shows the descriptions of its valid values instead of the values.
        /// </summary>
        public bool DisplayValidValueDescription
        {
            // The cast expects a ComboBoxColumn; the column collection's indexer creates this
            // class only for gct_ComboBox columns.
            get { return ((SAPbouiCOM.ComboBoxColumn)InternalSboColumnObject).DisplayDesc; }
            set { ((SAPbouiCOM.ComboBoxColumn)InternalSboColumnObject).DisplayDesc = value; }
        }

        public SboComboBoxValidValueCollection ValidValues 
        {
            get
            {
                if (m_validValues == null)
                {
                    m_validValues = new SboComboBoxValidValueCollection(this);
                }

                return m_validValues;
            }
        }
    }
}
