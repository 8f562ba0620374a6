using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.TouchScreen;
using System;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Control that displays a batch number together with a descriptive label
    /// </summary>
    public partial class BatchNumberVisualizer : VisualizerBase
    {
        /// <summary>
        /// Label used to show the batch description.
        /// </summary>
        [ControlCustomization("lblBatchNumberDescription", false)]
        private TransparentStyledLabel m_lblBatchNumberDescription;

        private string m_batchNumber;
        private string m_batchNumber2;
        private DateTime? m_bestBeforeDate;
        private string m_qualityStatusCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchNumberVisualizer"/> class.
        /// </summary>
        public BatchNumberVisualizer()
        {
        }

        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected override void Init()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the batch number.
        /// </summary>
        public string BatchNumber
        {
            get { return m_batchNumber; }
            set
            {
                // Every setter rebuilds the whole label, so while several values are set one after
                // another, the text in between lists the values not yet set as empty.
                m_batchNumber = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// This is the second batch number.
        /// </summary>
        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set
            {
                m_batchNumber2 = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// This is the quality status code.
        /// </summary>
        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set
            {
                m_qualityStatusCode = value;
                LoadLabelText();
            }
        }

        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set
            {
                m_bestBeforeDate = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Loads the label text.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Null strings join as empty text, so batch "A1" with no second number, no date and
            // status "Q" shows "A1 -  - N/A - Q". The "/" in the date format is the current
            // culture's date separator, not a fixed slash.
            m_lblBatchNumberDescription.Text = m_batchNumber + " - " + m_batchNumber2 + " - " + (m_bestBeforeDate.HasValue ? m_bestBeforeDate.Value.ToString("yyyy/MM/dd") : "N/A") + " - " + m_qualityStatusCode;
        }
    }
}
