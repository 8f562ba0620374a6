namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Forms
{
    partial class TaskExecutionDialog
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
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
        /// Metoda vyžadovaná pro podporu návrháře - neupravovat 
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskExecutionDialog));
            this.layButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new System.Windows.Forms.Button();
            this.lvTasks = new System.Windows.Forms.ListView();
            this.lvTasks_Task = new System.Windows.Forms.ColumnHeader();
            this.lvTasks_Pct = new System.Windows.Forms.ColumnHeader();
            this.lvTasks_Info = new System.Windows.Forms.ColumnHeader();
            this.imglTasks = new System.Windows.Forms.ImageList(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            this.timExecute = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.layButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // layButtons
            // 
            this.layButtons.AutoSize = true;
            this.layButtons.ColumnCount = 1;
            this.layButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layButtons.Controls.Add(this.btnOk, 0, 0);
            this.layButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.layButtons.Location = new System.Drawing.Point(4, 170);
            this.layButtons.Name = "layButtons";
            this.layButtons.Padding = new System.Windows.Forms.Padding(2);
            this.layButtons.RowCount = 1;
            this.layButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layButtons.Size = new System.Drawing.Size(610, 39);
            this.layButtons.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(267, 8);
            this.btnOk.Margin = new System.Windows.Forms.Padding(6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lvTasks
            // 
            this.lvTasks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lvTasks_Task,
            this.lvTasks_Pct,
            this.lvTasks_Info});
            this.lvTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTasks.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvTasks.Location = new System.Drawing.Point(4, 48);
            this.lvTasks.Name = "lvTasks";
            this.lvTasks.Size = new System.Drawing.Size(610, 122);
            this.lvTasks.StateImageList = this.imglTasks;
            this.lvTasks.TabIndex = 2;
            this.lvTasks.UseCompatibleStateImageBehavior = false;
            this.lvTasks.View = System.Windows.Forms.View.Details;
            this.lvTasks.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.lvTasks_ItemMouseHover);
            // 
            // lvTasks_Task
            // 
            this.lvTasks_Task.Text = "Task";
            this.lvTasks_Task.Width = 200;
            // 
            // lvTasks_Pct
            // 
            this.lvTasks_Pct.Text = "";
            // 
            // lvTasks_Info
            // 
            this.lvTasks_Info.Text = "Info";
            // 
            // imglTasks
            // 
            this.imglTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglTasks.ImageStream")));
            this.imglTasks.TransparentColor = System.Drawing.Color.Transparent;
            this.imglTasks.Images.SetKeyName(0, "hourglass.png");
            this.imglTasks.Images.SetKeyName(1, "check2.png");
            this.imglTasks.Images.SetKeyName(2, "delete2.png");
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(4, 24);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(610, 24);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "lblTitle";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timExecute
            // 
            this.timExecute.Interval = 10;
            this.timExecute.Tick += new System.EventHandler(this.timExecute_Tick);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // TaskExecutionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 213);
            this.Controls.Add(this.lvTasks);
            this.Controls.Add(this.layButtons);
            this.Controls.Add(this.lblTitle);
            this.MinimizeBox = false;
            this.Name = "TaskExecutionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.layButtons, 0);
            this.Controls.SetChildIndex(this.lvTasks, 0);
            this.layButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel layButtons;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ListView lvTasks;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ColumnHeader lvTasks_Task;
        private System.Windows.Forms.ColumnHeader lvTasks_Pct;
        private System.Windows.Forms.ImageList imglTasks;
        private System.Windows.Forms.Timer timExecute;
        private System.Windows.Forms.ColumnHeader lvTasks_Info;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
