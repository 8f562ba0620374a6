/*
 * A yes/no prompt window built on MessageWindow. The Question property reads and writes the label
 * text directly. Each button stores Yes or No in DialogResult and then closes the window. The
 * layout is a 240x240 client area with the label filling the top and the two buttons anchored to
 * the bottom corners.
 */
#region Using directives

using System;
using System.Windows.Forms;

using Fensanix.Foundation.WinGui.PocketSize;
using Fensanix.Foundation;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.Collections;

#endregion

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// Confirm window for the SLIM-screen.
    /// </summary>
    public partial class ConfirmWindow : MessageWindow
    {
        #region Constructors

        /// <summary>
		/// Default constructor.
		/// </summary>
		public ConfirmWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion
        
        #region Public properties
        /// <summary>
        /// Gets or sets the question that is being displayed.
        /// </summary>
        public string Question
        {
            get { return m_lblQuestion.Text; }
            set { m_lblQuestion.Text = value; }
        }
        #endregion

        #region Control event handlers
        /// <summary>
        /// Handles the click event of the yes button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnYes_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that a caller which opened the window with
            // ShowDialog gets Yes as the return value.
            this.DialogResult = DialogResult.Yes;
            Close();
        }

        /// <summary>
        /// Handles the click event of the no button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            Close();
        }
        #endregion

        #region Dispose and finalizer
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on explicit disposal, and only when the container
            // was created.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion


        /// <summary>
        /// The label is anchored on all four sides, so it grows with the window while the buttons
        /// stay pinned to the bottom corners. Each SetChildIndex call moves a control to index 0,
        /// so the final order is No at 0, the label at 1 and Yes at 2. No also has TabIndex 0,
        /// which puts it first in the tab order.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_btnYes = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.m_lblQuestion = new Fensanix.Foundation.WinGui.PocketSize.TransparentStyledLabel();
            this.m_btnNo = new Fensanix.Foundation.WinGui.PocketSize.Button();
            this.SuspendLayout();
            // 
            // m_btnYes
            // 
            this.m_btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnYes.BackColor = System.Drawing.Color.Gainsboro;
            this.m_btnYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnYes.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnYes.ForeColor = System.Drawing.Color.Black;
            this.m_btnYes.LocalizationKey = "MSG_BUTTON_YES";
            this.m_btnYes.Location = new System.Drawing.Point(12, 183);
            this.m_btnYes.Name = "m_btnYes";
            this.m_btnYes.Size = new System.Drawing.Size(80, 45);
            this.m_btnYes.TabIndex = 1;
            this.m_btnYes.Text = "Yes";
            this.m_btnYes.HideKey = "MSG_BUTTON_YES";
            this.m_btnYes.UseVisualStyleBackColor = true;
            this.m_btnYes.Click += new System.EventHandler(this.m_btnYes_Click);
            // 
            // m_lblQuestion
            // 
            this.m_lblQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblQuestion.LocalizationKey = null;
            this.m_lblQuestion.Location = new System.Drawing.Point(9, 9);
            this.m_lblQuestion.Name = "m_lblQuestion";
            this.m_lblQuestion.Size = new System.Drawing.Size(219, 171);
            this.m_lblQuestion.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.LABEL_100_WHITE_CENTERED_1_ROW;
            this.m_lblQuestion.TabIndex = 1;
            this.m_lblQuestion.Text = "Question comes here";
            this.m_lblQuestion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_lblQuestion.UseMnemonic = false;
            // 
            // m_btnNo
            // 
            this.m_btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnNo.BackColor = System.Drawing.Color.Gainsboro;
            this.m_btnNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnNo.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.m_btnNo.ForeColor = System.Drawing.Color.Black;
            this.m_btnNo.LocalizationKey = "MSG_BUTTON_NO";
            this.m_btnNo.Location = new System.Drawing.Point(148, 183);
            this.m_btnNo.Name = "m_btnNo";
            this.m_btnNo.Size = new System.Drawing.Size(80, 45);
            this.m_btnNo.TabIndex = 0;
            this.m_btnNo.Text = "No";
            this.m_btnNo.HideKey = "MSG_BUTTON_NO";
            this.m_btnNo.UseVisualStyleBackColor = true;
            this.m_btnNo.Click += new System.EventHandler(this.m_btnNo_Click);
            // 
            // ConfirmWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.Controls.Add(this.m_btnNo);
            this.Controls.Add(this.m_lblQuestion);
            this.Controls.Add(this.m_btnYes);
            this.Name = "ConfirmWindow";
            this.Controls.SetChildIndex(this.m_btnYes, 0);
            this.Controls.SetChildIndex(this.m_lblQuestion, 0);
            this.Controls.SetChildIndex(this.m_btnNo, 0);
            this.ResumeLayout(false);

        }
    }
}
