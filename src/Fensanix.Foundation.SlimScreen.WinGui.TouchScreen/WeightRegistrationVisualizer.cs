/*
 * Shows one weight registration in three labels: the scale name, the creation timestamp, and the
 * net quantity followed by its unit. Uom and the three quantity setters store their value and then
 * redraw the quantity label. CreateDateTime and ScaleName write their own labels directly. Gross
 * and tare are kept and trigger a redraw, but only net and unit appear on screen.
 */
using System;
using Foundation = Fensanix.Foundation;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    public partial class WeightRegistrationVisualizer : VisualizerBase
    {
        [ControlCustomization("lblWeightRegistration")]
        private TransparentStyledLabel m_lblWeightRegistration;
        [ControlCustomization("lblCreateDateTime")]
        private TransparentStyledLabel m_lblCreateDateTime;
        [ControlCustomization("lblScaleName")]
        private TransparentStyledLabel m_lblScaleName;

        private string m_uom;
        private DateTime m_createDateTime;
        private string m_scaleName;
        private double m_netQty;
        private double m_tareQty;
        private double m_grossQty;


        public WeightRegistrationVisualizer()
            : base()
        {
        }

        #region overridden methods

        protected override void Init()
        {
            InitializeComponent();
        }

        #endregion overridden methods

        #region public methods

        public string Uom
        {
            get { return m_uom; }
            set
            {
                m_uom = value;
                LoadQuantities();
            }
        }

        /// <summary>
        /// Changing the gross value redraws the quantity label, but the label text does not include
        /// it.
        /// </summary>
        public double GrossQuantity
        {
            get { return m_grossQty; }
            set 
            { 
                m_grossQty = value;
                LoadQuantities();
            }
        }

        public double NetQuantity
        {
            get { return m_netQty; }
            set
            {
                m_netQty = value;
                LoadQuantities();
            }
        }

        public double TareQuantity
        {
            get { return m_tareQty; }
            set 
            { 
                m_tareQty = value;
                LoadQuantities();
            }
        }

        public DateTime CreateDateTime
        {
            get { return m_createDateTime; }
            set 
            {
                m_createDateTime = value;
                // In a custom format string, '/' and ':' become the current culture's date and
                // time separators, so the output may use other separators on some cultures.
                m_lblCreateDateTime.Text = value.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        public string ScaleName
        {
            get { return m_scaleName; }
            set 
            {
                m_scaleName = value;
                m_lblScaleName.Text = m_scaleName;
            }
        }

        #endregion public methods

        #region private methods

        private void LoadQuantities()
        {
            // Net quantity and unit are joined with no space: 12.5 and "kg" give "12.5kg". A null
            // unit shows as empty. The number uses the current culture's decimal separator.
            m_lblWeightRegistration.Text = string.Format("{0}{1}", m_netQty, m_uom);
        }

        #endregion private methods
        protected override void LoadLabelText()
        {
        }

    }
}
