/*
 * Pairs a grid column name with a control property name for DataGridControlRowRenderer, which
 * reads cell values by the first name and sets the property named by the second. Both names are
 * stored as given, without checks, and can be changed after construction.
 */
namespace Fensanix.Foundation.WinGui
{
    /// <summary />
    public class DataGridControlRowRendererPropertyMapping
    {
        /// <summary />
        private string m_gridColumnName;
        /// <summary />
        private string m_controlPropertyName;

        /// <summary />
        public DataGridControlRowRendererPropertyMapping(string gridColumnName, string controlPropertyName)
        {
            this.m_gridColumnName = gridColumnName;
            this.m_controlPropertyName = controlPropertyName;
        }

        /// <summary />
        public string GridColumnName
        {
            get { return this.m_gridColumnName; }
            set { this.m_gridColumnName = value; }
        }

        /// <summary />
        public string ControlPropertyName
        {
            get { return this.m_controlPropertyName; }
            set { this.m_controlPropertyName = value; }
        }
    }
}
