/*
 * Shows an SSCC above a quantity in two stacked labels. The properties are only copied into the
 * labels when EndInit runs, so values set afterwards stay invisible until EndInit is called again.
 */
#region Using directives
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class SSCCQuantityVisualizer : VisualizerBase, ISupportInitialize
    {
        [ControlCustomization("lblSSCCDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCCDescription;

        [ControlCustomization("lblQuantity", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQuantity;

        public string SSCC { get; set; }
        public double? Quantity { get; set; }
        public int? UomDecimals { get; set; }
        public string Uom { get; set; }
        public double? Coeficient { get; set; }


        public SSCCQuantityVisualizer()
            : base()
        {
        }


        /// <summary>
        /// Creates the labels that EndInit writes to, so EndInit depends on this having run first.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {

        }

        public void EndInit()
        {
            this.m_lblSSCCDescription.Text = SSCC;
            // With a null Coeficient the raw Quantity is formatted; otherwise the product is, e.g.
            // 2.5 × 1000 gives 2500. A null Quantity stays null either way.
            this.m_lblQuantity.Text = FormattingHelper.FormatQuantity(Coeficient != null ? Quantity * Coeficient : Quantity, UomDecimals, Uom, "-");
        }

        #endregion

        protected override void LoadLabelText()
        {
        }
    }
}
