namespace Fensanix.Sbo.Logex.Gui.Designers
{
    using Fensanix.Foundation.WinGui.Sbo;
    
    
    public class OseScaleDesigner : Fensanix.Sbo.Logex.Gui.Designers.OseBaseDesigner
    {
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private bool m_locked;

        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbActive;

        private System.ComponentModel.BindingList<Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand> m_bindingListScaleCommand;
        private Fensanix.Foundation.WinGui.Sbo.DataGridView m_grdBOLines;

        private System.Windows.Forms.BindingSource m_bindingSourceScaleCommand;

        private Fensanix.Foundation.WinGui.Sbo.Button m_btnDelete;

        private Fensanix.Foundation.WinGui.Sbo.Button m_btnAdd;

        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbCommandType;

        private Fensanix.Foundation.WinGui.Sbo.Button m_btnUpdate;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblUom;

        private Fensanix.Foundation.WinGui.Sbo.ComboBox m_cmbUom;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblScaleDefinition;

        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtScaleDefinition;

        private System.Windows.Forms.DataGridViewTextBoxColumn commandFormatDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;

        private System.Windows.Forms.DataGridViewTextBoxColumn commandTypeDataGridViewTextBoxColumn;

        private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_numMinWeight;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblMinWeight;

        private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_numMaxWeight;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblMaxWeight;

        private Fensanix.Foundation.WinGui.Sbo.NumericEdit m_numAccuracy;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblAccuracy;

        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtDescription;

        private Fensanix.Foundation.WinGui.Sbo.TextBox m_txtCommandFormat;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCommandType;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblDescription;

        private Fensanix.Foundation.WinGui.Sbo.Label m_lblCommandFormat;

        private Fensanix.Foundation.WinGui.Sbo.GroupBox m_gbScaleCommands;

        private Fensanix.Foundation.WinGui.Sbo.CheckBox m_chbUseAsService;
        private System.ComponentModel.IContainer components = null;

        public OseScaleDesigner()
        {
            this.InitializeComponent();
        }
        
        public override void ShowDesigner()
        {
            this.m_locked = true;
            try
            {
                this.m_bindingListScaleCommand = new System.ComponentModel.BindingList<Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand>(TordeniaOseScale.ScaleCommands);
                this.m_bindingSourceScaleCommand.DataSource = this.m_bindingListScaleCommand;

                this.m_chbActive.Checked = this.TordeniaOseScale.Active;
                this.m_chbUseAsService.Checked = this.TordeniaOseScale.UseAsService;
                
                this.FillComboboxWithUom();
                ComboBoxHelper.SetSelectedIndexComboBoxItemKeyName(this.TordeniaOseScale.UomEntry, this.m_cmbUom);
                this.FillComboboxWithCommandTypes();

                this.m_numMinWeight.Text = this.TordeniaOseScale.MinWeight.ToString();
                this.m_numMaxWeight.Text = this.TordeniaOseScale.MaxWeight.ToString();
                this.m_numAccuracy.Text = this.TordeniaOseScale.Accuracy.ToString();
                this.m_txtScaleDefinition.Text = this.TordeniaOseScale.ScaleDefinition;

                this.SetGridDataInControls();
            }
            finally
            {
                this.m_locked = false;
            }
        }

