using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Shipping
{
    partial class SelectRouteScreen
    {
        /// <summary>
        /// The local logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Controls

        /// <summary>
        /// The datagrid that shows the route list.
        /// </summary>
        private Fensanix.Foundation.WinGui.TouchScreen.DataGrid m_dgRoute;
        /// <summary>
        /// The input text box of route to filter the grid.
        /// </summary>
        [ControlCustomization("txtRoute", false)]
        private TextBoxWithHint m_txtRoute;

        #endregion

        #region ISelectRouteScreen Members

        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        Fensanix.Foundation.Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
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

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_dgRoute = new Fensanix.Foundation.WinGui.TouchScreen.DataGrid();
            this.m_txtRoute = new Fensanix.Foundation.WinGui.TouchScreen.TextBoxWithHint();
            this.SuspendLayout();
            // 
            // m_dgRoute
            // 
            this.m_dgRoute.Anchor = AnchorStyles.Top | AnchorStyles.Bottom
                                                     | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dgRoute.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.m_dgRoute.ColumnHeadersHeight = 4;
            this.m_dgRoute.ColumnHeadersVisible = false;
            this.m_dgRoute.DataSource = null;
            this.m_dgRoute.Location = new System.Drawing.Point(0, 150);
            this.m_dgRoute.Margin = new Padding(2);
            this.m_dgRoute.MultiSelect = false;
            this.m_dgRoute.Name = "m_dgRoute";
            this.m_dgRoute.RowHeight = 55;
            this.m_dgRoute.Size = new System.Drawing.Size(1024, 558);
            this.m_dgRoute.TabIndex = 25;
            this.m_dgRoute.Enter += new System.EventHandler(this.m_dgRoute_Enter);
            // 
            // m_txtRoute
            // 
            this.m_txtRoute.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.m_txtRoute.BorderStyle = BorderStyle.FixedSingle;
            this.m_txtRoute.Font = new System.Drawing.Font("Verdana", 20.25F,
                    System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_txtRoute.ForeColor = System.Drawing.Color.Black;
            this.m_txtRoute.LocalizationKey = null;
            this.m_txtRoute.Location = new System.Drawing.Point(3, 98);
            this.m_txtRoute.Margin = new Padding(2);
            this.m_txtRoute.Name = "m_txtRoute";
            this.m_txtRoute.Size = new System.Drawing.Size(1018, 40);
            this.m_txtRoute.TabIndex = 26;
            this.m_txtRoute.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_txtRoute.TextChanged += new System.EventHandler(m_txtRoute_TextChanged);
            // 
            // SelectRouteScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.m_txtRoute);
            this.Controls.Add(this.m_dgRoute);
            this.Margin = new Padding(2);
            this.Name = "SelectRouteScreen";
            this.Controls.SetChildIndex(this.m_keyboard, 0);
            this.Controls.SetChildIndex(this.m_dgRoute, 0);
            this.Controls.SetChildIndex(this.m_txtRoute, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
