/*
 * Shows and edits a single feedback configuration record: a "send errors only" flag and a daily
 * scheduled send time. LoadData reads the first record through the provider into the check box and
 * time picker, and SaveData reads the same first record again, copies the control values onto it
 * and writes it back. The change handlers forward each edit to OnUserControlChanged, then log and
 * display any exception it throws.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui.Sbo;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// FeedbackControl user control
    /// </summary>
    public partial class FeedbackControl : BaseUserControl
    {
        #region Private Variables

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public FeedbackControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the controls from the first stored configuration record; base.LoadData runs first
        /// so the base control gets the connection before this control reads data.
        /// </summary>
        public override void LoadData(TordeniaDbConnection connection)
        {
            base.LoadData(connection);

            TordeniaFeedbackConfigurationProvider provider = new TordeniaFeedbackConfigurationProvider(connection);
            TordeniaFeedbackConfiguration bo = provider.GetFirstBO();

            chkSendErrorsOnly.Checked = bo.SendErrorsOnly;

            // Only the time of day of the stored value is used, and it is put on today's date: a
            // stored time of 14:30:05 on any day shows as today at 14:30:05, with milliseconds
            // dropped.
            var tmpTimeSpan = DateTime.Now;
            if (bo.ScheduledTimeToSendData.HasValue)
            {
                dtpScheduledTimeToSendData.Value = new DateTime(tmpTimeSpan.Year, tmpTimeSpan.Month, tmpTimeSpan.Day, bo.ScheduledTimeToSendData.Value.Hour, bo.ScheduledTimeToSendData.Value.Minute, bo.ScheduledTimeToSendData.Value.Second);
            }
            else
            {
                // With no stored time, the picker shows the current time.
                dtpScheduledTimeToSendData.Value = tmpTimeSpan;
            }
        }

        /// <summary>
        /// Writes the edits back to the same first record that LoadData read, not to a new record.
        /// </summary>
        public override void SaveData(TordeniaDbConnection connection)
        {
            base.SaveData(connection);

            TordeniaFeedbackConfigurationProvider provider = new TordeniaFeedbackConfigurationProvider(connection);
            TordeniaFeedbackConfiguration bo = provider.GetFirstBO();

            bo.SendErrorsOnly = chkSendErrorsOnly.Checked;
            // The picker's full value is stored, so the saved value carries a date as well as the
            // time shown.
            bo.ScheduledTimeToSendData = dtpScheduledTimeToSendData.Value;

            provider.UpdateBO(bo, false, false);
        }

        #region Events

        /// <summary>
        /// Reports the edit to listeners; exceptions are logged and shown in a message box rather
        /// than passed on to the event caller.
        /// </summary>
        private void chkSendErrorsOnly_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                OnUserControlChanged(e);
            }
            catch (Exception ex)
            {
                s_log.Error(ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        private void dtpScheduledTimeToSendData_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                OnUserControlChanged(e);
            }
            catch (Exception ex)
            {
                s_log.Error(ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        private void dtpLastTimeDataWasSent_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                OnUserControlChanged(e);
            }
            catch (Exception ex)
            {
                s_log.Error(ex.ToString());
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

    }
}
