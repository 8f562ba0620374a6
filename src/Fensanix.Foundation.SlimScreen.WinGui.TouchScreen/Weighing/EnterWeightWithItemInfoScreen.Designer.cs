namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing
{
    using System;
    using Fensanix.Foundation.SlimScreen.Interfaces;
    using Fensanix.Foundation.WinGui.TouchScreen;
    using Fensanix.Foundation.SlimScreen.Customization;

    partial class EnterWeightWithItemInfoScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Implementation of IBaseScreen

        Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                this.BaseReplyChannel = value;
            }
        }

        //IBaseScreen.ListOfQuickAccessButtons
        global::Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> Fensanix.Foundation.SlimScreen.Interfaces.IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                this.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                this.CallingWorkflow = value;
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_btnTare = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_btnZero = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.m_txtScaleWeight = new Fensanix.Foundation.WinGui.TouchScreen.TextBox();
            this.numericKeyboard1 = new Fensanix.Foundation.WinGui.TouchScreen.NumericKeyboard();
            this.m_btnSwitchScale = new Fensanix.Foundation.WinGui.TouchScreen.Button();
            this.tmrAnimation = new System.Windows.Forms.Timer(this.components);
            this.lblScaleCode = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.lblCurrentScale = new Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.scaleCommandsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_itemInfoVisualizer = new ItemInfoVisualizer();
            this.flowLayoutPanel1.SuspendLayout();
            this.scaleCommandsLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnTare
            // 
            this.m_btnTare.AllowResizeOfFont = false;
            this.m_btnTare.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnTare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnTare.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnTare.HideKey = null;
            this.m_btnTare.LocalizationKey = null;
            this.m_btnTare.Location = new System.Drawing.Point(353, 3);
            this.m_btnTare.MinimumFontSize = 8F;
            this.m_btnTare.Name = "m_btnTare";
            this.m_btnTare.Icon = Button.SampleIcon;
            this.m_btnTare.Size = new System.Drawing.Size(190, 53);
            this.m_btnTare.TabIndex = 31;
            this.m_btnTare.Text = "Tare";
            this.m_btnTare.UseVisualStyleBackColor = false;
            this.m_btnTare.Click += new System.EventHandler(this.m_btnTare_Click);
            // 
            // m_btnZero
            // 
            this.m_btnZero.AllowResizeOfFont = false;
            this.m_btnZero.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.m_btnZero.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnZero.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnZero.HideKey = null;
            this.m_btnZero.LocalizationKey = null;
            this.m_btnZero.Location = new System.Drawing.Point(54, 3);
            this.m_btnZero.MinimumFontSize = 8F;
            this.m_btnZero.Name = "m_btnZero";
            this.m_btnZero.Icon = Button.SampleIcon;
            this.m_btnZero.Size = new System.Drawing.Size(190, 53);
            this.m_btnZero.TabIndex = 32;
            this.m_btnZero.Text = "Zero";
            this.m_btnZero.UseVisualStyleBackColor = false;
            this.m_btnZero.Click += new System.EventHandler(this.m_btnZero_Click);
            // 
            // m_txtScaleWeight
            // 
            this.m_txtScaleWeight.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.m_txtScaleWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtScaleWeight.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_txtScaleWeight.ForeColor = System.Drawing.Color.Black;
            this.m_txtScaleWeight.LocalizationKey = null;
            this.m_txtScaleWeight.Location = new System.Drawing.Point(232, 128);
            this.m_txtScaleWeight.Name = "m_txtScaleWeight";
            this.m_txtScaleWeight.Size = new System.Drawing.Size(598, 40);
            this.m_txtScaleWeight.TabIndex = 33;
            this.m_txtScaleWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtScaleWeight.UseWaitCursor = true;
            this.m_txtScaleWeight.TextChanged += new System.EventHandler(this.m_txtScaleWeight_TextChanged);
            this.m_txtScaleWeight.Enter += new System.EventHandler(this.m_txtScaleWeight_Enter);
            this.m_txtScaleWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_txtScaleWeight_KeyPress);
            this.m_txtScaleWeight.Leave += new System.EventHandler(this.m_txtScaleWeight_Leave);
            this.m_txtScaleWeight.Validating += new System.ComponentModel.CancelEventHandler(this.m_txtScaleWeight_Validating);
            // 
            // numericKeyboard1
            // 
            this.numericKeyboard1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.numericKeyboard1.Location = new System.Drawing.Point(667, 251);
            this.numericKeyboard1.Name = "numericKeyboard1";
            this.numericKeyboard1.Size = new System.Drawing.Size(326, 252);
            this.numericKeyboard1.TabIndex = 34;
            // 
            // m_btnSwitchScale
            // 
            this.m_btnSwitchScale.AllowResizeOfFont = false;
            this.m_btnSwitchScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_btnSwitchScale.Font = new System.Drawing.Font("Verdana", 20.25F);
            this.m_btnSwitchScale.HideKey = null;
            this.m_btnSwitchScale.LocalizationKey = null;
            this.m_btnSwitchScale.Location = new System.Drawing.Point(304, 3);
            this.m_btnSwitchScale.MinimumFontSize = 8F;
            this.m_btnSwitchScale.Name = "m_btnSwitchScale";
            this.m_btnSwitchScale.Icon = Button.SampleIcon;
            this.m_btnSwitchScale.Size = new System.Drawing.Size(200, 49);
            this.m_btnSwitchScale.TabIndex = 36;
            this.m_btnSwitchScale.Text = "Switch scale";
            this.m_btnSwitchScale.UseVisualStyleBackColor = false;
            this.m_btnSwitchScale.Click += new System.EventHandler(this.btnSelectScale_Click);
            // 
            // tmrAnimation
            // 
            this.tmrAnimation.Enabled = true;
            this.tmrAnimation.Interval = 500;
            this.tmrAnimation.Tick += new System.EventHandler(this.tmrAnimation_Tick);
            // 
            // lblScaleCode
            // 
            this.lblScaleCode.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblScaleCode.AutoSize = true;
            this.lblScaleCode.LocalizationKey = null;
            this.lblScaleCode.Location = new System.Drawing.Point(3, 11);
            this.lblScaleCode.Name = "lblScaleCode";
            this.lblScaleCode.Size = new System.Drawing.Size(170, 32);
            this.lblScaleCode.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.lblScaleCode.TabIndex = 37;
            this.lblScaleCode.Text = "Scale code:";
            this.lblScaleCode.UseMnemonic = false;
            // 
            // lblCurrentScale
            // 
            this.lblCurrentScale.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCurrentScale.AutoSize = true;
            this.lblCurrentScale.LocalizationKey = null;
            this.lblCurrentScale.Location = new System.Drawing.Point(179, 11);
            this.lblCurrentScale.Name = "lblCurrentScale";
            this.lblCurrentScale.Size = new System.Drawing.Size(119, 32);
            this.lblCurrentScale.Style = Fensanix.Foundation.WinGui.TransparentLabelStyle.Normal;
            this.lblCurrentScale.TabIndex = 38;
            this.lblCurrentScale.Text = "Scale01";
            this.lblCurrentScale.UseMnemonic = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.flowLayoutPanel1.Controls.Add(this.lblScaleCode);
            this.flowLayoutPanel1.Controls.Add(this.lblCurrentScale);
            this.flowLayoutPanel1.Controls.Add(this.m_btnSwitchScale);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 445);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(599, 52);
            this.flowLayoutPanel1.TabIndex = 39;
            // 
            // scaleCommandsLayoutPanel
            // 
            this.scaleCommandsLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scaleCommandsLayoutPanel.ColumnCount = 2;
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnZero, 0, 0);
            this.scaleCommandsLayoutPanel.Controls.Add(this.m_btnTare, 1, 0);
            this.scaleCommandsLayoutPanel.Location = new System.Drawing.Point(232, 186);
            this.scaleCommandsLayoutPanel.Name = "scaleCommandsLayoutPanel";
            this.scaleCommandsLayoutPanel.RowCount = 1;
            this.scaleCommandsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.scaleCommandsLayoutPanel.Size = new System.Drawing.Size(598, 59);
            this.scaleCommandsLayoutPanel.TabIndex = 40;
            // 
            // m_itemInfoVisualizer
            // 
            this.m_itemInfoVisualizer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_itemInfoVisualizer.Location = new System.Drawing.Point(0, 503);
            this.m_itemInfoVisualizer.Name = "m_itemInfoVisualizer";
            this.m_itemInfoVisualizer.Size = new System.Drawing.Size(1024, 207);
            this.m_itemInfoVisualizer.TabIndex = 41;
            // 
            // EnterWeightWithItemInfoScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericKeyboard1);
            this.Controls.Add(this.m_itemInfoVisualizer);
            this.Controls.Add(this.scaleCommandsLayoutPanel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.m_txtScaleWeight);
            this.Name = "EnterWeightWithItemInfoScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_txtScaleWeight, 0);
            this.Controls.SetChildIndex(this.flowLayoutPanel1, 0);
            this.Controls.SetChildIndex(this.scaleCommandsLayoutPanel, 0);
            this.Controls.SetChildIndex(this.m_itemInfoVisualizer, 0);
            this.Controls.SetChildIndex(this.numericKeyboard1, 0);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.scaleCommandsLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        [ControlCustomization("btnTare")]
        private Button m_btnTare;
        [ControlCustomization("btnZero")]
        private Button m_btnZero;
        [ControlCustomization("txtScaleWeight")]
        private TextBox m_txtScaleWeight;
        private NumericKeyboard numericKeyboard1;
        [ControlCustomization("btnSWitchScale")]
        private Button m_btnSwitchScale;
        private System.Windows.Forms.Timer tmrAnimation;
        [ControlCustomization("lblScaleCode")]
        private TransparentStyledLabel lblScaleCode;
        [ControlCustomization("lblCurrentScale")]
        private TransparentStyledLabel lblCurrentScale;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel scaleCommandsLayoutPanel;

        private ItemInfoVisualizer m_itemInfoVisualizer;
    }
}
