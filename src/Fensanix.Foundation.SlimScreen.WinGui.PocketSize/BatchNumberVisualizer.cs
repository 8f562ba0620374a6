using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.WinGui.PocketSize;
using System;
using System.Windows.Forms;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Provides batch number visualization for a specific container.
    /// </summary>
    public partial class BatchNumberVisualizer : VisualizerBase
    {
        private string m_batchNumber;
        private string m_batchNumber2;
        private DateTime? m_bestBeforeDate;
        private string m_qualityStatusCode;

        /// <summary>
        /// Initializes a new instance of <see cref="BatchNumberVisualizer"/> class.
        /// </summary>
        public BatchNumberVisualizer()
        {
        }

        /// <summary>
        /// Initializes BatchNumberVisualizer.
        /// </summary>
        protected override void Init()
        {
            // Creates the label that LoadLabelText writes, so no property may be set before this
            // runs.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets batch number.
        /// </summary>
        public string BatchNumber
        {
            get { return m_batchNumber; }
            // Every setter rebuilds the whole label from all four fields.
            set
            {
                m_batchNumber = value;
                LoadLabelText();
            }
        }

        /// <summary>
        /// Gets or sets second batch number.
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
        /// Gets or sets quality status code.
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

        /// <summary>
        /// Gets or sets best before date.
        /// </summary>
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
        /// Loads label text.
        /// </summary>
        protected override void LoadLabelText()
        {
            // Null values print as empty text but their separators stay, e.g. "B1", null, no date,
            // "OK" gives "B1 -  - N/A - OK". The "/" in the format is the current culture's date
            // separator, not always a slash.
            m_lblBatchNumberDescription.Text = m_batchNumber + " - " + m_batchNumber2 + " - "
                + (m_bestBeforeDate.HasValue ? m_bestBeforeDate.Value.ToString("yyyy/MM/dd") : "N/A")
                + " - " + m_qualityStatusCode;
        }
    }
}
