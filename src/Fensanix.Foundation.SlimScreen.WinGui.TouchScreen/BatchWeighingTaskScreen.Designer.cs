using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    partial class BatchWeighingTaskScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Objects

        #region DataGrids

        /// <summary>
        /// The data grid control for the weight registration list.
        /// </summary>
        private DataGrid m_dgWeightRegistration;

        #endregion

        #region Layout

        /// <summary>
        /// Adjusts the location of the main items and group.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tlpWeightRegistration;

        #endregion

        #region ButtonsForExtendedWorkflow

        /// <summary>
        /// Represents the button that starts or stops the weighing
        /// </summary>
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnStartStop", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnStartStop;

        /// <summary>
        /// Represents the button that deletes one weight registration row
        /// </summary>
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnDeleteRegistration", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnDeleteRegistration;

        /// <summary>
        /// Represents the button that deletes whole registration list
        /// </summary>
        [Fensanix.Foundation.SlimScreen.Customization.ControlCustomization("btnDeleteAllRegistrations", false)]
        private Fensanix.Foundation.WinGui.TouchScreen.Button m_btnDeleteAllRegistrations;

        #endregion

        #region Timers

        /// <summary>
        /// Timer that requests a refresh of the screen.
        /// </summary>
        private System.Windows.Forms.Timer m_timerRefresh;

        #endregion

        #endregion

        #region Methods

        #region Base Members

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

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_dgWeightRegistration = new DataGrid();
            m_tlpWeightRegistration = new System.Windows.Forms.TableLayoutPanel();
            m_btnStartStop = new Button();
            m_btnDeleteRegistration = new Button();
            m_btnDeleteAllRegistrations = new Button();
            m_timerRefresh = new System.Windows.Forms.Timer(components);
            m_tlpWeightRegistration.SuspendLayout();
            SuspendLayout();
            // 
            // m_dgWeightRegistration
            // 
            m_dgWeightRegistration.AllowNoSelection = true;
            m_dgWeightRegistration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_dgWeightRegistration.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            m_dgWeightRegistration.ColumnHeadersHeight = 23;
            m_dgWeightRegistration.ColumnHeadersVisible = false;
            m_tlpWeightRegistration.SetColumnSpan(m_dgWeightRegistration, 3);
            m_dgWeightRegistration.DataSource = null;
            m_dgWeightRegistration.Location = new System.Drawing.Point(2, 2);
            m_dgWeightRegistration.Margin = new System.Windows.Forms.Padding(2);
            m_dgWeightRegistration.Name = "m_dgWeightRegistration";
            m_dgWeightRegistration.RowHeight = 80;
            m_dgWeightRegistration.Size = new System.Drawing.Size(1020, 518);
            m_dgWeightRegistration.TabIndex = 26;
            m_dgWeightRegistration.Enter += new System.EventHandler(m_dgScale_Enter);
            // 
            // m_tlpWeightRegistration
            // 
            m_tlpWeightRegistration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_tlpWeightRegistration.ColumnCount = 3;
            m_tlpWeightRegistration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            m_tlpWeightRegistration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            m_tlpWeightRegistration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            m_tlpWeightRegistration.Controls.Add(m_btnStartStop, 0, 1);
            m_tlpWeightRegistration.Controls.Add(m_dgWeightRegistration, 0, 0);
            m_tlpWeightRegistration.Controls.Add(m_btnDeleteRegistration, 1, 1);
            m_tlpWeightRegistration.Controls.Add(m_btnDeleteAllRegistrations, 2, 1);
            m_tlpWeightRegistration.Location = new System.Drawing.Point(0, 80);
            m_tlpWeightRegistration.Name = "m_tlpWeightRegistration";
            m_tlpWeightRegistration.RowCount = 2;
            m_tlpWeightRegistration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            m_tlpWeightRegistration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            m_tlpWeightRegistration.Size = new System.Drawing.Size(1024, 622);
            m_tlpWeightRegistration.TabIndex = 28;
            // 
            // m_btnStartStop
            // 
            m_btnStartStop.AllowDrop = true;
            m_btnStartStop.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_btnStartStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btnStartStop.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnStartStop.LocalizationKey = null;
            m_btnStartStop.Location = new System.Drawing.Point(6, 533);
            m_btnStartStop.Margin = new System.Windows.Forms.Padding(6);
            m_btnStartStop.Name = "m_btnStartStop";
            m_btnStartStop.Icon = Button.SampleIcon;
            m_btnStartStop.Size = new System.Drawing.Size(329, 77);
            m_btnStartStop.TabIndex = 27;
            m_btnStartStop.Text = "Start/Stop";
            m_btnStartStop.UseVisualStyleBackColor = false;
            m_btnStartStop.Click += new System.EventHandler(m_btnStartStop_Click);
            // 
            // m_btnDeleteRegistration
            // 
            m_btnDeleteRegistration.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_btnDeleteRegistration.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btnDeleteRegistration.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnDeleteRegistration.LocalizationKey = null;
            m_btnDeleteRegistration.Location = new System.Drawing.Point(347, 533);
            m_btnDeleteRegistration.Margin = new System.Windows.Forms.Padding(6);
            m_btnDeleteRegistration.Name = "m_btnDeleteRegistration";
            m_btnDeleteRegistration.Icon = Button.SampleIcon;
            m_btnDeleteRegistration.Size = new System.Drawing.Size(329, 77);
            m_btnDeleteRegistration.TabIndex = 27;
            m_btnDeleteRegistration.Text = "Delete registration";
            m_btnDeleteRegistration.UseVisualStyleBackColor = false;
            m_btnDeleteRegistration.Click += new System.EventHandler(m_btnDeleteRegistration_Click);
            // 
            // m_btnDeleteAllRegistrations
            // 
            m_btnDeleteAllRegistrations.Anchor = System.Windows.Forms.AnchorStyles.None;
            m_btnDeleteAllRegistrations.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            m_btnDeleteAllRegistrations.Font = new System.Drawing.Font("Verdana", 20.25F);
            m_btnDeleteAllRegistrations.LocalizationKey = null;
            m_btnDeleteAllRegistrations.Location = new System.Drawing.Point(688, 533);
            m_btnDeleteAllRegistrations.Margin = new System.Windows.Forms.Padding(6);
            m_btnDeleteAllRegistrations.Name = "m_btnDeleteAllRegistrations";
            m_btnDeleteAllRegistrations.Icon = Button.SampleIcon;
            m_btnDeleteAllRegistrations.Size = new System.Drawing.Size(330, 77);
            m_btnDeleteAllRegistrations.TabIndex = 27;
            m_btnDeleteAllRegistrations.Text = "Delete all registrations";
            m_btnDeleteAllRegistrations.UseVisualStyleBackColor = false;
            m_btnDeleteAllRegistrations.Click += new System.EventHandler(m_btnDeleteAllRegistrations_Click);
            // 
            // m_timerRefresh
            // 
            m_timerRefresh.Interval = 1000;
            m_timerRefresh.Tick += new System.EventHandler(m_timerRefresh_Tick);
            // 
            // BatchWeighingTaskScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            Controls.Add(m_tlpWeightRegistration);
            Margin = new System.Windows.Forms.Padding(2);
            Name = "BatchWeighingTaskScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_tlpWeightRegistration, 0);
            m_tlpWeightRegistration.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
