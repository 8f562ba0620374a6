/*
 * Runs a single license request against a license server and shows whether a license was granted.
 * The request button builds a client for the typed host on port 9997, attaches its received and
 * failed handlers, starts it with the chosen license type and user name, and starts a polling
 * timer. The handlers update no controls: they only write a status into m_result and stop the
 * client. The timer tick reads that status, then either shows the final outcome or, after a failed
 * first attempt, starts one retry with message-level security. Closing the form closes any client
 * still held.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows.Forms;

using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.WinGui.Sbo;
using MessageBox = System.Windows.Forms.MessageBox;

using Form = Fensanix.Foundation.WinGui.Sbo.Form;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;
using Button = Fensanix.Foundation.WinGui.Sbo.Button;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    public class LicenseServerTesterForm : Form
    {
        /// <summary>
        /// Holds the current client. It is null before the first request and after
        /// ShutDownLicenseTester, and it is replaced on each request and on the retry.
        /// </summary>
        TordeniaLicenseServerClient LicenseClient;

        /// <summary>
        /// Holds the status shared by the client handlers and the timer tick: the handlers write it
        /// and the tick consumes it and then resets it to Unknown.
        /// </summary>
        LicServerResultStatus m_result;

        private IContainer components;
        private Label lblServer;
        private Label lblLicenseType;
        private Label lblUserName;
        private Label lblResult;
        private TextBox edtLicenseServer;
        private ComboBox cmbLicenseType;
        private TextBox edtUserName;
        private TextBox edtResult;
        private ProgressBar pBar;
        private Button btnRequestLicense;
        private Button btnClose;
        /// <summary>
        /// Polls m_result. Its interval is set to 500 ms each time a request starts.
        /// </summary>
        private Timer timerCheckResult;

        /// <summary>
        /// New Form
        /// </summary>
        public LicenseServerTesterForm()
        {
            // This must run first, because the default values below are written into the controls
            // it creates.
            InitializeComponent();

            edtLicenseServer.Text = "localhost";
            // This requires the designer list to be non-empty; it selects "AddOnUser".
            cmbLicenseType.SelectedItem = cmbLicenseType.Items[0];

            edtUserName.Text = "manager";
        }

        /// <summary>
        /// Start new TordeniaLicenseServerClient Client to test the connectivity between the current machine and the license server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRequestLicense_Click(object sender, EventArgs e)
        {
            // The previous outcome is cleared so it is not shown while a new request runs.
            edtResult.Text = "";

            // An address of only whitespace counts as empty, but later steps use the untrimmed
            // text.
            if (edtLicenseServer.Text.Trim().Length == 0)
            {
                MessageBox.Show("Server addres is empty", "Check", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Any client from an earlier run is closed before it is replaced, so only one client
            // is active at a time.
            ShutDownLicenseTester();

            // This first client does not set BindingSecurityMode, so it keeps the client's
            // default; only the retry sets it to Message.
            LicenseClient = new TordeniaLicenseServerClient();

            // The port is always appended, so "localhost" becomes "localhost:9997"; an address
            // typed with its own port ends up with two ports.
            LicenseClient.LicenseServerAddress = edtLicenseServer.Text + ":9997";

            try
            {
                // The Uri is built only to reject addresses it cannot parse; the object itself is
                // not used.
                Uri targetUri = new Uri(LicenseClient.LicenseServerUri);
            }
            catch
            {
                MessageBox.Show("Fensanix license server contains a port number, which is not allowed." + Environment.NewLine +
                                "Using localhost instead of " + edtLicenseServer.Text, "Warning", MessageBoxButtons.OK);
                // Returning here leaves the button enabled and no timer running, so the user can
                // edit the address and try again.
                return;
            }

            // Stays disabled until a tick reports a final status, which blocks overlapping
            // requests.
            btnRequestLicense.Enabled = false;

            // This marks the first attempt, so a failure now requests a retry instead of ending in
            // Error.
            m_result = LicServerResultStatus.FirstTryWithNewScurityMode;
            // The handlers are attached before Start, so an outcome reported as soon as the client
            // starts still reaches them.
            LicenseClient.OnLicenseReceived += m_licenseClient_LicenseReceived;
            LicenseClient.OnLicenseFailed += m_licenseClient_LicenseFailed;

            // The license type goes to the client as a one-item list built from the combo's text.
            LicenseClient.Start(new List<String>() { cmbLicenseType.Text }, edtUserName.Text);

            pBar.Visible = true;
            pBar.Value = 1;

            // At 500 ms per tick, an outcome is shown at most about half a second after a handler
            // records it.
            timerCheckResult.Interval = 500;
            timerCheckResult.Start();
        }

        /// <summary>
        /// Event hadling the faliure of the license aquisition. It means that the machine can reach the license server but the client can't receive the license.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_licenseClient_LicenseFailed(object sender, TordeniaLicenseServerClient.LicenseFailedEventArgs e)
        {
            // A failure during the first attempt only schedules the retry, which the timer picks
            // up; any other failure is final.
            m_result = (m_result == LicServerResultStatus.FirstTryWithNewScurityMode ? LicServerResultStatus.SecondTryWithOldScurityMode : LicServerResultStatus.Error);

            // Handlers are detached before Stop so the stopped client can no longer overwrite
            // m_result.
            LicenseClient.OnLicenseReceived -= m_licenseClient_LicenseReceived;
            LicenseClient.OnLicenseFailed -= m_licenseClient_LicenseFailed;
            // Stop does not clear the field; the stopped client stays in LicenseClient until
            // ShutDownLicenseTester closes it on the next request, on the retry, or when the form
            // closes.
            LicenseClient.Stop();
        }

        /// <summary>
        /// Succesfull license aquisition.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_licenseClient_LicenseReceived(object sender, EventArgs e)
        {
            // Ok is a final status, so the next tick reports success whether it came from the
            // first attempt or from the retry.
            m_result = LicServerResultStatus.Ok;

            // Handlers are detached before Stop so the stopped client can no longer overwrite
            // m_result.
            LicenseClient.OnLicenseReceived -= m_licenseClient_LicenseReceived;
            LicenseClient.OnLicenseFailed -= m_licenseClient_LicenseFailed;
            LicenseClient.Stop();
        }

        /// <summary>
        /// Pere form is closing shut down testing client
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseServerTesterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The running client is closed when the dialog closes, so no request outlives the
            // form.
            ShutDownLicenseTester();
        }

        /// <summary>
        /// Shudt down test client if it is currently running
        /// </summary>
        private void ShutDownLicenseTester()
        {
            // With no client held this does nothing, so it can run before the first request and
            // again when the form closes.
            if (LicenseClient != null)
            {
                LicenseClient.Close();
                // Clearing the field makes a later call skip Close for a client that was already
                // closed.
                LicenseClient = null;
            }
        }

        /// <summary>
        /// Timer for blocking UI during license testing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerCheckResult_Tick(object sender, EventArgs e)
        {
            // This branch treats any status ordered after Unknown as final (Ok or Error), while
            // FirstTryWithNewScurityMode and SecondTryWithOldScurityMode must not compare greater
            // than Unknown, so the enum order carries this logic.
            if (m_result > LicServerResultStatus.Unknown)
            {
                // Every final status other than Error is reported as success.
                edtResult.Text = (m_result == LicServerResultStatus.Error ? "ERROR: Could not retreive the license." : "OK: License retreived.");

                btnRequestLicense.Enabled = true;
                pBar.Visible = false;
                // Refresh repaints immediately, so the result and the re-enabled button appear
                // before the tick returns.
                this.Refresh();

                // Resetting to Unknown together with stopping the timer keeps the same result from
                // being reported again.
                m_result = LicServerResultStatus.Unknown;
                timerCheckResult.Stop();
            }
            else if (m_result == LicServerResultStatus.SecondTryWithOldScurityMode)
            {
                // STOP the timer until we get results, because this is a slow process
                timerCheckResult.Stop();
                // The placeholder shows that the retry is in progress while the first result is
                // not yet final.
                edtResult.Text = "...";
                this.Refresh();

                // This closes the first attempt's client, which its failure handler has already
                // stopped.
                ShutDownLicenseTester();

                LicenseClient = new TordeniaLicenseServerClient();
                // The retry differs from the first attempt only in using message-level security
                // for the binding.
                LicenseClient.BindingSecurityMode = SecurityMode.Message;
                // The address is built the same way as before, but the retry does not check it
                // with a Uri again.
                LicenseClient.LicenseServerAddress = edtLicenseServer.Text + ":9997";

                // Resetting to Unknown makes a failure of the retry map to Error in the failure
                // handler instead of scheduling yet another retry.
                m_result = LicServerResultStatus.Unknown;
                // The handlers are attached to the new client before Start, just as on the first
                // attempt.
                LicenseClient.OnLicenseReceived += m_licenseClient_LicenseReceived;
                LicenseClient.OnLicenseFailed += m_licenseClient_LicenseFailed;

                // The retry uses the same license type and user name text as the first attempt,
                // read again from the controls.
                LicenseClient.Start(new List<String>() { cmbLicenseType.Text }, edtUserName.Text);

                // The timer restarts only once the new client is started, so the next tick sees
                // Unknown or a final status, never the retry state again.
                timerCheckResult.Start();
            }
        }

        /// <summary>
        /// The timer was created inside components, so disposing components also releases it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This builds the layout. The Close button is both the CancelButton and has DialogResult
        /// Cancel, so Escape closes the dialog. Setting the same minimum and maximum size fixes the
        /// form at 380 by 270. FormClosing is wired here, which is how ShutDownLicenseTester runs
        /// when the dialog closes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblServer = new Label();
            this.lblLicenseType = new Label();
            this.lblUserName = new Label();
            this.lblResult = new Label();
            this.edtLicenseServer = new TextBox();
            this.cmbLicenseType = new ComboBox();
            this.edtUserName = new TextBox();
            this.edtResult = new TextBox();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.btnRequestLicense = new Button();
            this.btnClose = new Button();
            this.timerCheckResult = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.LocalizationKey = null;
            this.lblServer.Location = new System.Drawing.Point(13, 34);
            this.lblServer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblServer.Name = "lblServer";
            this.lblServer.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblServer.Size = new System.Drawing.Size(38, 14);
            this.lblServer.TabIndex = 15;
            this.lblServer.Text = "Server";
            this.lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.AutoSize = true;
            this.lblLicenseType.LocalizationKey = null;
            this.lblLicenseType.Location = new System.Drawing.Point(13, 68);
            this.lblLicenseType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblLicenseType.Size = new System.Drawing.Size(71, 14);
            this.lblLicenseType.TabIndex = 16;
            this.lblLicenseType.Text = "License Type";
            this.lblLicenseType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.LocalizationKey = null;
            this.lblUserName.Location = new System.Drawing.Point(13, 111);
            this.lblUserName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblUserName.Size = new System.Drawing.Size(60, 14);
            this.lblUserName.TabIndex = 17;
            this.lblUserName.Text = "User Name";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblResult
            // 
            this.lblResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblResult.AutoSize = true;
            this.lblResult.LocalizationKey = null;
            this.lblResult.Location = new System.Drawing.Point(14, 188);
            this.lblResult.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblResult.Name = "lblResult";
            this.lblResult.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.lblResult.Size = new System.Drawing.Size(37, 14);
            this.lblResult.TabIndex = 18;
            this.lblResult.Text = "Result";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtLicenseServer
            // 
            this.edtLicenseServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edtLicenseServer.BackColor = System.Drawing.Color.White;
            this.edtLicenseServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtLicenseServer.Location = new System.Drawing.Point(96, 33);
            this.edtLicenseServer.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.edtLicenseServer.Name = "edtLicenseServer";
            this.edtLicenseServer.Size = new System.Drawing.Size(263, 20);
            this.edtLicenseServer.TabIndex = 19;
            // 
            // cmbLicenseType
            // 
            this.cmbLicenseType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLicenseType.BackColor = System.Drawing.Color.White;
            this.cmbLicenseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLicenseType.FocusColor = System.Drawing.Color.Khaki;
            this.cmbLicenseType.FormattingEnabled = true;
            this.cmbLicenseType.Items.AddRange(new object[] {
            "AddOnUser",
            "DeviceClient",
            "Mod_3PL",
            "Mod_EDI"});
            this.cmbLicenseType.LinkedLabelID = null;
            this.cmbLicenseType.Location = new System.Drawing.Point(96, 66);
            this.cmbLicenseType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.cmbLicenseType.Name = "cmbLicenseType";
            this.cmbLicenseType.Size = new System.Drawing.Size(263, 21);
            this.cmbLicenseType.TabIndex = 20;
            // 
            // edtUserName
            // 
            this.edtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edtUserName.BackColor = System.Drawing.Color.White;
            this.edtUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtUserName.Location = new System.Drawing.Point(96, 110);
            this.edtUserName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Size = new System.Drawing.Size(263, 20);
            this.edtUserName.TabIndex = 21;
            // 
            // edtResult
            // 
            this.edtResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.edtResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            this.edtResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtResult.Location = new System.Drawing.Point(96, 187);
            this.edtResult.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.edtResult.Name = "edtResult";
            this.edtResult.ReadOnly = true;
            this.edtResult.Size = new System.Drawing.Size(263, 20);
            this.edtResult.TabIndex = 22;
            // 
            // pBar
            // 
            this.pBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pBar.Location = new System.Drawing.Point(16, 155);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(343, 11);
            this.pBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pBar.TabIndex = 23;
            this.pBar.Visible = false;
            // 
            // btnRequestLicense
            // 
            this.btnRequestLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRequestLicense.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.btnRequestLicense.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.btnRequestLicense.Image = null;
            this.btnRequestLicense.LocalizationKey = null;
            this.btnRequestLicense.Location = new System.Drawing.Point(16, 227);
            this.btnRequestLicense.Name = "btnRequestLicense";
            this.btnRequestLicense.Size = new System.Drawing.Size(137, 23);
            this.btnRequestLicense.TabIndex = 24;
            this.btnRequestLicense.Text = "Request License";
            this.btnRequestLicense.UseVisualStyleBackColor = true;
            this.btnRequestLicense.Click += new System.EventHandler(this.btnRequestLicense_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.btnClose.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.btnClose.Image = null;
            this.btnClose.LocalizationKey = null;
            this.btnClose.Location = new System.Drawing.Point(284, 227);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // timerCheckResult
            // 
            this.timerCheckResult.Tick += new System.EventHandler(this.timerCheckResult_Tick);
            // 
            // LicenseServerTesterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(380, 270);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRequestLicense);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.edtResult);
            this.Controls.Add(this.edtUserName);
            this.Controls.Add(this.cmbLicenseType);
            this.Controls.Add(this.edtLicenseServer);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblLicenseType);
            this.Controls.Add(this.lblServer);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(380, 270);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 270);
            this.Name = "LicenseServerTesterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "WMS License Server Tester";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LicenseServerTesterForm_FormClosing);
            this.Controls.SetChildIndex(this.lblServer, 0);
            this.Controls.SetChildIndex(this.lblLicenseType, 0);
            this.Controls.SetChildIndex(this.lblUserName, 0);
            this.Controls.SetChildIndex(this.lblResult, 0);
            this.Controls.SetChildIndex(this.edtLicenseServer, 0);
            this.Controls.SetChildIndex(this.cmbLicenseType, 0);
            this.Controls.SetChildIndex(this.edtUserName, 0);
            this.Controls.SetChildIndex(this.edtResult, 0);
            this.Controls.SetChildIndex(this.pBar, 0);
            this.Controls.SetChildIndex(this.btnRequestLicense, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
