/*
 * Shows a touch-screen confirmation that a packing unit is finished. The caller fills in the
 * write-only properties (reply channel, storage location, shipping type and an optional data set)
 * before the screen loads. OnLoad then builds the two label texts from localized captions and
 * those values, and binds the first table of the data set to the grid view. Pressing the button or
 * letting the time limit run out calls PrepareToSendReply and then OK on the reply channel.
 * Because of this, the channel must be assigned before the screen is shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Packing;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Packing
{
    /// <summary>
    /// Confirms a finished packing unit. Its only exit is OK, sent from the button or on timeout.
    /// </summary>
    public class PackingLUIDFinishedScreen : BaseScreen, IPackingLUIDFinishedScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Both reply paths call OK on this field, so if it is left null either path throws a
        /// NullReferenceException.
        /// </summary>
        IPackingLUIDFinishedScreenReply m_replyChannel;

        /// <summary>
        /// These three values are read only once, in OnLoad. Changing them after the screen has
        /// loaded does not update the labels.
        /// </summary>
        string m_storageLocation;
        private string m_shippingType;
        private DataSet m_additionalInfoDS;
        private IContainer components;
        [ControlCustomization("btn1", false)] private Fensanix.Foundation.WinGui.TouchScreen.Button m_btn1;
        [ControlCustomization("lblLocationText", false)] private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblLocationText;
        [ControlCustomization("lblShippingType", false)] private Fensanix.Foundation.WinGui.TouchScreen.StyledLabel m_lblShippingType;
        private Fensanix.Foundation.WinGui.TouchScreen.DataTableView m_dataTableView;

        public PackingLUIDFinishedScreen()
        {
            InitializeComponent();

            // No toolbar buttons are enabled, so m_btn1 is the only user action.
            EnableToolBarButtons(ToolBarButtons.None);
        }

        /// <summary>
        /// A timeout reports the same reply as pressing OK, so the caller cannot tell the two
        /// apart.
        /// </summary>
        protected override void MaxTimeExceeded()
        {
            PrepareToSendReply();
            m_replyChannel.OK();
        }

        /// <summary>
        /// The properties are read only here, so they must be set before the screen loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Caption and location go on separate lines. For example, location "A-01" gives the
            // caption, a line break, then " A-01".
            m_lblLocationText.Text = string.Format("{0} \r\n {1}", GetMessage("MSG_MOVE_ITEMS_TO"), m_storageLocation);
            // A missing shipping type blanks the label instead of showing the caption alone.
            if (string.IsNullOrEmpty(m_shippingType))
            {
                m_lblShippingType.Text = "";
            }
            else
            {
                // For example, shipping type "EXPRESS" gives the caption, a line break, then "
                // EXPRESS".
                m_lblShippingType.Text = string.Format("{0} \r\n {1}", GetMessage("MSG_LBL_PACKING_SHIPPING_TYPE"), m_shippingType);
            }
            // A null set, or one without tables, leaves the view empty. Only the first table is
            // shown.
            if (m_additionalInfoDS != null && m_additionalInfoDS.Tables.Count > 0)
            {
                m_dataTableView.DataTableToShow = m_additionalInfoDS.Tables[0];
            }
            // The base call comes after the controls are filled, so Load event handlers already
            // see the final label texts and table.
            base.OnLoad(e);
        }

        private void m_btn1_Click(object sender, EventArgs e)
        {
            // This repeats the steps in MaxTimeExceeded. Change both paths together, or the caller
            // will get different behaviour from the button and from a timeout.
            PrepareToSendReply();
            m_replyChannel.OK();
        }

        /// <summary>
        /// None of these properties has a default. If StorageLocation is never set, string.Format
        /// writes null as empty, so the label shows only the caption and the line break.
        /// </summary>
        public IPackingLUIDFinishedScreenReply ReplyChannel
        {
                 set { m_replyChannel = value; }
        }

        public string StorageLocation
        {
            set { m_storageLocation = value; }
        }

        public DataSet AdditionalInfoDS
        {
            set { m_additionalInfoDS = value; }
        }

        public string ShippingType
        {
            set { m_shippingType = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this null check is what lets
            // disposal skip it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base cleanup runs last, after this class has released its own container.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btn1 = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_lblLocationText = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_lblShippingType = new Fensanix.Foundation.WinGui.TouchScreen.StyledLabel();
            this.m_dataTableView = new Fensanix.Foundation.WinGui.TouchScreen.DataTableView();
            this.SuspendLayout();
            // 
            // m_keyboard
            // 
            this.m_keyboard.Location = new System.Drawing.Point(17, 302);
            // 
            // m_btn1
            // 
            this.m_btn1.AllowResizeOfFont = false;
            this.m_btn1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btn1.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btn1.HideKey = "MSG_BUTTON_OK";
            this.m_btn1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_btn1.LocalizationKey = null;
            this.m_btn1.Location = new System.Drawing.Point(730, 610);
            this.m_btn1.Margin = new System.Windows.Forms.Padding(2, 2, 20, 2);
            this.m_btn1.MinimumFontSize = 8F;
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.Icon = global::Fensanix.Foundation.WinGui.TouchScreen.Button.SampleIcon;
            this.m_btn1.Size = new System.Drawing.Size(238, 81);
            this.m_btn1.TabIndex = 27;
            this.m_btn1.Text = "OK";
            this.m_btn1.UseVisualStyleBackColor = false;
            this.m_btn1.Click += new System.EventHandler(this.m_btn1_Click);
            this.m_btn1.SupportsIcon = false;
            // 
            // m_lblLocationText
            // 
            this.m_lblLocationText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblLocationText.LocalizationKey = null;
            this.m_lblLocationText.Location = new System.Drawing.Point(29, 97);
            this.m_lblLocationText.Name = "m_lblLocationText";
            this.m_lblLocationText.Size = new System.Drawing.Size(961, 84);
            this.m_lblLocationText.Style = Fensanix.Foundation.WinGui.LabelStyle.H1TextBlock;
            this.m_lblLocationText.TabIndex = 28;
            this.m_lblLocationText.Text = "Logistic carrier moved to: {}";
            this.m_lblLocationText.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblLocationText.UseMnemonic = false;
            // 
            // m_lblShippingType
            // 
            this.m_lblShippingType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblShippingType.LocalizationKey = null;
            this.m_lblShippingType.Location = new System.Drawing.Point(29, 198);
            this.m_lblShippingType.Name = "m_lblShippingType";
            this.m_lblShippingType.Size = new System.Drawing.Size(961, 101);
            this.m_lblShippingType.Style = Fensanix.Foundation.WinGui.LabelStyle.H1TextBlock;
            this.m_lblShippingType.TabIndex = 28;
            this.m_lblShippingType.Text = "Shipping type: ";
            this.m_lblShippingType.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.m_lblShippingType.UseMnemonic = false;
            // 
            // m_dataTableView
            // 
            this.m_dataTableView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_dataTableView.Location = new System.Drawing.Point(0, 302);
            this.m_dataTableView.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_dataTableView.Name = "m_dataTableView";
            this.m_dataTableView.Size = new System.Drawing.Size(1024, 306);
            this.m_dataTableView.TabIndex = 31;
            // 
            // PackingLUIDFinishedScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_dataTableView);
            this.Controls.Add(this.m_lblShippingType);
            this.Controls.Add(this.m_lblLocationText);
            this.Controls.Add(this.m_btn1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "PackingLUIDFinishedScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_btn1, 0);
            this.Controls.SetChildIndex(this.m_lblLocationText, 0);
            this.Controls.SetChildIndex(this.m_lblShippingType, 0);
            this.Controls.SetChildIndex(this.m_dataTableView, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
