/*
 * A user control for creating a route: the user enters a description, picks a loading dock, a date
 * and a proof-of-delivery flag, and OK inserts one route inside a transaction. LoadData must run
 * first, since it fills the loading dock combo from a query over the visible warehouses and OK
 * reads the dock from the combo's selection. On success the control signals DialogResult.OK, and
 * the host can then read CreatedRouteDocEntry. Cancel only signals DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Button = Fensanix.Foundation.WinGui.Sbo.Button;
using CheckBox = Fensanix.Foundation.WinGui.Sbo.CheckBox;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;
using Form = Fensanix.Foundation.WinGui.Sbo.Form;
using Label = Fensanix.Foundation.WinGui.Sbo.Label;
using MessageBox = Fensanix.Foundation.WinGui.Sbo.MessageBox;
using TextBox = Fensanix.Foundation.WinGui.Sbo.TextBox;

namespace Fensanix.Sbo.Logex.Gui
{
	public class CreateRoute : BaseUserControl
	{
		/// <summary>
		/// The logger is passed to the recordset-to-DataSet conversion in LoadData.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Null until a route has been added in m_btnOk_Click. On failure it stays null or keeps
		/// the previous value.
		/// </summary>
		private int? m_createdRouteDocEntry;
		private IContainer components;
		private Label m_lblLoadingDock;
		private TextBox m_txtDescription;
		private ComboBox m_cmbLoadingDock;
		private MonthCalendar m_dtRouteDate;
		private Label m_lblDescription;
		private Label m_lblRouteDate;
		private Button m_btnOk;
		private Button m_btnCancel;
		/// <summary>
		/// Typed with the view class at design time so the combo's members resolve. LoadData
		/// replaces its DataSource with the query's DataTable.
		/// </summary>
		private BindingSource m_tordeniaOseDockWithWarehouseViewBindingSource;
		/// <summary>
		/// Its Checked state is copied to the route's IsPOD flag when OK is clicked.
		/// </summary>
		private CheckBox m_cbPOD;
		

		/// <summary>
		/// Specifies if user control can be expanded or collapsed.
		/// </summary>
		public override bool IsResizable
		{
			get { return false; }
		}

		/// <summary>
		/// Specifies localizer for localization of screen.
		/// </summary>
		public override Foundation.Globalization.Localizer ScreenLocalizer
		{
			set
			{
				base.ScreenLocalizer = value;
				// The hosting form's title key is set only when the control already sits directly
				// in a Form. Otherwise the title stays unlocalized.
				if (Parent is Form)
				{
					((Form)Parent).LocalizationKey = "Logex.AddOn.CreateRouteControl";
				}
			}
		}

        /// <summary>
        /// When the dialog result is OK - we store DocEntry of the new route/container here
        /// </summary>
        public int? CreatedRouteDocEntry
        {
            get { return m_createdRouteDocEntry; }
        }   
 

		/// <summary>
		/// Ctor
		/// </summary>
		public CreateRoute()
		{
			// Dock is set after InitializeComponent, so this value wins over anything set during
			// initialization.
			InitializeComponent();

			// With no docking, the control keeps the size it gets from AutoSize with GrowAndShrink
			// instead of filling its parent.
			Dock = DockStyle.None;
		}

		/// <summary>
		/// Copies the four inputs into a new route, adds it and commits. Every exception, including
		/// one thrown while the scope commits on dispose, goes to the catch below.
		/// </summary>
		private void m_btnOk_Click(object sender, EventArgs e)
		{
			try
			{
				// The using block restores the previous cursor on exit, including when an
				// exception leaves the block.
				using (new CursorHelper(Cursors.WaitCursor))
				{
					// The scope is opened before the connection, so the connection opens inside
					// the ambient transaction.
					using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
					using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
					{
						// The provider uses the connection opened inside the scope, so GetNewBO
						// and AddBO run in that transaction.
						TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(dbConnection);
						TordeniaRoute newRoute = routeProvider.GetNewBO();

						// The text box is multiline, so the description may contain line breaks.
						newRoute.Description = m_txtDescription.Text;
						// SelectedValue holds the dock's Code column, because the combo's
						// ValueMember is "Code".
						newRoute.LoadingDock = m_cmbLoadingDock.SelectedValue.ToString();
						// The calendar can select a range, but only the first selected day is
						// stored.
						newRoute.RouteDate = m_dtRouteDate.SelectionStart;
                        newRoute.IsPOD = m_cbPOD.Checked;
                        

                        routeProvider.AddBO(newRoute);
                        // DocEntry is read after AddBO, so it reflects what the add assigned.
                        m_createdRouteDocEntry = newRoute.DocEntry;

                        // If any earlier step throws, Complete is skipped and disposing the scope
                        // rolls the insert back.
                        transactionScope.Complete();
					}

					// This runs only after the scope and connection are disposed, so the caller
					// sees OK only for a committed route. Errors keep the dialog open.
					OnDialogResultChanged(DialogResult.OK);
				}
			}
			catch (Exception exc)
			{
				// Shows the exception under the localized caption key. DialogResult is not changed
				// here.
				MessageBox.Show(ScreenLocalizer, "Logex.AddOn.CreateRoute.ErrorPopup.Caption", exc);
			}
		}

		/// <summary>
		/// m_createdRouteDocEntry is left as it is, so the host should read CreatedRouteDocEntry
		/// only after an OK result.
		/// </summary>
		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			OnDialogResultChanged(DialogResult.Cancel);
		}

		public override void LoadData(TordeniaDbConnection connection)
		{
            // The method opens its own Sbo connection, and disposes it once the table has been
            // built.
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            {
                TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(dbConnection);

                // The warehouse keys of LogexGuiData.GI.VisibleSboWarehouses and the connection's
                // DbCultureInfo are passed to the query builder. The first argument is passed as
                // null.
                string query = SboCommands.GetQueryGetAllDestinationsForPickList(null, LogexGuiData.GI.VisibleSboWarehouses.Keys, dbConnection.DbCultureInfo);
                // The recordset is disposed when this block ends. The combo binds to the converted
                // DataTable, not to the recordset.
                using (ISboRecordset recordSet = commandProvider.RunQuery(query))
                {
                    // The query's first table replaces the design-time type, so the combo's Name
                    // and Code members bind to its columns.
                    m_tordeniaOseDockWithWarehouseViewBindingSource.DataSource = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordSet).Tables[0];
                }
            }
        }

		/// <summary>
		/// The binding source was created with components as its container, so disposing components
		/// also disposes the binding source.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.m_lblLoadingDock = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtDescription = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_cmbLoadingDock = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_tordeniaOseDockWithWarehouseViewBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_dtRouteDate = new System.Windows.Forms.MonthCalendar();
            this.m_lblDescription = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblRouteDate = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_btnOk = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnCancel = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_cbPOD = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaOseDockWithWarehouseViewBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lblLoadingDock
            // 
            this.m_lblLoadingDock.LocalizationKey = "Logex.AddOn.CreateRouteControl.LblLoadingDock";
            this.m_lblLoadingDock.Location = new System.Drawing.Point(3, 45);
            this.m_lblLoadingDock.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLoadingDock.Name = "m_lblLoadingDock";
            this.m_lblLoadingDock.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblLoadingDock.Size = new System.Drawing.Size(96, 21);
            this.m_lblLoadingDock.TabIndex = 0;
            this.m_lblLoadingDock.Text = "_Loading dock:";
            this.m_lblLoadingDock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtDescription
            // 
            this.m_txtDescription.BackColor = System.Drawing.Color.White;
            this.m_txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtDescription.Location = new System.Drawing.Point(99, 24);
            this.m_txtDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtDescription.Multiline = true;
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Size = new System.Drawing.Size(162, 20);
            this.m_txtDescription.TabIndex = 1;
            // 
            // m_cmbLoadingDock
            // 
            this.m_cmbLoadingDock.BackColor = System.Drawing.Color.White;
            this.m_cmbLoadingDock.DataSource = this.m_tordeniaOseDockWithWarehouseViewBindingSource;
            this.m_cmbLoadingDock.DisplayMember = "Name";
            this.m_cmbLoadingDock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbLoadingDock.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbLoadingDock.FormattingEnabled = true;
            this.m_cmbLoadingDock.LinkedLabelID = null;
            this.m_cmbLoadingDock.Location = new System.Drawing.Point(99, 45);
            this.m_cmbLoadingDock.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbLoadingDock.Name = "m_cmbLoadingDock";
            this.m_cmbLoadingDock.Size = new System.Drawing.Size(162, 21);
            this.m_cmbLoadingDock.TabIndex = 2;
            this.m_cmbLoadingDock.ValueMember = "Code";
            // 
            // m_tordeniaOseDockWithWarehouseViewBindingSource
            // 
            this.m_tordeniaOseDockWithWarehouseViewBindingSource.DataSource = typeof(Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaOseDockWithWarehouseView);
            // 
            // m_dtRouteDate
            // 
            this.m_dtRouteDate.Location = new System.Drawing.Point(99, 67);
            this.m_dtRouteDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_dtRouteDate.Name = "m_dtRouteDate";
            this.m_dtRouteDate.TabIndex = 3;
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.LocalizationKey = "Logex.AddOn.CreateRouteControl.LblDescription";
            this.m_lblDescription.Location = new System.Drawing.Point(3, 24);
            this.m_lblDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDescription.Size = new System.Drawing.Size(96, 20);
            this.m_lblDescription.TabIndex = 4;
            this.m_lblDescription.Text = "_Description:";
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblRouteDate
            // 
            this.m_lblRouteDate.LocalizationKey = "Logex.AddOn.CreateRouteControl.LblRouteDate";
            this.m_lblRouteDate.Location = new System.Drawing.Point(3, 67);
            this.m_lblRouteDate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblRouteDate.Name = "m_lblRouteDate";
            this.m_lblRouteDate.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblRouteDate.Size = new System.Drawing.Size(96, 155);
            this.m_lblRouteDate.TabIndex = 5;
            this.m_lblRouteDate.Text = "_Route date:";
            this.m_lblRouteDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnOk
            // 
            this.m_btnOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnOk.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnOk.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnOk.Image = null;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.OSContainer.BtnOk";
            this.m_btnOk.Location = new System.Drawing.Point(6, 237);
            this.m_btnOk.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 20);
            this.m_btnOk.TabIndex = 6;
            this.m_btnOk.Text = "_OK";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnCancel.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnCancel.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnCancel.Image = null;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.OSContainer.BtnCancel";
            this.m_btnCancel.Location = new System.Drawing.Point(81, 237);
            this.m_btnCancel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 20);
            this.m_btnCancel.TabIndex = 7;
            this.m_btnCancel.Text = "_Cancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_cbPOD
            // 
            this.m_cbPOD.AutoSize = true;
            this.m_cbPOD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_cbPOD.LocalizationKey = "Logex.AddOn.RouteDetailForm.CbPOD";
            this.m_cbPOD.Location = new System.Drawing.Point(99, 3);
            this.m_cbPOD.Name = "m_cbPOD";
            this.m_cbPOD.Size = new System.Drawing.Size(202, 17);
            this.m_cbPOD.TabIndex = 12;
            this.m_cbPOD.Text = "Route for \'Proof of delivery\'?";
            this.m_cbPOD.UseVisualStyleBackColor = true;
            // 
            // CreateRoute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_lblRouteDate);
            this.Controls.Add(this.m_lblDescription);
            this.Controls.Add(this.m_dtRouteDate);
            this.Controls.Add(this.m_cmbLoadingDock);
            this.Controls.Add(this.m_txtDescription);
            this.Controls.Add(this.m_lblLoadingDock);
            this.Controls.Add(this.m_cbPOD);
            this.Name = "CreateRoute";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(329, 260);
            ((System.ComponentModel.ISupportInitialize)(this.m_tordeniaOseDockWithWarehouseViewBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        
		#endregion
	}
}
