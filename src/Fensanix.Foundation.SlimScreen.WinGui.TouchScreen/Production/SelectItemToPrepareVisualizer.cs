/*
 * Displays one item row: code and description, batch, best-before date, SSCC, and available, done
 * and planned quantities. The properties are only pushed into the labels when EndInit runs.
 * EndInit also chooses a style for the three quantity labels. The row counts as reached once
 * prepared plus issued meets the planned quantity less the tolerance percentage. It is flagged as
 * a warning when nothing is available, and left plain otherwise.
 */
#region Using directives
using System.ComponentModel;
using System.Windows.Forms;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.WinGui;
#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class SelectItemToPrepareVisualizer : VisualizerBase, ISupportInitialize
    {
        [ControlCustomization("lblQtyPlanned", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQtyPlanned;

        [ControlCustomization("lblQtyDone", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQtyDone;

        [ControlCustomization("lblBatchNumber", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblBatchNumber;

        [ControlCustomization("lblBestBeforeDate", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblBestBeforeDate;

        [ControlCustomization("lblProductDescription", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblProductDescription;

        [ControlCustomization("lblSSCC", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblSSCC;

        [ControlCustomization("lblQtyAvailable", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel m_lblQtyAvailable;

        #region ctor
        public SelectItemToPrepareVisualizer()
        {

        }

        /// <summary>
        /// Creates the labels that EndInit dereferences, so this must run before EndInit.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }
        #endregion

        #region Item properties

        public string ItemCode { get; set; }

        public string ItemDescription { get; set; }

        public string BatchNumber { get; set; }

        /// <summary>
        /// Formatted with the short date pattern in EndInit; a null value gives an empty label.
        /// </summary>
        public object BestBeforeDate { get; set; }

        public string SSCC { get; set; }

        /// <summary>
        /// The quantity, tolerance and decimals properties take any object; conversion to numbers
        /// happens only in EndInit through the convertors.
        /// </summary>
        public object QuantityAvailable { get; set; }

        public object QuantityPrepared { get; set; }

        public object QuantityIssued { get; set; }

        public object QuantityPlanned { get; set; }

        public object TolerancePct { get; set; }

        public object UomDecimals { get; set; }

        public string Uom { get; set; }

        /// <summary>
        /// Compared against the exact string "Y" only; null, "y" or anything else leaves a reached
        /// done quantity styled as correct.
        /// </summary>
        public string IncompleteWeighing { get; set; }
        
        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {

        }

        public void EndInit()
        {
            // The done figure adds prepared and issued, each converted with 0 for both fallback
            // arguments; e.g. 120 prepared and 70 issued give 190.
            double totalQuantity = SystemDoubleConvertor.ObjectToDouble(this.QuantityPrepared, 0d, 0d) +
                SystemDoubleConvertor.ObjectToDouble(this.QuantityIssued, 0d, 0d);

            this.m_lblProductDescription.Text = FormattingHelper.BuildItemDescription(ItemCode, ItemDescription, null);
            this.m_lblBatchNumber.Text = BatchNumber;
            this.m_lblBestBeforeDate.Text = string.Format("{0:d}", BestBeforeDate);
            this.m_lblSSCC.Text = SSCC;
            this.m_lblQtyAvailable.Text = FormattingHelper.FormatQuantity(QuantityAvailable, UomDecimals, Uom, new double?(0d));
            // Shows the prepared-plus-issued sum rather than either property on its own.
            this.m_lblQtyDone.Text = FormattingHelper.FormatQuantity(totalQuantity, UomDecimals, Uom, new double?(0d));
            this.m_lblQtyPlanned.Text = FormattingHelper.FormatQuantity(QuantityPlanned, UomDecimals, Uom, new double?(0d));

            int uomDecimals = SystemInt32Convertor.ObjectToInt(UomDecimals, 0, 0);
            double quantityAvailable = SystemDoubleConvertor.ObjectToDouble(QuantityAvailable, 0d, 0d);
            // The lower bound the done quantity must reach is planned reduced by the tolerance
            // percentage: planned 200 with tolerance 5 gives 200 × 95 / 100 = 190.
            double plannedQuantityToleranceForAllQty = SystemDoubleConvertor.ObjectToDouble(QuantityPlanned, 0d, 0d) * (100.0 - SystemDoubleConvertor.ObjectToDouble(TolerancePct, 0d, 0d)) / 100.0;

            // Both sides are rounded to the unit's decimals before comparing, so with 0 decimals a
            // done quantity of 189.6 becomes 190 and counts as reached. This test comes first, so
            // a reached row is styled correct even when nothing is left available.
            if (FormattingHelper.RoundSAPDecimal(totalQuantity, uomDecimals) >= FormattingHelper.RoundSAPDecimal(plannedQuantityToleranceForAllQty, uomDecimals))
            {
                this.m_lblQtyAvailable.Style = TransparentLabelStyle.Correct;
                this.m_lblQtyDone.Style = IncompleteWeighing == "Y" ? TransparentLabelStyle.Warning : TransparentLabelStyle.Correct;
                this.m_lblQtyPlanned.Style = TransparentLabelStyle.Correct;

            }
            else if (FormattingHelper.RoundSAPDecimal(quantityAvailable, uomDecimals) < 5e-07)
            {
                // Only reached when the target is not met and the rounded available quantity is
                // below 5e-07, meaning zero or negative after rounding.
                this.m_lblQtyAvailable.Style = TransparentLabelStyle.Warning;
                this.m_lblQtyDone.Style = TransparentLabelStyle.Warning;
                this.m_lblQtyPlanned.Style = TransparentLabelStyle.Warning;
            }
            else
            {
                // The target is not met but stock remains. Setting every style in each branch also
                // replaces styles left by an earlier EndInit.
                this.m_lblQtyAvailable.Style = TransparentLabelStyle.Content;
                this.m_lblQtyDone.Style = TransparentLabelStyle.Content;
                this.m_lblQtyPlanned.Style = TransparentLabelStyle.Content;
            }
        }

        #endregion

        /// <summary>
        /// Left empty; all label text is set in EndInit.
        /// </summary>
        protected override void LoadLabelText()
        {
        }
    }
}
