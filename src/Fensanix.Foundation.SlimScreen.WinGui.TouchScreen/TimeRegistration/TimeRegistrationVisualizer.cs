using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.TimeRegistration
{
    /// <summary>
    /// Represents VisualizerControl for overview header for time registration
    /// </summary> 
    public class TimeRegistrationVisualizer : VisualizerBase, System.ComponentModel.ISupportInitialize
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TimeRegistrationVisualizer"/> class.
        /// </summary>
        public TimeRegistrationVisualizer()
            : base()
        {
        }
        #endregion

        #region Overriden methods
        /// <summary>
        /// Controls are created here rather than in the constructor.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_lblOperators = new TransparentStyledLabel();
            m_lblHours = new StyledLabel();
            m_lblProduct = new TransparentStyledLabel();
            m_lblHoursDown = new StyledLabel();
            SuspendLayout();
            // 
            // m_lblOperators
            // 
            m_lblOperators.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right));
            m_lblOperators.LocalizationKey = null;
            m_lblOperators.Location = new System.Drawing.Point(343, 0);
            m_lblOperators.Name = "m_lblOperators";
            m_lblOperators.Size = new System.Drawing.Size(390, 80);
            m_lblOperators.Style = Foundation.WinGui.TransparentLabelStyle.Descriptive;
            m_lblOperators.TabIndex = 0;
            m_lblOperators.Text = "Operator 1, Operator 2, Operator 3, Operator 4, Operator 5, Operator 6";
            m_lblOperators.TextAlign = ContentAlignment.MiddleLeft;
            m_lblOperators.UseMnemonic = false;
            // 
            // m_lblHours
            // 
            m_lblHours.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            m_lblHours.LocalizationKey = null;
            m_lblHours.Location = new System.Drawing.Point(754, 0);
            m_lblHours.Name = "m_lblHours";
            m_lblHours.Size = new System.Drawing.Size(196, 39);
            m_lblHours.Style = Foundation.WinGui.LabelStyle.RegularLeft;
            m_lblHours.TabIndex = 0;
            m_lblHours.Text = "0";
            m_lblHours.TextAlign = ContentAlignment.MiddleCenter;
            m_lblHours.UseMnemonic = false;
            // 
            // m_lblProduct
            // 
            m_lblProduct.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)));
            m_lblProduct.LocalizationKey = null;
            m_lblProduct.Location = new System.Drawing.Point(-4, 0);
            m_lblProduct.Name = "m_lblProduct";
            m_lblProduct.Size = new System.Drawing.Size(341, 80);
            m_lblProduct.Style = Foundation.WinGui.TransparentLabelStyle.DescriptiveBold;
            m_lblProduct.TabIndex = 4;
            m_lblProduct.Text = "Product Product Product Product Product Product Product Product Product Product Product " ;
            m_lblProduct.TextAlign = ContentAlignment.MiddleLeft;
            m_lblProduct.UseMnemonic = false;
            // 
            // m_lblHoursDown
            // 
            m_lblHoursDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            m_lblHoursDown.LocalizationKey = null;
            m_lblHoursDown.Location = new System.Drawing.Point(754, 41);
            m_lblHoursDown.Name = "m_lblHoursDown";
            m_lblHoursDown.Size = new System.Drawing.Size(196, 39);
            m_lblHoursDown.Style = Foundation.WinGui.LabelStyle.RegularRight;
            m_lblHoursDown.TabIndex = 0;
            m_lblHoursDown.Text = "0";
            m_lblHoursDown.TextAlign = ContentAlignment.MiddleCenter;
            m_lblHoursDown.UseMnemonic = false;
            // 
            // TimeRegistrationVisualizer
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblProduct);
            Controls.Add(m_lblOperators);
            Controls.Add(m_lblHoursDown);
            Controls.Add(m_lblHours);
            Name = "TimeRegistrationVisualizer";
            Size = new System.Drawing.Size(950, 80);
            ResumeLayout(false);
        }

        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Hours Header label
        /// </summary>
        [ControlCustomization("lblHours", Visible: false)]
        private StyledLabel m_lblHours;
        /// <summary>
        /// Operator Header label
        /// </summary>
        [ControlCustomization("lblOperators", Visible: false)]
        private TransparentStyledLabel m_lblOperators;
        /// <summary>
        /// Product Header label
        /// </summary>
        [ControlCustomization("lblProduct", Visible: false)]
        private TransparentStyledLabel m_lblProduct;
        /// <summary>
        /// Hours Down Header label
        /// </summary>
        [ControlCustomization("lblHoursDown", Visible: false)]
        private StyledLabel m_lblHoursDown;
        #endregion

        #region Public members

        /// <summary>
        /// Gets or sets the Product
        /// </summary>
        public string Product
        {
            // The properties only hold values. The labels change only in EndInit, so set
            // everything before EndInit runs.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Item code
        /// </summary>
        public string ItemCode
        {
            // ItemCode is kept for the calling code and is not written to any label here.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Operators
        /// </summary>
        public string Operators
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the hours
        /// </summary>
        public double Hours
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the hours down
        /// </summary>
        public double HoursDown
        {
            get;
            set;
        }
        #endregion

        #region ISupportInitialize

        /// <summary>
        /// We dont need to do anything with the control in BeginInit.
        /// </summary>
        public void BeginInit()
        {
            
        }

        /// <summary>
        /// Handles the EndInit event.
        /// </summary>
        public void EndInit()
        {
            //Set product and operators in the control,it gets them from the calling code 
            m_lblProduct.Text = Product;
            m_lblOperators.Text = Operators;
            // Both hour values are rounded to two decimals before display. For example, 1.256
            // shows as 1.26.
            m_lblHours.Text = FormattingHelper.RoundSAPDecimal(Hours,2).ToString();
            m_lblHoursDown.Text = FormattingHelper.RoundSAPDecimal(HoursDown,2).ToString();
        }
        #endregion
    }
}
