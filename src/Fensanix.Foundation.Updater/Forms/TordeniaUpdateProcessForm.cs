using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Fensanix.Foundation.Updater.Forms
{
    /// <summary>
    /// Downloads an update package into a temporary file and checks its MD5 hash. The dialog ends
    /// with OK when the file is complete and its hash matches, Abort when the user cancels, and
    /// No on any download or hash error.
    /// </summary>
    public class TordeniaUpdateProcessForm : Form
    {
        private Uri m_location;
        private string m_md5;
        private WebClient m_webClient;

        private Label m_lblProgress;
        private ProgressBar m_progressBar;
        private Button m_btnCancel;

        public string TempFilePath { get; private set; }

        public TordeniaUpdateProcessForm(Uri location, string md5)
        {
            m_location = location;
            m_md5 = md5;
            TempFilePath = Path.GetTempFileName();

            InitializeComponent();

            m_webClient = new WebClient();
            m_webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);
            m_webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(WebClient_DownloadFileCompleted);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            try
            {
                m_webClient.DownloadFileAsync(m_location, TempFilePath);
            }
            catch (Exception)
            {
                DialogResult = DialogResult.No;
            }
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            m_progressBar.Value = e.ProgressPercentage;
            m_lblProgress.Text = string.Format("Downloaded {0} of {1} bytes", e.BytesReceived, e.TotalBytesToReceive);
        }

        private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                DialogResult = DialogResult.Abort;
            }
            else if (e.Error != null)
            {
                DialogResult = DialogResult.No;
            }
            else
            {
                string hash = TordeniaUpdaterHelper.HashFile(TempFilePath);
                DialogResult = string.Equals(hash, m_md5, StringComparison.OrdinalIgnoreCase) ? DialogResult.OK : DialogResult.No;
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (m_webClient.IsBusy)
            {
                m_webClient.CancelAsync();
            }
            else
            {
                DialogResult = DialogResult.Abort;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_webClient.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_lblProgress = new Label();
            m_progressBar = new ProgressBar();
            m_btnCancel = new Button();

            m_lblProgress.Location = new Point(12, 12);
            m_lblProgress.Size = new Size(320, 20);
            m_lblProgress.Text = "Downloading update...";

            m_progressBar.Location = new Point(12, 36);
            m_progressBar.Size = new Size(320, 23);

            m_btnCancel.Location = new Point(257, 68);
            m_btnCancel.Size = new Size(75, 23);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Click += new EventHandler(BtnCancel_Click);

            ClientSize = new Size(344, 103);
            Controls.Add(m_lblProgress);
            Controls.Add(m_progressBar);
            Controls.Add(m_btnCancel);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Update";
        }
    }
}