        private void FillComboboxWithCommandTypes()
        {
            this.m_cmbCommandType.Items.Clear();

            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("SetTare",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "SetTare")));
            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("SetZero",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "SetZero")));
            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("GetWeight",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "GetWeight")));
            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("TareReturn",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "TareReturn")));
            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("ZeroReturn",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "ZeroReturn")));
            this.m_cmbCommandType.Items.Add(new Foundation.CommonUI.ComboBoxItemCodeName("WeightReturn",
                Foundation.Utilities.LocalizerHelper.GetMessageWithParameterizedKey(
                    ParentContainer.ScreenLocalizer,
                    "Logex.AddOn.ScaleCommandType.{0}",
                    "WeightReturn")));
        }

        private void FillComboboxWithUom()
        {
            var cursorBackUp = System.Windows.Forms.Cursor.Current;
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.m_cmbUom.BeginUpdate();
                using (var dbConnection = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Default, null, null))
                {
                    var query = SboCommands.GetAllUom(dbConnection.DbTool);
                    using (var dbRes = Foundation.Data.Sbo.Utilities.SboRecordsetHelper.RunQuery(s_log, query, dbConnection, null))
                    {
                        this.m_cmbUom.Items.Clear();
                        while (!dbRes.EoF)
                        {
                            var item = new Foundation.CommonUI.ComboBoxItemKeyName(dbRes.GetTypedValue<int>("UomEntry"), dbRes.GetTypedValue<string>("UomCode"));
                            this.m_cmbUom.Items.Add(item);
                            dbRes.MoveNext();
                        }
                    }
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = cursorBackUp;
                this.m_cmbUom.EndUpdate();
            }
        }

        private void m_chbActive_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.Active = this.m_chbActive.Checked;
                this.ParentContainer.DataChanged();
            }
        }

        private void m_chbUseAsService_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.UseAsService = this.m_chbUseAsService.Checked;
                this.ParentContainer.DataChanged();
            }
        }

        private Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScale TordeniaOseScale
        {
            get
            {
                return ((Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScale)(this.OseBaseObject));
            }
        }

        private void m_btnDelete_Click(object sender, System.EventArgs e)
        {
            if (this.m_bindingSourceScaleCommand.Current != null)
            {
                this.m_bindingSourceScaleCommand.RemoveCurrent();
                this.ParentContainer.DataChanged();
            }
        }

        private void m_btnAdd_Click(object sender, System.EventArgs e)
        {
            if (m_cmbCommandType.SelectedItem != null)
            {
                using (var dbConnection = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Default, null, null))
                {
                    Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand line = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseScaleProvider(dbConnection).GetNewScaleCommandLine(this.TordeniaOseScale);
                    this.SetDataIntoScaleCommandLine(line);
                    this.m_bindingListScaleCommand.Add(line);
                    this.m_bindingSourceScaleCommand.MoveLast();
                }
                this.ParentContainer.DataChanged();
            }
        }

        private void SetDataIntoScaleCommandLine(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand line)
        {
            Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaScaleCommandTypeConvertor convertor = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaScaleCommandTypeConvertor();
            line.CommandType = (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaScaleCommandType)convertor.ConvertColumnToBOProperty(((Foundation.CommonUI.ComboBoxItemCodeName)this.m_cmbCommandType.SelectedItem).Code);
            line.CommandFormat = this.m_txtCommandFormat.Text;
            line.Description = this.m_txtDescription.Text;
        }

        private void m_btnUpdate_Click(object sender, System.EventArgs e)
        {
            if (this.m_bindingSourceScaleCommand.Current != null)
            {
                Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand line = (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand)this.m_bindingSourceScaleCommand.Current;
                this.SetDataIntoScaleCommandLine(line);
                this.m_grdBOLines.Refresh();
                this.ParentContainer.DataChanged();
            }
        }

        private void m_grdBOLines_SelectionChanged(object sender, System.EventArgs e)
        {
            this.SetGridDataInControls();
        }

        private void SetGridDataInControls()
        {
            if (this.m_bindingSourceScaleCommand.Current != null)
            {
                Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand command = (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand)this.m_bindingSourceScaleCommand.Current;

                Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaScaleCommandTypeConvertor convertor = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaScaleCommandTypeConvertor();
                ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName(convertor.ConvertBOPropertyToColumn(command.CommandType).ToString(), this.m_cmbCommandType);
                
                this.m_txtCommandFormat.Text = command.CommandFormat;
                this.m_txtDescription.Text = command.Description;
            }
        }

        private void m_cmbUom_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (this.m_cmbUom.SelectedItem != null)
            {
                TordeniaOseScale.UomEntry = ((Foundation.CommonUI.ComboBoxItemKeyName)this.m_cmbUom.SelectedItem).Key;
                this.ParentContainer.DataChanged();
            }
        }

        private void OseScaleDesigner_BackColorChanged(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control item in this.m_gbScaleCommands.Controls)
            {
                item.BackColor = this.BackColor;
            }
        }

        private void m_numMinWeight_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.MinWeight = System.Convert.ToDouble(this.m_numMinWeight.GetValue());
                this.ParentContainer.DataChanged();
            }
        }

        private void m_numMaxWeight_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.MaxWeight = System.Convert.ToDouble(this.m_numMaxWeight.GetValue());
                this.ParentContainer.DataChanged();
            }
        }

        private void m_numAccuracy_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.Accuracy = System.Convert.ToDouble(this.m_numAccuracy.GetValue());
                this.ParentContainer.DataChanged();
            }
        }

        private void m_txtScaleDefinition_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.m_locked)
            {
                this.TordeniaOseScale.ScaleDefinition = this.m_txtScaleDefinition.Text;
                this.ParentContainer.DataChanged();
            }
        }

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_chbActive = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            this.m_txtDescription = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_txtCommandFormat = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_lblCommandType = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblDescription = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblCommandFormat = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbCommandType = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_btnUpdate = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnDelete = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_btnAdd = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.m_grdBOLines = new Fensanix.Foundation.WinGui.Sbo.DataGridView();
            this.commandFormatDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commandTypeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_bindingSourceScaleCommand = new System.Windows.Forms.BindingSource(this.components);
            this.m_lblUom = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_cmbUom = new Fensanix.Foundation.WinGui.Sbo.ComboBox();
            this.m_gbScaleCommands = new Fensanix.Foundation.WinGui.Sbo.GroupBox();
            this.m_numMaxWeight = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblMaxWeight = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_numAccuracy = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblAccuracy = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_numMinWeight = new Fensanix.Foundation.WinGui.Sbo.NumericEdit();
            this.m_lblMinWeight = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_lblScaleDefinition = new Fensanix.Foundation.WinGui.Sbo.Label();
            this.m_txtScaleDefinition = new Fensanix.Foundation.WinGui.Sbo.TextBox();
            this.m_chbUseAsService = new Fensanix.Foundation.WinGui.Sbo.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceScaleCommand)).BeginInit();
            this.m_gbScaleCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_chbActive
            // 
            this.m_chbActive.AutoSize = true;
            this.m_chbActive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbActive.LocalizationKey = "Logex.AddOn.OseScaleDesigner.ChbIsActive";
            this.m_chbActive.Location = new System.Drawing.Point(11, 8);
            this.m_chbActive.Name = "m_chbActive";
            this.m_chbActive.Size = new System.Drawing.Size(53, 17);
            this.m_chbActive.TabIndex = 0;
            this.m_chbActive.Text = "Active";
            this.m_chbActive.UseVisualStyleBackColor = true;
            this.m_chbActive.CheckStateChanged += new System.EventHandler(this.m_chbActive_CheckStateChanged);
            // 
            // m_txtDescription
            // 
            this.m_txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                        System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtDescription.BackColor = System.Drawing.Color.White;
            this.m_txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtDescription.Location = new System.Drawing.Point(156, 237);
            this.m_txtDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtDescription.Multiline = true;
            this.m_txtDescription.Name = "m_txtDescription";
            this.m_txtDescription.Size = new System.Drawing.Size(314, 20);
            this.m_txtDescription.TabIndex = 18;
            // 
            // m_txtCommandFormat
            // 
            this.m_txtCommandFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                        System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtCommandFormat.BackColor = System.Drawing.Color.White;
            this.m_txtCommandFormat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtCommandFormat.Location = new System.Drawing.Point(156, 216);
            this.m_txtCommandFormat.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtCommandFormat.Multiline = true;
            this.m_txtCommandFormat.Name = "m_txtCommandFormat";
            this.m_txtCommandFormat.Size = new System.Drawing.Size(314, 20);
            this.m_txtCommandFormat.TabIndex = 17;
            // 
            // m_lblCommandType
            // 
            this.m_lblCommandType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblCommandType.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblCommandType";
            this.m_lblCommandType.Location = new System.Drawing.Point(6, 258);
            this.m_lblCommandType.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCommandType.Name = "m_lblCommandType";
            this.m_lblCommandType.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCommandType.Size = new System.Drawing.Size(150, 20);
            this.m_lblCommandType.TabIndex = 16;
            this.m_lblCommandType.Text = "Command type";
            this.m_lblCommandType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblDescription.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblCommandDescription";
            this.m_lblDescription.Location = new System.Drawing.Point(6, 237);
            this.m_lblDescription.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDescription.Name = "m_lblDescription";
            this.m_lblDescription.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblDescription.Size = new System.Drawing.Size(150, 20);
            this.m_lblDescription.TabIndex = 16;
            this.m_lblDescription.Text = "Description";
            this.m_lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblCommandFormat
            // 
            this.m_lblCommandFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lblCommandFormat.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblCommandFormat";
            this.m_lblCommandFormat.Location = new System.Drawing.Point(6, 215);
            this.m_lblCommandFormat.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCommandFormat.Name = "m_lblCommandFormat";
            this.m_lblCommandFormat.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblCommandFormat.Size = new System.Drawing.Size(150, 20);
            this.m_lblCommandFormat.TabIndex = 14;
            this.m_lblCommandFormat.Text = "Command format";
            this.m_lblCommandFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbCommandType
            // 
            this.m_cmbCommandType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left |
                        System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbCommandType.BackColor = System.Drawing.Color.White;
            this.m_cmbCommandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbCommandType.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbCommandType.FormattingEnabled = true;
            this.m_cmbCommandType.LinkedLabelID = null;
            this.m_cmbCommandType.Location = new System.Drawing.Point(156, 258);
            this.m_cmbCommandType.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.m_cmbCommandType.Name = "m_cmbCommandType";
            this.m_cmbCommandType.Size = new System.Drawing.Size(314, 21);
            this.m_cmbCommandType.TabIndex = 1;
            // 
            // m_btnUpdate
            // 
            this.m_btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnUpdate.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnUpdate.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnUpdate.Image = null;
            this.m_btnUpdate.LocalizationKey = "Logex.AddOn.OseScaleDesigner.BtnUpdate";
            this.m_btnUpdate.Location = new System.Drawing.Point(474, 237);
            this.m_btnUpdate.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnUpdate.Name = "m_btnUpdate";
            this.m_btnUpdate.Size = new System.Drawing.Size(75, 20);
            this.m_btnUpdate.TabIndex = 3;
            this.m_btnUpdate.Text = "Update";
            this.m_btnUpdate.UseVisualStyleBackColor = true;
            this.m_btnUpdate.Click += new System.EventHandler(this.m_btnUpdate_Click);
            // 
            // m_btnDelete
            // 
            this.m_btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnDelete.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnDelete.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnDelete.Image = null;
            this.m_btnDelete.LocalizationKey = "Logex.AddOn.OseScaleDesigner.BtnDelete";
            this.m_btnDelete.Location = new System.Drawing.Point(474, 259);
            this.m_btnDelete.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnDelete.Name = "m_btnDelete";
            this.m_btnDelete.Size = new System.Drawing.Size(75, 20);
            this.m_btnDelete.TabIndex = 3;
            this.m_btnDelete.Text = "Delete";
            this.m_btnDelete.UseVisualStyleBackColor = true;
            this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnAdd.GradientColorOne = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(231)))), ((int)(((byte)(188)))));
            this.m_btnAdd.GradientColorTwo = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(209)))), ((int)(((byte)(98)))));
            this.m_btnAdd.Image = null;
            this.m_btnAdd.LocalizationKey = "Logex.AddOn.OseScaleDesigner.BtnAdd";
            this.m_btnAdd.Location = new System.Drawing.Point(474, 216);
            this.m_btnAdd.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 20);
            this.m_btnAdd.TabIndex = 2;
            this.m_btnAdd.Text = "Add";
            this.m_btnAdd.UseVisualStyleBackColor = true;
            this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
            // 
            // m_grdBOLines
            // 
            this.m_grdBOLines.AllowUserToAddRows = false;
            this.m_grdBOLines.AllowUserToOrderColumns = true;
            this.m_grdBOLines.AllowUserToResizeColumns = false;
            this.m_grdBOLines.AllowUserToResizeRows = false;
            this.m_grdBOLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_grdBOLines.AutoGenerateColumns = false;
            this.m_grdBOLines.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_grdBOLines.BackgroundColor = System.Drawing.Color.White;
            this.m_grdBOLines.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grdBOLines.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.m_grdBOLines.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOLines.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.m_grdBOLines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grdBOLines.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.commandFormatDataGridViewTextBoxColumn,
            this.descriptionDataGridViewTextBoxColumn,
            this.commandTypeDataGridViewTextBoxColumn});
            this.m_grdBOLines.DataSource = this.m_bindingSourceScaleCommand;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(231)))), ((int)(((byte)(231)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(221)))), ((int)(((byte)(130)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.m_grdBOLines.DefaultCellStyle = dataGridViewCellStyle2;
            this.m_grdBOLines.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.m_grdBOLines.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.m_grdBOLines.LocalizationKey = "Logex.AddOn.OseScaleDesigner.GridBOLines";
            this.m_grdBOLines.Location = new System.Drawing.Point(6, 15);
            this.m_grdBOLines.MultiSelect = false;
            this.m_grdBOLines.Name = "m_grdBOLines";
            this.m_grdBOLines.ReadOnly = true;
            this.m_grdBOLines.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(209)))), ((int)(((byte)(214)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.m_grdBOLines.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.m_grdBOLines.RowHeadersWidth = 20;
            this.m_grdBOLines.RowTemplate.Height = 20;
            this.m_grdBOLines.RowTemplate.ReadOnly = true;
            this.m_grdBOLines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_grdBOLines.Size = new System.Drawing.Size(543, 197);
            this.m_grdBOLines.TabIndex = 0;
            this.m_grdBOLines.UseBackColorOfColumn = false;
            this.m_grdBOLines.SelectionChanged += new System.EventHandler(this.m_grdBOLines_SelectionChanged);
            // 
            // commandFormatDataGridViewTextBoxColumn
            // 
            this.commandFormatDataGridViewTextBoxColumn.DataPropertyName = "CommandFormat";
            this.commandFormatDataGridViewTextBoxColumn.HeaderText = "CommandFormat";
            this.commandFormatDataGridViewTextBoxColumn.Name = "commandFormatDataGridViewTextBoxColumn";
            this.commandFormatDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            this.descriptionDataGridViewTextBoxColumn.DataPropertyName = "Description";
            this.descriptionDataGridViewTextBoxColumn.HeaderText = "Description";
            this.descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            this.descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // commandTypeDataGridViewTextBoxColumn
            // 
            this.commandTypeDataGridViewTextBoxColumn.DataPropertyName = "CommandType";
            this.commandTypeDataGridViewTextBoxColumn.HeaderText = "CommandType";
            this.commandTypeDataGridViewTextBoxColumn.Name = "commandTypeDataGridViewTextBoxColumn";
            this.commandTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // m_bindingSourceScaleCommand
            // 
            this.m_bindingSourceScaleCommand.DataSource = typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseScaleCommand);
            // 
            // m_lblUom
            // 
            this.m_lblUom.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblUom";
            this.m_lblUom.Location = new System.Drawing.Point(8, 50);
            this.m_lblUom.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblUom.Name = "m_lblUom";
            this.m_lblUom.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblUom.Size = new System.Drawing.Size(143, 20);
            this.m_lblUom.TabIndex = 13;
            this.m_lblUom.Text = "Uom";
            this.m_lblUom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cmbUom
            // 
            this.m_cmbUom.BackColor = System.Drawing.Color.White;
            this.m_cmbUom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbUom.FocusColor = System.Drawing.Color.Khaki;
            this.m_cmbUom.FormattingEnabled = true;
            this.m_cmbUom.LinkedLabelID = null;
            this.m_cmbUom.Location = new System.Drawing.Point(151, 49);
            this.m_cmbUom.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_cmbUom.Name = "m_cmbUom";
            this.m_cmbUom.Size = new System.Drawing.Size(221, 21);
            this.m_cmbUom.TabIndex = 14;
            this.m_cmbUom.SelectionChangeCommitted += new System.EventHandler(this.m_cmbUom_SelectionChangeCommitted);
            // 
            // m_gbScaleCommands
            // 
            this.m_gbScaleCommands.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gbScaleCommands.Controls.Add(this.m_grdBOLines);
            this.m_gbScaleCommands.Controls.Add(this.m_txtDescription);
            this.m_gbScaleCommands.Controls.Add(this.m_btnAdd);
            this.m_gbScaleCommands.Controls.Add(this.m_btnDelete);
            this.m_gbScaleCommands.Controls.Add(this.m_txtCommandFormat);
            this.m_gbScaleCommands.Controls.Add(this.m_btnUpdate);
            this.m_gbScaleCommands.Controls.Add(this.m_cmbCommandType);
            this.m_gbScaleCommands.Controls.Add(this.m_lblCommandType);
            this.m_gbScaleCommands.Controls.Add(this.m_lblCommandFormat);
            this.m_gbScaleCommands.Controls.Add(this.m_lblDescription);
            this.m_gbScaleCommands.LocalizationKey = "Logex.AddOn.OseScaleDesigner.GbCommands";
            this.m_gbScaleCommands.Location = new System.Drawing.Point(7, 134);
            this.m_gbScaleCommands.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_gbScaleCommands.Name = "m_gbScaleCommands";
            this.m_gbScaleCommands.Size = new System.Drawing.Size(559, 285);
            this.m_gbScaleCommands.TabIndex = 23;
            this.m_gbScaleCommands.TabStop = false;
            // 
            // m_numMaxWeight
            // 
            this.m_numMaxWeight.BackColor = System.Drawing.Color.White;
            this.m_numMaxWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numMaxWeight.InputType = ((Fensanix.Foundation.WinGui.Sbo.NumEditType)(Fensanix.Foundation.WinGui.Sbo.NumEditType.Decimal));
            this.m_numMaxWeight.Location = new System.Drawing.Point(151, 92);
            this.m_numMaxWeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numMaxWeight.Multiline = true;
            this.m_numMaxWeight.Name = "m_numMaxWeight";
            this.m_numMaxWeight.Size = new System.Drawing.Size(69, 20);
            this.m_numMaxWeight.TabIndex = 22;
            this.m_numMaxWeight.Text = "0";
            this.m_numMaxWeight.TextChanged += new System.EventHandler(this.m_numMaxWeight_TextChanged);
            // 
            // m_lblMaxWeight
            // 
            this.m_lblMaxWeight.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblMaxWeight";
            this.m_lblMaxWeight.Location = new System.Drawing.Point(8, 92);
            this.m_lblMaxWeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblMaxWeight.Name = "m_lblMaxWeight";
            this.m_lblMaxWeight.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblMaxWeight.Size = new System.Drawing.Size(140, 20);
            this.m_lblMaxWeight.TabIndex = 21;
            this.m_lblMaxWeight.Text = "Max weight";
            this.m_lblMaxWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numAccuracy
            // 
            this.m_numAccuracy.BackColor = System.Drawing.Color.White;
            this.m_numAccuracy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numAccuracy.InputType = ((Fensanix.Foundation.WinGui.Sbo.NumEditType)(Fensanix.Foundation.WinGui.Sbo.NumEditType.Decimal));
            this.m_numAccuracy.Location = new System.Drawing.Point(151, 113);
            this.m_numAccuracy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numAccuracy.Multiline = true;
            this.m_numAccuracy.Name = "m_numAccuracy";
            this.m_numAccuracy.Size = new System.Drawing.Size(69, 20);
            this.m_numAccuracy.TabIndex = 20;
            this.m_numAccuracy.Text = "0";
            this.m_numAccuracy.TextChanged += new System.EventHandler(this.m_numAccuracy_TextChanged);
            // 
            // m_lblAccuracy
            // 
            this.m_lblAccuracy.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblAccuracy";
            this.m_lblAccuracy.Location = new System.Drawing.Point(8, 113);
            this.m_lblAccuracy.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAccuracy.Name = "m_lblAccuracy";
            this.m_lblAccuracy.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblAccuracy.Size = new System.Drawing.Size(140, 20);
            this.m_lblAccuracy.TabIndex = 19;
            this.m_lblAccuracy.Text = "Accuracy";
            this.m_lblAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_numMinWeight
            // 
            this.m_numMinWeight.BackColor = System.Drawing.Color.White;
            this.m_numMinWeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_numMinWeight.InputType = ((Fensanix.Foundation.WinGui.Sbo.NumEditType)(Fensanix.Foundation.WinGui.Sbo.NumEditType.Decimal));
            this.m_numMinWeight.Location = new System.Drawing.Point(151, 71);
            this.m_numMinWeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_numMinWeight.Multiline = true;
            this.m_numMinWeight.Name = "m_numMinWeight";
            this.m_numMinWeight.Size = new System.Drawing.Size(69, 20);
            this.m_numMinWeight.TabIndex = 18;
            this.m_numMinWeight.Text = "0";
            this.m_numMinWeight.TextChanged += new System.EventHandler(this.m_numMinWeight_TextChanged);
            // 
            // m_lblMinWeight
            // 
            this.m_lblMinWeight.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblMinWeight";
            this.m_lblMinWeight.Location = new System.Drawing.Point(8, 71);
            this.m_lblMinWeight.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblMinWeight.Name = "m_lblMinWeight";
            this.m_lblMinWeight.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblMinWeight.Size = new System.Drawing.Size(140, 20);
            this.m_lblMinWeight.TabIndex = 17;
            this.m_lblMinWeight.Text = "Min weight";
            this.m_lblMinWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblScaleDefinition
            // 
            this.m_lblScaleDefinition.LocalizationKey = "Logex.AddOn.OseScaleDesigner.LblScaleDefinitions";
            this.m_lblScaleDefinition.Location = new System.Drawing.Point(8, 28);
            this.m_lblScaleDefinition.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.m_lblScaleDefinition.Name = "m_lblScaleDefinition";
            this.m_lblScaleDefinition.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_lblScaleDefinition.Size = new System.Drawing.Size(143, 20);
            this.m_lblScaleDefinition.TabIndex = 15;
            this.m_lblScaleDefinition.Text = "Scale definition";
            this.m_lblScaleDefinition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_txtScaleDefinition
            // 
            this.m_txtScaleDefinition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtScaleDefinition.BackColor = System.Drawing.Color.White;
            this.m_txtScaleDefinition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_txtScaleDefinition.Location = new System.Drawing.Point(151, 28);
            this.m_txtScaleDefinition.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.m_txtScaleDefinition.Multiline = true;
            this.m_txtScaleDefinition.Name = "m_txtScaleDefinition";
            this.m_txtScaleDefinition.Size = new System.Drawing.Size(309, 20);
            this.m_txtScaleDefinition.TabIndex = 16;
            this.m_txtScaleDefinition.TextChanged += new System.EventHandler(this.m_txtScaleDefinition_TextChanged);
            // 
            // m_chbUseAsService
            // 
            this.m_chbUseAsService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_chbUseAsService.AutoSize = true;
            this.m_chbUseAsService.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_chbUseAsService.LocalizationKey = "Logex.AddOn.OseScaleDesigner.ChbUseAsService";
            this.m_chbUseAsService.Location = new System.Drawing.Point(463, 31);
            this.m_chbUseAsService.Name = "m_chbUseAsService";
            this.m_chbUseAsService.Size = new System.Drawing.Size(93, 17);
            this.m_chbUseAsService.TabIndex = 24;
            this.m_chbUseAsService.Text = "Use as service";
            this.m_chbUseAsService.UseVisualStyleBackColor = true;
            this.m_chbUseAsService.CheckStateChanged += new System.EventHandler(this.m_chbUseAsService_CheckStateChanged);
            // 
            // OseScaleDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_chbUseAsService);
            this.Controls.Add(this.m_gbScaleCommands);
            this.Controls.Add(this.m_numMaxWeight);
            this.Controls.Add(this.m_lblScaleDefinition);
            this.Controls.Add(this.m_lblMaxWeight);
            this.Controls.Add(this.m_lblUom);
            this.Controls.Add(this.m_numAccuracy);
            this.Controls.Add(this.m_cmbUom);
            this.Controls.Add(this.m_lblAccuracy);
            this.Controls.Add(this.m_chbActive);
            this.Controls.Add(this.m_numMinWeight);
            this.Controls.Add(this.m_txtScaleDefinition);
            this.Controls.Add(this.m_lblMinWeight);
            this.Name = "OseScaleDesigner";
            this.Size = new System.Drawing.Size(576, 434);
            this.BackColorChanged += new System.EventHandler(this.OseScaleDesigner_BackColorChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_grdBOLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingSourceScaleCommand)).EndInit();
            this.m_gbScaleCommands.ResumeLayout(false);
            this.m_gbScaleCommands.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
