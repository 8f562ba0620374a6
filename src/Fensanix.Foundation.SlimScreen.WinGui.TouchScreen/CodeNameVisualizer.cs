using System.ComponentModel;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Control that displays a code together with its descriptive name
    /// </summary>
    public partial class CodeNameVisualizer : VisualizerBase, ISupportInitialize
    {
        /// <summary>
        /// Label used to show the description.
        /// </summary>
        [ControlCustomization("lblDescription", false)]
        private TransparentStyledLabel m_lblDescription;

        private string m_code;
        private string m_name;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodeNameVisualizer"/> class.
        /// </summary>
        public CodeNameVisualizer()
        {
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected override void Init()
        {
            // The label exists only after this runs, and EndInit writes to it.
            InitializeComponent();
        }

        /// <summary>
        /// This is the code value.
        /// </summary>
        public string CodeValue
        {
            get { return m_code; }
            // Setting the code or name does not touch the label. The text is built only in
            // EndInit, so later changes show after the next EndInit call.
            set { m_code = value; }
        }

        /// <summary>
        /// This is the name value.
        /// </summary>
        public string NameValue
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Signals the object that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            //Do not need to init this object
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // Name "Flour" and code "F1" give "Flour (F1)". A null value shows as empty, as in
            // "Flour ()".
            m_lblDescription.Text = string.Format("{0} ({1})", m_name, m_code);
        }

        /// <summary>
        /// Loads the label text.
        /// </summary>
        protected override void LoadLabelText()
        {
            //The label text is set in EndInit
        }
    }
}
