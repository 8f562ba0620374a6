using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
	using Fensanix.Foundation;
	using Fensanix.Foundation.Data.Sbo;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Diagnostics;
	using System;
	using System.ComponentModel;
	using System.Reflection;
	using System.Windows.Forms;
	using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

	/// <summary>
	/// Control for managing reason codes.
	/// </summary>
	/// <seealso cref="BaseListUserControl" />
    public partial class ReasonsControl : BaseListUserControl
    {
	    /// <summary>
	    /// Handed to the error factory when a change of code is refused.
	    /// </summary>
	    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    /// <summary>
	    /// Initializes a new instance of the <see cref="ReasonsControl"/> class.
	    /// </summary>
        public ReasonsControl()
        {
            InitializeComponent();

            // Must name the same type the designer binds the grid's binding source to,
            // TordeniaReason.
            BusinessObjectType = typeof (TordeniaReason);
        }

        /// <summary>
        /// Forwards the grid's selection change to the base control's handler.
        /// </summary>
        private void m_grdBOs_SelectionChanged(object sender, EventArgs e)
        {
            GridSelectionChanged(sender, e);
        }

        ///<summary>Load BOs into m_bindingListBO</summary>
        ///<param name="connection">Database connection</param>
        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            var tordeniaReasonProvider = new TordeniaReasonProvider(connection);
            var reasons = tordeniaReasonProvider.GetAllReasons();

            // Replaces the whole list on each load, so the grid rows always match the provider's
            // current set.
            this.BindingListBO = new BindingList<TordeniaReason>(reasons);
        }

        ///<summary>Load given BO into the input fields of the control</summary>
        ///<param name="bo">SBO business object</param>
        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            // Only a TordeniaReason is expected here; any other type gives null and the next line
            // throws.
            var tordeniaReason = bo as TordeniaReason;

            m_txtCode.Text = tordeniaReason.Code;
            m_txtName.Text = tordeniaReason.Name;
            // The sequence number is shown as plain digits, with no group separators.
            m_txtSequenceNumber.Text = tordeniaReason.SequenceNumber.ToString();
            m_cbUseForShipping.Checked = tordeniaReason.UseForShipping;
            m_cbUseForPicking.Checked = tordeniaReason.UseForPicking;
            m_cbUseForSalesReturn.Checked = tordeniaReason.UseForSalesRetour;
            m_cbUseForPurchaseReturn.Checked = tordeniaReason.UseForPurchaseRetour;
            m_cbUseForQualityStatusChange.Checked = tordeniaReason.UseForQualityStatusChange;
            m_cbUseForPurchaseReceipt.Checked = tordeniaReason.UseForPurchaseReceipt;
            m_cbUseForDirectCycleCount.Checked = tordeniaReason.UseForDirectCycleCount;
            m_cbUseForZoneTypes.Checked = tordeniaReason.UseForZoneType;
            m_cbUseWhenDeviatingFromStandardProcess.Checked = tordeniaReason.UseWhenDeviatingFromStandardProcess;
            m_cbUseForContainer.Checked = tordeniaReason.UseForContainer;
            m_cbUseForQuality.Checked = tordeniaReason.UseForQuality;
            m_cbRequiresReasonFreeText.Checked = tordeniaReason.RequiresFreeText;
        }

        protected override void RefreshGrid()
        {
            m_grdBOs.Refresh();
        }

        ///<summary>Copy user input to given BO</summary>
        ///<param name="bo">SBO business object</param>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            // Only a TordeniaReason is expected here; any other type gives null and the next line
            // throws.
            var tordeniaReason = bo as TordeniaReason;

            // copy user input to given BO
            if (string.IsNullOrEmpty(tordeniaReason.Code))
            {
                // Code is write-once: it is taken from the text box only while the object has no
                // code yet, and any later change to it throws below.
                tordeniaReason.Code = m_txtCode.Text;
            }
            else if (tordeniaReason.Code != m_txtCode.Text)
            {
                // Code property of user table master data object cannot be changed
                throw new FensanixException(FensanixErrors.CodeValueUserTableMasterDataChanged(
                    s_log,
                    bo.GetType().ToString(),
                    tordeniaReason.Code,
                    m_txtCode.Text));
            }

            tordeniaReason.Name = m_txtName.Text;
	        // Convert.ToInt32 throws above the int range; the designer's MaxLength of 8 keeps the
	        // typed value at most 99,999,999, well under 2,147,483,647.
	        tordeniaReason.SequenceNumber = Convert.ToInt32(m_txtSequenceNumber.GetValue());
            tordeniaReason.UseForSalesRetour = m_cbUseForSalesReturn.Checked;
            tordeniaReason.UseForPicking = m_cbUseForPicking.Checked;
            tordeniaReason.UseForShipping = m_cbUseForShipping.Checked;
            tordeniaReason.UseForPurchaseRetour = m_cbUseForPurchaseReturn.Checked;
            tordeniaReason.UseForQualityStatusChange = m_cbUseForQualityStatusChange.Checked;
            tordeniaReason.UseForDirectCycleCount = m_cbUseForDirectCycleCount.Checked;
            tordeniaReason.UseForPurchaseReceipt = m_cbUseForPurchaseReceipt.Checked;
            tordeniaReason.UseForZoneType = m_cbUseForZoneTypes.Checked;
            tordeniaReason.UseForContainer = m_cbUseForContainer.Checked;
            tordeniaReason.UseForQuality = m_cbUseForQuality.Checked;
            tordeniaReason.UseWhenDeviatingFromStandardProcess = m_cbUseWhenDeviatingFromStandardProcess.Checked;
            tordeniaReason.RequiresFreeText = m_cbRequiresReasonFreeText.Checked;
            // Always reports success; a changed code is refused by throwing rather than by
            // returning false.
            return true;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"><c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}
