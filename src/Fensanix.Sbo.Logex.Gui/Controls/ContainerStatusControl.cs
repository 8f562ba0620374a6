/*
 * Shows one container's status in a single row. Assigning ContainerAllCalculationInfos fills the
 * container code and the price, weight and volume labels, and each label takes its text and
 * background colour from its own info. The assigned object is stored and read again when the arrow
 * is clicked. The click raises TordeniaShowUserForm with that object's DocEntry, and any error
 * from a handler is shown through whatever ScreenLocalizer holds at that moment.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Label = Fensanix.Foundation.WinGui.Label;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// One-row strip with a link arrow, the container code, and price, weight and volume fill
    /// labels, all driven by assigning ContainerAllCalculationInfos.
    /// </summary>
    public class ContainerStatusControl : UserControl
    {
        /// <summary>
        /// One logger for the class type, shared by all instances. Only the arrow click handler
        /// uses it, to record exceptions thrown by event subscribers.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The last assigned data. The click handler reads its DocEntry, so it always matches what
        /// the labels were built from.
        /// </summary>
        private ContainerAllCalculationInfos m_containerAllCalculationInfos;
        /// <summary>
        /// Backing field for ScreenLocalizer. It has no default and stays null until a caller sets
        /// it.
        /// </summary>
        private Localizer m_localizer;
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel m_tlpMain;
        private Label m_lblPrice;
        private Label m_lblWeight;
        private Label m_lblVolume;
        private System.Windows.Forms.PictureBox m_pbArrow;
        private Label m_lblContainer;
        /// <summary>
        /// Raised when the arrow is clicked for a container with a DocEntry; carries form type
        /// TORDENIA_COHE and that DocEntry.
        /// </summary>
        public event EventHandler<SboShowUserFormEventArgs> TordeniaShowUserForm;
        /// <summary>
        /// Only builds the child controls. Until the data property is first set, the labels are
        /// empty and the arrow stays visible, but a click does nothing because no data is stored.
        /// </summary>
        public ContainerStatusControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used only by the error message box in the click handler.
        /// </summary>
        public Localizer ScreenLocalizer
        {
            get => m_localizer;
            set => m_localizer = value;
        }
        /// <summary>
        /// Null clears the three labels and the container code and hides the arrow, so nothing can
        /// be clicked. A missing price, weight or volume info blanks only that label and resets its
        /// colour to this control's BackColor.
        /// </summary>
        public ContainerAllCalculationInfos ContainerAllCalculationInfos
        {
            get => m_containerAllCalculationInfos;
            set
            {
                // Stored before any label changes, including when the value is null, so a later
                // click always acts on the newest assignment.
                m_containerAllCalculationInfos = value;
                // Arguments are current, unit, max, percent, so max precedes the unit: current 15,
                // max 20, unit kg, percentage 75 gives "15/ 20 kg (75%)". Without a positive max
                // only "15 kg" is shown.
                string formatPercStr = "{0}/ {2} {1} ({3}%)";
                string formatNoPercStr = "{0} {1}";
                if (m_containerAllCalculationInfos == null)
                {
                    m_lblPrice.Text = "";
                    m_lblPrice.BackColor = BackColor;

                    m_lblWeight.Text = "";
                    m_lblWeight.BackColor = BackColor;

                    m_lblVolume.Text = "";
                    m_lblVolume.BackColor = BackColor;

                    m_pbArrow.Visible = false;

                    m_lblContainer.Text = "";
                    // Returning here keeps the code below from reading price, weight or volume
                    // from a null object.
                    return;
                }

                // Shown again because an earlier null assignment may have hidden it.
                m_pbArrow.Visible = true;
                // Shown exactly as the info holds it; no localisation or formatting is applied.
                m_lblContainer.Text = m_containerAllCalculationInfos.Code;

                if (m_containerAllCalculationInfos.PriceInfo != null)
                {
                    // The percentage is taken from the info, not recomputed from current and max;
                    // Convert.ToInt32 rounds half to even, so 62.5 shows as 62.
                    if (m_containerAllCalculationInfos.PriceInfo.MaxQuantity > 0)
                        m_lblPrice.Text = string.Format(formatPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.PriceInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.PriceInfo.Uom, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.PriceInfo.MaxQuantity, 2), Convert.ToInt32(m_containerAllCalculationInfos.PriceInfo.Percentage));
                    else
                        m_lblPrice.Text = string.Format(formatNoPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.PriceInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.PriceInfo.Uom);
                    // The colour comes from the info even when no max is set.
                    m_lblPrice.BackColor = m_containerAllCalculationInfos.PriceInfo.Color;
                }
                else
                {
                    // The control's own BackColor replaces the colour a previous info set, so the
                    // empty cell blends into the strip.
                    m_lblPrice.Text = "";
                    m_lblPrice.BackColor = BackColor;
                }

                // Weight follows the same pattern as price: the long form only when MaxQuantity is
                // above zero, otherwise current value and unit.
                if (m_containerAllCalculationInfos.WeightInfo != null)
                {
                    // For example, MaxQuantity 0 with current 8 and unit kg shows "8 kg" with no
                    // percentage, yet the info's colour is still applied below.
                    if (m_containerAllCalculationInfos.WeightInfo.MaxQuantity > 0)
                        m_lblWeight.Text = string.Format(formatPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.WeightInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.WeightInfo.Uom, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.WeightInfo.MaxQuantity, 2), Convert.ToInt32(m_containerAllCalculationInfos.WeightInfo.Percentage));
                    else
                        m_lblWeight.Text = string.Format(formatNoPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.WeightInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.WeightInfo.Uom);
                    m_lblWeight.BackColor = m_containerAllCalculationInfos.WeightInfo.Color;
                }
                else
                {
                    m_lblWeight.Text = "";
                    m_lblWeight.BackColor = BackColor;
                }

                // Volume repeats the same rule, so the three labels stay consistent when only one
                // of the infos is missing.
                if (m_containerAllCalculationInfos.VolumeInfo != null)
                {
                    if (m_containerAllCalculationInfos.VolumeInfo.MaxQuantity > 0)
                        m_lblVolume.Text = string.Format(formatPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.VolumeInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.VolumeInfo.Uom, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.VolumeInfo.MaxQuantity, 2), Convert.ToInt32(m_containerAllCalculationInfos.VolumeInfo.Percentage));
                    else
                        m_lblVolume.Text = string.Format(formatNoPercStr, FormattingHelper.RoundSAPDecimal(m_containerAllCalculationInfos.VolumeInfo.CurrentQuantity, 2), m_containerAllCalculationInfos.VolumeInfo.Uom);
                    m_lblVolume.BackColor = m_containerAllCalculationInfos.VolumeInfo.Color;
                }
                else
                {
                    // Cleared like the other two, so a stale volume from an earlier container
                    // never stays on screen.
                    m_lblVolume.Text = "";
                    m_lblVolume.BackColor = BackColor;
                }
            }
        }

        /// <summary>
        /// Does nothing without data or without a DocEntry. Exceptions from event handlers are
        /// logged and shown in a message box so they do not escape the click.
        /// </summary>
        private void m_pbArrow_Click(object sender, EventArgs e)
        {
            try
            {
                // With no data there is nothing to open, so the event is not raised.
                if (m_containerAllCalculationInfos != null)
                {
                    // Without a DocEntry there is no document to show, so the click is ignored.
                    // The null-conditional invoke also skips when no one subscribes.
                    if (m_containerAllCalculationInfos.DocEntry.HasValue)
                        TordeniaShowUserForm?.Invoke(this, new SboShowUserFormEventArgs("TORDENIA_COHE", m_containerAllCalculationInfos.DocEntry.Value));
                }
            }
            catch (Exception ex)
            {
                // The message is empty; the exception object carries the detail and stack trace.
                s_log.Error("", ex);
                // The caption key is resolved through ScreenLocalizer, which the caller sets.
                MessageBox.Show(ScreenLocalizer, "Logex.AddOn.ContainerStatusControl.ErrorPopup.Caption", ex);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on explicit disposal, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the base control releases its window handle and children even when
            // components is null.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_tlpMain = new TableLayoutPanel();
            m_lblPrice = new Label();
            m_lblWeight = new Label();
            m_lblVolume = new Label();
            m_lblContainer = new Label();
            m_pbArrow = new System.Windows.Forms.PictureBox();
            m_tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)m_pbArrow).BeginInit();
            SuspendLayout();
            // 
            // m_tlpMain
            // 
            m_tlpMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_tlpMain.ColumnCount = 5;
            m_tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            m_tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            m_tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            m_tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            m_tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            m_tlpMain.Controls.Add(m_lblContainer, 1, 0);
            m_tlpMain.Controls.Add(m_lblPrice, 2, 0);
            m_tlpMain.Controls.Add(m_lblWeight, 2, 0);
            m_tlpMain.Controls.Add(m_lblVolume, 2, 0);
            m_tlpMain.Controls.Add(m_pbArrow, 0, 0);
            m_tlpMain.Location = new System.Drawing.Point(0, 0);
            m_tlpMain.Name = "m_tlpMain";
            m_tlpMain.RowCount = 1;
            m_tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            m_tlpMain.Size = new System.Drawing.Size(281, 23);
            m_tlpMain.TabIndex = 0;
            // 
            // m_lblPrice
            // 
            m_lblPrice.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_lblPrice.LocalizationKey = null;
            m_lblPrice.Location = new System.Drawing.Point(229, 3);
            m_lblPrice.Margin = new Padding(3);
            m_lblPrice.Name = "m_lblPrice";
            m_lblPrice.Size = new System.Drawing.Size(49, 17);
            m_lblPrice.TabIndex = 19;
            m_lblPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblWeight
            // 
            m_lblWeight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_lblWeight.LocalizationKey = null;
            m_lblWeight.Location = new System.Drawing.Point(123, 3);
            m_lblWeight.Margin = new Padding(3);
            m_lblWeight.Name = "m_lblWeight";
            m_lblWeight.Size = new System.Drawing.Size(47, 17);
            m_lblWeight.TabIndex = 18;
            m_lblWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblVolume
            // 
            m_lblVolume.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_lblVolume.LocalizationKey = null;
            m_lblVolume.Location = new System.Drawing.Point(176, 3);
            m_lblVolume.Margin = new Padding(3);
            m_lblVolume.Name = "m_lblVolume";
            m_lblVolume.Size = new System.Drawing.Size(47, 17);
            m_lblVolume.TabIndex = 17;
            m_lblVolume.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblContainer
            // 
            m_lblContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lblContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            m_lblContainer.LocalizationKey = null;
            m_lblContainer.Location = new System.Drawing.Point(23, 3);
            m_lblContainer.Margin = new Padding(3);
            m_lblContainer.Name = "m_lblContainer";
            m_lblContainer.Size = new System.Drawing.Size(94, 17);
            m_lblContainer.TabIndex = 21;
            m_lblContainer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_pbArrow
            // 
            m_pbArrow.Image = Fensanix.Sbo.Logex.Gui.Properties.Resources.sbo_link_arrow_transparant;
            m_pbArrow.Location = new System.Drawing.Point(3, 3);
            m_pbArrow.Name = "m_pbArrow";
            m_pbArrow.Size = new System.Drawing.Size(14, 17);
            m_pbArrow.TabIndex = 20;
            m_pbArrow.TabStop = false;
            m_pbArrow.Click += m_pbArrow_Click;
            // 
            // ContainerStatusControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(m_tlpMain);
            Name = "ContainerStatusControl";
            Size = new System.Drawing.Size(281, 23);
            m_tlpMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)m_pbArrow).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
