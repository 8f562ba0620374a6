/*
 * Provides a form for editing the settings of one fat client batch file. The form asks the manager
 * for a default batch and binds each input control to that object through WinForms data binding.
 * Opening a .bat file replaces the object with one the manager has read, and saving passes the
 * object to the manager with the client's path. The current batch object and the path kept in
 * lblOpenBatchFile are shared by every handler. Any step that replaces the object must then rebind
 * the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.BatchFiles;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    /// <summary>
    /// Edits one fat client batch file at a time. The path of the opened file is kept in
    /// lblOpenBatchFile, and an empty label means the current batch has no file yet.
    /// </summary>
    public class FensanixFatClientConfigForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Creates, reads and writes the batch files. It is assigned only by the public
        /// constructor, so it is null on the designer path.
        /// </summary>
        private BatchFileManager<FatClientBatchFile> _batchFileManager;
        /// <summary>
        /// This is the object every input control is bound to, and edits flow into it through the
        /// bindings. NewBatchFile and a successful OpenBatchFile replace it, and each replacement
        /// is followed by a rebind.
        /// </summary>
        private FatClientBatchFile _currentFatClientBatchFile;
        /// <summary>
        /// Gives the install directory and base assembly used when saving. SaveBatchFile reads it
        /// without a null check.
        /// </summary>
        private FensanixComponentConfiguration _fensanixFatClientComponent;

        /// <summary>
        /// Dispose disposes this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCreateSaveBatchFile;
        private System.Windows.Forms.Button btnNewBatchFile;
        private System.Windows.Forms.Button btnOpenBatchFile;
        private System.Windows.Forms.CheckBox chkBorder;
        private System.Windows.Forms.CheckBox chkFullScreen;
        private System.Windows.Forms.CheckBox chkKeyboard;
        private System.Windows.Forms.CheckBox chkSizable;
        private System.Windows.Forms.GroupBox grpConfiguration;
        private System.Windows.Forms.Label lblApplicationCodes;
        private System.Windows.Forms.Label lblBorder;
        private System.Windows.Forms.Label lblConnectionStringName;
        private System.Windows.Forms.Label lblDeviceInstanceId;
        private System.Windows.Forms.Label lblDevideType;
        private System.Windows.Forms.Label lblFullScreen;
        private System.Windows.Forms.Label lblInitialClientSizeHeight;
        private System.Windows.Forms.Label lblInitialClientSizeWidth;
        private System.Windows.Forms.Label lblKeyboard;
        private System.Windows.Forms.Label lblKeyboardSizeHeigthPercentage;
        private System.Windows.Forms.Label lblOpenBatchFile;
        private System.Windows.Forms.Label lblScreenAssemblies;
        private System.Windows.Forms.Label lblScreenSizeWidthPercentage;
        private System.Windows.Forms.Label lblSizable;
        private Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.ListTextBox txtApplicationCodes;
        private System.Windows.Forms.TextBox txtConnectionStringName;
        private System.Windows.Forms.TextBox txtDeviceInstanceId;
        private System.Windows.Forms.TextBox txtDevideType;
        private System.Windows.Forms.TextBox txtInitialClientSizeHeight;
        private System.Windows.Forms.TextBox txtInitialClientSizeWidth;
        private System.Windows.Forms.TextBox txtKeyboardSizeHeigthPercentage;
        private Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.ListTextBox txtScreenAssemblies;
        private System.Windows.Forms.TextBox txtScreenSizeWidthPercentage;

        public FensanixFatClientConfigForm(FensanixComponentConfiguration fensanixFatClientComponent)
        {
            // This must run first, because RegisterEvents and the bindings use controls that are
            // created here.
            InitializeComponent();
            _fensanixFatClientComponent = fensanixFatClientComponent;
            _batchFileManager = new BatchFileManager<FatClientBatchFile>();
            // The three buttons are hooked only here, so each click runs its handler once.
            RegisterEvents();
            // Must run after the manager is created, because it builds the default batch and binds
            // every control to it.
            NewBatchFile();
        }

        /// <summary>
        /// Wires no button events and leaves the manager and component null.
        /// </summary>
        private FensanixFatClientConfigForm()
        {
            // Only the controls are built here; calling NewBatchFile would fail because
            // _batchFileManager stays null.
            InitializeComponent();
        }
        
        private void BtnCreateSaveBatchFile_Click(object sender, EventArgs e)
        {
            // A false result covers both a cancelled save dialog and a failed write. In both cases
            // the current batch and its path are kept, so the user can try again.
            if (!SaveBatchFile())
            {
                return;
            }
            MessageBox.Show("The batch file has been saved.");
            // Starting a fresh default batch also clears the path, so the next save asks for a new
            // file.
            NewBatchFile();
        }
        private void BtnNewBatchFile_Click(object sender, EventArgs e)
        {
            NewBatchFile();
        }
        private void BtnOpenBatchFile_Click(object sender, EventArgs e)
        {
            OpenBatchFile();
        }
        /// <summary>
        /// This removes the bindings from the thirteen input controls. It must cover the same
        /// controls as InitializeDataBindings, or a later rebind adds a second binding to a control
        /// that still has one.
        /// </summary>
        private void ClearDataBindings()
        {
            txtDevideType.DataBindings.Clear();
            txtDeviceInstanceId.DataBindings.Clear();
            txtConnectionStringName.DataBindings.Clear();
            txtScreenAssemblies.DataBindings.Clear();
            txtApplicationCodes.DataBindings.Clear();
            txtInitialClientSizeWidth.DataBindings.Clear();
            txtInitialClientSizeHeight.DataBindings.Clear();
            txtKeyboardSizeHeigthPercentage.DataBindings.Clear();
            txtScreenSizeWidthPercentage.DataBindings.Clear();
            chkFullScreen.DataBindings.Clear();
            chkSizable.DataBindings.Clear();
            chkKeyboard.DataBindings.Clear();
            chkBorder.DataBindings.Clear();
        }
        /// <summary>
        /// Text boxes bind Text and check boxes bind Checked to the property of the same meaning on
        /// the current batch. With the default update mode, a control's value is written back to
        /// the batch when the control is validated.
        /// </summary>
        private void InitializeDataBindings()
        {
            txtDevideType.DataBindings.Add("Text", _currentFatClientBatchFile, "DeviceType");
            txtDeviceInstanceId.DataBindings.Add("Text", _currentFatClientBatchFile, "DeviceInstanceId");
            txtConnectionStringName.DataBindings.Add("Text", _currentFatClientBatchFile, "ConnectionStringName");
            // The two list fields bind ListDataSource rather than Text; their labels ask for
            // entries separated by ';'.
            txtScreenAssemblies.DataBindings.Add("ListDataSource", _currentFatClientBatchFile, "ScreenAssemblies", true);
            // The fourth argument turns on formatting for both list bindings, so the binding
            // formats the value between the data source and the control.
            txtApplicationCodes.DataBindings.Add("ListDataSource", _currentFatClientBatchFile, "ApplicationCodes", true);
            txtInitialClientSizeWidth.DataBindings.Add("Text", _currentFatClientBatchFile, "InitialClientSizeWidth");
            txtInitialClientSizeHeight.DataBindings.Add("Text", _currentFatClientBatchFile, "InitialClientSizeHeight");
            txtKeyboardSizeHeigthPercentage.DataBindings.Add("Text", _currentFatClientBatchFile, "KeyboardSizeHeigthPercentage");
            txtScreenSizeWidthPercentage.DataBindings.Add("Text", _currentFatClientBatchFile, "ScreenSizeWidthPercentage");
            chkFullScreen.DataBindings.Add("Checked", _currentFatClientBatchFile, "FullScreen");
            chkSizable.DataBindings.Add("Checked", _currentFatClientBatchFile, "Sizable");
            chkKeyboard.DataBindings.Add("Checked", _currentFatClientBatchFile, "Keyboard");
            chkBorder.DataBindings.Add("Checked", _currentFatClientBatchFile, "Border");
        }
        /// <summary>
        /// The default batch replaces whatever was being edited, including any unsaved changes,
        /// with no prompt.
        /// </summary>
        private void NewBatchFile()
        {
            _currentFatClientBatchFile = _batchFileManager.CreateDefaultBatchFile();
            ReinitializeDataBindings();
            // An empty path makes the next save show the save dialog instead of overwriting a
            // file.
            lblOpenBatchFile.Text = "";
        }
        /// <summary>
        /// Cancelling the dialog changes nothing. A missing or unreadable file shows a warning and
        /// leaves the current batch, its bindings and its path unchanged.
        /// </summary>
        private void OpenBatchFile()
        {
            OpenFileDialog openDialog = new OpenFileDialog();

            openDialog.Filter = "Batch|*.bat";
            openDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openDialog.Title = "Please select the batch file.";

            if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (System.IO.File.Exists(openDialog.FileName))
                {
                    List<Exception> exceptions = new List<Exception>();
                    // Read problems are gathered in the list passed by ref. A non-empty list or a
                    // null result is treated as failure, so a batch that was only partly read
                    // never replaces the current one.
                    FatClientBatchFile batchFile = _batchFileManager.ReadBatchFile(openDialog.FileName, ref exceptions);
                    if (exceptions.Count > 0 || batchFile == null)
                    {
                        MessageBox.Show("The batch file could not be read.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Keeping the path here makes the next save write back to this same file.
                    lblOpenBatchFile.Text = openDialog.FileName;
                    _currentFatClientBatchFile = batchFile;
                    // The field now holds the batch just read, so the controls must be rebound to
                    // it.
                    ReinitializeDataBindings();
                }
                else
                {
                    MessageBox.Show("Selected file does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// This is called once from the public constructor. A second call would attach duplicate
        /// handlers, and each click would then run twice.
        /// </summary>
        private void RegisterEvents()
        {
            btnNewBatchFile.Click += new EventHandler(BtnNewBatchFile_Click);
            btnOpenBatchFile.Click += new EventHandler(BtnOpenBatchFile_Click);
            btnCreateSaveBatchFile.Click += new System.EventHandler(this.BtnCreateSaveBatchFile_Click);
        }
        /// <summary>
        /// Clearing must come first: adding a second binding to the same control property throws,
        /// and the old bindings would still point at the previous batch object.
        /// </summary>
        private void ReinitializeDataBindings()
        {
            ClearDataBindings();
            InitializeDataBindings();
        }
        /// <summary>
        /// The method returns true only when the dialog was not cancelled and the write collected
        /// no exceptions. It shows its own error message when the write fails.
        /// </summary>
        private bool SaveBatchFile()
        {
            // An opened batch reuses its own path, so saving overwrites that file without asking;
            // only a batch with no path shows the save dialog.
            string targetFileName = lblOpenBatchFile.Text;
            if (string.IsNullOrEmpty(targetFileName))
            {
                SaveFileDialog saveDiaolg = new SaveFileDialog();
                saveDiaolg.Filter = "Batch|*.bat";
                saveDiaolg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveDiaolg.Title = "Save the batch file.";
                if (saveDiaolg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    targetFileName = saveDiaolg.FileName;
                }
                else
                {
                    // A cancelled dialog returns without a message and writes nothing.
                    return false;
                }
            }

            List<Exception> exceptions = new List<Exception>();
            // The batch file is given the client's full path, the install directory joined with
            // the base assembly, e.g. "C:\App" and "Client.exe" give "C:\App\Client.exe".
            _batchFileManager.WriteBatchFile(targetFileName, _currentFatClientBatchFile, System.IO.Path.Combine(_fensanixFatClientComponent.InstallDirectory, _fensanixFatClientComponent.InstalledComponent.BaseAssembly), ref exceptions);
            // Any collected exception counts as failure, even if part of the file was written.
            if (exceptions.Count > 0)
            {
                MessageBox.Show("The batch file could not be saved.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overriding without calling the base keeps the Shown event from being raised.
        /// </summary>
        protected override void OnShown(EventArgs e)
        { }

        /// <summary>
        /// The container is disposed only when disposing is true. The base class then releases the
        /// form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The group box fills the form and holds every control. Labels sit at x=12 and inputs at
        /// x=180. The text fields start at y=109 and are spaced 26 pixels apart, for example 109,
        /// 135, 161. The four check boxes follow at 20-pixel steps from y=344 to y=404, and
        /// lblOpenBatchFile sits beside the Open button.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpConfiguration = new System.Windows.Forms.GroupBox();
            this.lblOpenBatchFile = new System.Windows.Forms.Label();
            this.chkBorder = new System.Windows.Forms.CheckBox();
            this.chkKeyboard = new System.Windows.Forms.CheckBox();
            this.chkSizable = new System.Windows.Forms.CheckBox();
            this.chkFullScreen = new System.Windows.Forms.CheckBox();
            this.txtApplicationCodes = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.ListTextBox();
            this.txtScreenAssemblies = new Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls.ListTextBox();
            this.lblApplicationCodes = new System.Windows.Forms.Label();
            this.txtScreenSizeWidthPercentage = new System.Windows.Forms.TextBox();
            this.txtKeyboardSizeHeigthPercentage = new System.Windows.Forms.TextBox();
            this.lblBorder = new System.Windows.Forms.Label();
            this.txtInitialClientSizeHeight = new System.Windows.Forms.TextBox();
            this.lblSizable = new System.Windows.Forms.Label();
            this.lblKeyboard = new System.Windows.Forms.Label();
            this.txtInitialClientSizeWidth = new System.Windows.Forms.TextBox();
            this.lblFullScreen = new System.Windows.Forms.Label();
            this.lblScreenSizeWidthPercentage = new System.Windows.Forms.Label();
            this.txtConnectionStringName = new System.Windows.Forms.TextBox();
            this.lblInitialClientSizeHeight = new System.Windows.Forms.Label();
            this.lblKeyboardSizeHeigthPercentage = new System.Windows.Forms.Label();
            this.lblScreenAssemblies = new System.Windows.Forms.Label();
            this.lblInitialClientSizeWidth = new System.Windows.Forms.Label();
            this.txtDeviceInstanceId = new System.Windows.Forms.TextBox();
            this.lblConnectionStringName = new System.Windows.Forms.Label();
            this.txtDevideType = new System.Windows.Forms.TextBox();
            this.lblDeviceInstanceId = new System.Windows.Forms.Label();
            this.btnNewBatchFile = new System.Windows.Forms.Button();
            this.btnOpenBatchFile = new System.Windows.Forms.Button();
            this.btnCreateSaveBatchFile = new System.Windows.Forms.Button();
            this.lblDevideType = new System.Windows.Forms.Label();
            this.grpConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpConfiguration
            // 
            this.grpConfiguration.Controls.Add(this.lblOpenBatchFile);
            this.grpConfiguration.Controls.Add(this.chkBorder);
            this.grpConfiguration.Controls.Add(this.chkKeyboard);
            this.grpConfiguration.Controls.Add(this.chkSizable);
            this.grpConfiguration.Controls.Add(this.chkFullScreen);
            this.grpConfiguration.Controls.Add(this.txtApplicationCodes);
            this.grpConfiguration.Controls.Add(this.txtScreenAssemblies);
            this.grpConfiguration.Controls.Add(this.lblApplicationCodes);
            this.grpConfiguration.Controls.Add(this.txtScreenSizeWidthPercentage);
            this.grpConfiguration.Controls.Add(this.txtKeyboardSizeHeigthPercentage);
            this.grpConfiguration.Controls.Add(this.lblBorder);
            this.grpConfiguration.Controls.Add(this.txtInitialClientSizeHeight);
            this.grpConfiguration.Controls.Add(this.lblSizable);
            this.grpConfiguration.Controls.Add(this.lblKeyboard);
            this.grpConfiguration.Controls.Add(this.txtInitialClientSizeWidth);
            this.grpConfiguration.Controls.Add(this.lblFullScreen);
            this.grpConfiguration.Controls.Add(this.lblScreenSizeWidthPercentage);
            this.grpConfiguration.Controls.Add(this.txtConnectionStringName);
            this.grpConfiguration.Controls.Add(this.lblInitialClientSizeHeight);
            this.grpConfiguration.Controls.Add(this.lblKeyboardSizeHeigthPercentage);
            this.grpConfiguration.Controls.Add(this.lblScreenAssemblies);
            this.grpConfiguration.Controls.Add(this.lblInitialClientSizeWidth);
            this.grpConfiguration.Controls.Add(this.txtDeviceInstanceId);
            this.grpConfiguration.Controls.Add(this.lblConnectionStringName);
            this.grpConfiguration.Controls.Add(this.txtDevideType);
            this.grpConfiguration.Controls.Add(this.lblDeviceInstanceId);
            this.grpConfiguration.Controls.Add(this.btnNewBatchFile);
            this.grpConfiguration.Controls.Add(this.btnOpenBatchFile);
            this.grpConfiguration.Controls.Add(this.btnCreateSaveBatchFile);
            this.grpConfiguration.Controls.Add(this.lblDevideType);
            this.grpConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpConfiguration.Location = new System.Drawing.Point(4, 24);
            this.grpConfiguration.Name = "grpConfiguration";
            this.grpConfiguration.Size = new System.Drawing.Size(398, 431);
            this.grpConfiguration.TabIndex = 0;
            this.grpConfiguration.TabStop = false;
            this.grpConfiguration.Text = "Configuration";
            // 
            // lblOpenBatchFile
            // 
            this.lblOpenBatchFile.AutoSize = true;
            this.lblOpenBatchFile.Location = new System.Drawing.Point(96, 53);
            this.lblOpenBatchFile.Name = "lblOpenBatchFile";
            this.lblOpenBatchFile.Size = new System.Drawing.Size(0, 13);
            this.lblOpenBatchFile.TabIndex = 4;
            // 
            // chkBorder
            // 
            this.chkBorder.AutoSize = true;
            this.chkBorder.Location = new System.Drawing.Point(180, 404);
            this.chkBorder.Name = "chkBorder";
            this.chkBorder.Size = new System.Drawing.Size(15, 14);
            this.chkBorder.TabIndex = 3;
            this.chkBorder.UseVisualStyleBackColor = true;
            // 
            // chkKeyboard
            // 
            this.chkKeyboard.AutoSize = true;
            this.chkKeyboard.Location = new System.Drawing.Point(180, 384);
            this.chkKeyboard.Name = "chkKeyboard";
            this.chkKeyboard.Size = new System.Drawing.Size(15, 14);
            this.chkKeyboard.TabIndex = 3;
            this.chkKeyboard.UseVisualStyleBackColor = true;
            // 
            // chkSizable
            // 
            this.chkSizable.AutoSize = true;
            this.chkSizable.Location = new System.Drawing.Point(180, 364);
            this.chkSizable.Name = "chkSizable";
            this.chkSizable.Size = new System.Drawing.Size(15, 14);
            this.chkSizable.TabIndex = 3;
            this.chkSizable.UseVisualStyleBackColor = true;
            // 
            // chkFullScreen
            // 
            this.chkFullScreen.AutoSize = true;
            this.chkFullScreen.Location = new System.Drawing.Point(180, 344);
            this.chkFullScreen.Name = "chkFullScreen";
            this.chkFullScreen.Size = new System.Drawing.Size(15, 14);
            this.chkFullScreen.TabIndex = 3;
            this.chkFullScreen.UseVisualStyleBackColor = true;
            // 
            // txtApplicationCodes
            // 
            this.txtApplicationCodes.ListDataSource = new string[0];
            this.txtApplicationCodes.Location = new System.Drawing.Point(180, 213);
            this.txtApplicationCodes.Name = "txtApplicationCodes";
            this.txtApplicationCodes.Size = new System.Drawing.Size(200, 20);
            this.txtApplicationCodes.TabIndex = 2;
            // 
            // txtScreenAssemblies
            // 
            this.txtScreenAssemblies.ListDataSource = new string[0];
            this.txtScreenAssemblies.Location = new System.Drawing.Point(180, 187);
            this.txtScreenAssemblies.Name = "txtScreenAssemblies";
            this.txtScreenAssemblies.Size = new System.Drawing.Size(200, 20);
            this.txtScreenAssemblies.TabIndex = 2;
            // 
            // lblApplicationCodes
            // 
            this.lblApplicationCodes.AutoSize = true;
            this.lblApplicationCodes.Location = new System.Drawing.Point(12, 216);
            this.lblApplicationCodes.Name = "lblApplicationCodes";
            this.lblApplicationCodes.Size = new System.Drawing.Size(156, 13);
            this.lblApplicationCodes.TabIndex = 0;
            this.lblApplicationCodes.Text = "Application codes ( ; separated)";
            // 
            // txtScreenSizeWidthPercentage
            // 
            this.txtScreenSizeWidthPercentage.Location = new System.Drawing.Point(180, 317);
            this.txtScreenSizeWidthPercentage.Name = "txtScreenSizeWidthPercentage";
            this.txtScreenSizeWidthPercentage.Size = new System.Drawing.Size(200, 20);
            this.txtScreenSizeWidthPercentage.TabIndex = 2;
            // 
            // txtKeyboardSizeHeigthPercentage
            // 
            this.txtKeyboardSizeHeigthPercentage.Location = new System.Drawing.Point(180, 291);
            this.txtKeyboardSizeHeigthPercentage.Name = "txtKeyboardSizeHeigthPercentage";
            this.txtKeyboardSizeHeigthPercentage.Size = new System.Drawing.Size(200, 20);
            this.txtKeyboardSizeHeigthPercentage.TabIndex = 2;
            // 
            // lblBorder
            // 
            this.lblBorder.AutoSize = true;
            this.lblBorder.Location = new System.Drawing.Point(12, 404);
            this.lblBorder.Name = "lblBorder";
            this.lblBorder.Size = new System.Drawing.Size(38, 13);
            this.lblBorder.TabIndex = 0;
            this.lblBorder.Text = "Border";
            // 
            // txtInitialClientSizeHeight
            // 
            this.txtInitialClientSizeHeight.Location = new System.Drawing.Point(180, 265);
            this.txtInitialClientSizeHeight.Name = "txtInitialClientSizeHeight";
            this.txtInitialClientSizeHeight.Size = new System.Drawing.Size(200, 20);
            this.txtInitialClientSizeHeight.TabIndex = 2;
            // 
            // lblSizable
            // 
            this.lblSizable.AutoSize = true;
            this.lblSizable.Location = new System.Drawing.Point(12, 364);
            this.lblSizable.Name = "lblSizable";
            this.lblSizable.Size = new System.Drawing.Size(41, 13);
            this.lblSizable.TabIndex = 0;
            this.lblSizable.Text = "Sizable";
            // 
            // lblKeyboard
            // 
            this.lblKeyboard.AutoSize = true;
            this.lblKeyboard.Location = new System.Drawing.Point(12, 384);
            this.lblKeyboard.Name = "lblKeyboard";
            this.lblKeyboard.Size = new System.Drawing.Size(52, 13);
            this.lblKeyboard.TabIndex = 0;
            this.lblKeyboard.Text = "Keyboard";
            // 
            // txtInitialClientSizeWidth
            // 
            this.txtInitialClientSizeWidth.Location = new System.Drawing.Point(180, 239);
            this.txtInitialClientSizeWidth.Name = "txtInitialClientSizeWidth";
            this.txtInitialClientSizeWidth.Size = new System.Drawing.Size(200, 20);
            this.txtInitialClientSizeWidth.TabIndex = 2;
            // 
            // lblFullScreen
            // 
            this.lblFullScreen.AutoSize = true;
            this.lblFullScreen.Location = new System.Drawing.Point(12, 344);
            this.lblFullScreen.Name = "lblFullScreen";
            this.lblFullScreen.Size = new System.Drawing.Size(55, 13);
            this.lblFullScreen.TabIndex = 0;
            this.lblFullScreen.Text = "Fullscreen";
            // 
            // lblScreenSizeWidthPercentage
            // 
            this.lblScreenSizeWidthPercentage.AutoSize = true;
            this.lblScreenSizeWidthPercentage.Location = new System.Drawing.Point(12, 320);
            this.lblScreenSizeWidthPercentage.Name = "lblScreenSizeWidthPercentage";
            this.lblScreenSizeWidthPercentage.Size = new System.Drawing.Size(147, 13);
            this.lblScreenSizeWidthPercentage.TabIndex = 0;
            this.lblScreenSizeWidthPercentage.Text = "Screen size width percentage";
            // 
            // txtConnectionStringName
            // 
            this.txtConnectionStringName.Location = new System.Drawing.Point(180, 161);
            this.txtConnectionStringName.Name = "txtConnectionStringName";
            this.txtConnectionStringName.Size = new System.Drawing.Size(200, 20);
            this.txtConnectionStringName.TabIndex = 2;
            // 
            // lblInitialClientSizeHeight
            // 
            this.lblInitialClientSizeHeight.AutoSize = true;
            this.lblInitialClientSizeHeight.Location = new System.Drawing.Point(12, 268);
            this.lblInitialClientSizeHeight.Name = "lblInitialClientSizeHeight";
            this.lblInitialClientSizeHeight.Size = new System.Drawing.Size(112, 13);
            this.lblInitialClientSizeHeight.TabIndex = 0;
            this.lblInitialClientSizeHeight.Text = "Initial client size height";
            // 
            // lblKeyboardSizeHeigthPercentage
            // 
            this.lblKeyboardSizeHeigthPercentage.AutoSize = true;
            this.lblKeyboardSizeHeigthPercentage.Location = new System.Drawing.Point(12, 294);
            this.lblKeyboardSizeHeigthPercentage.Name = "lblKeyboardSizeHeigthPercentage";
            this.lblKeyboardSizeHeigthPercentage.Size = new System.Drawing.Size(162, 13);
            this.lblKeyboardSizeHeigthPercentage.TabIndex = 0;
            this.lblKeyboardSizeHeigthPercentage.Text = "Keyboard size heigth percentage";
            // 
            // lblScreenAssemblies
            // 
            this.lblScreenAssemblies.AutoSize = true;
            this.lblScreenAssemblies.Location = new System.Drawing.Point(12, 190);
            this.lblScreenAssemblies.Name = "lblScreenAssemblies";
            this.lblScreenAssemblies.Size = new System.Drawing.Size(160, 13);
            this.lblScreenAssemblies.TabIndex = 0;
            this.lblScreenAssemblies.Text = "Screen assemblies ( ; separated)";
            // 
            // lblInitialClientSizeWidth
            // 
            this.lblInitialClientSizeWidth.AutoSize = true;
            this.lblInitialClientSizeWidth.Location = new System.Drawing.Point(12, 242);
            this.lblInitialClientSizeWidth.Name = "lblInitialClientSizeWidth";
            this.lblInitialClientSizeWidth.Size = new System.Drawing.Size(108, 13);
            this.lblInitialClientSizeWidth.TabIndex = 0;
            this.lblInitialClientSizeWidth.Text = "Initial client size width";
            // 
            // txtDeviceInstanceId
            // 
            this.txtDeviceInstanceId.Location = new System.Drawing.Point(180, 135);
            this.txtDeviceInstanceId.Name = "txtDeviceInstanceId";
            this.txtDeviceInstanceId.Size = new System.Drawing.Size(200, 20);
            this.txtDeviceInstanceId.TabIndex = 2;
            // 
            // lblConnectionStringName
            // 
            this.lblConnectionStringName.AutoSize = true;
            this.lblConnectionStringName.Location = new System.Drawing.Point(12, 164);
            this.lblConnectionStringName.Name = "lblConnectionStringName";
            this.lblConnectionStringName.Size = new System.Drawing.Size(115, 13);
            this.lblConnectionStringName.TabIndex = 0;
            this.lblConnectionStringName.Text = "Connectionstring name";
            // 
            // txtDevideType
            // 
            this.txtDevideType.Location = new System.Drawing.Point(180, 109);
            this.txtDevideType.Name = "txtDevideType";
            this.txtDevideType.Size = new System.Drawing.Size(200, 20);
            this.txtDevideType.TabIndex = 2;
            // 
            // lblDeviceInstanceId
            // 
            this.lblDeviceInstanceId.AutoSize = true;
            this.lblDeviceInstanceId.Location = new System.Drawing.Point(12, 138);
            this.lblDeviceInstanceId.Name = "lblDeviceInstanceId";
            this.lblDeviceInstanceId.Size = new System.Drawing.Size(98, 13);
            this.lblDeviceInstanceId.TabIndex = 0;
            this.lblDeviceInstanceId.Text = "Device instance ID";
            // 
            // btnNewBatchFile
            // 
            this.btnNewBatchFile.AutoSize = true;
            this.btnNewBatchFile.Location = new System.Drawing.Point(12, 19);
            this.btnNewBatchFile.Name = "btnNewBatchFile";
            this.btnNewBatchFile.Size = new System.Drawing.Size(78, 23);
            this.btnNewBatchFile.TabIndex = 1;
            this.btnNewBatchFile.Text = "New";
            this.btnNewBatchFile.UseVisualStyleBackColor = true;
            // 
            // btnOpenBatchFile
            // 
            this.btnOpenBatchFile.AutoSize = true;
            this.btnOpenBatchFile.Location = new System.Drawing.Point(12, 48);
            this.btnOpenBatchFile.Name = "btnOpenBatchFile";
            this.btnOpenBatchFile.Size = new System.Drawing.Size(78, 23);
            this.btnOpenBatchFile.TabIndex = 1;
            this.btnOpenBatchFile.Text = "Open";
            this.btnOpenBatchFile.UseVisualStyleBackColor = true;
            // 
            // btnCreateSaveBatchFile
            // 
            this.btnCreateSaveBatchFile.AutoSize = true;
            this.btnCreateSaveBatchFile.Location = new System.Drawing.Point(12, 77);
            this.btnCreateSaveBatchFile.Name = "btnCreateSaveBatchFile";
            this.btnCreateSaveBatchFile.Size = new System.Drawing.Size(78, 23);
            this.btnCreateSaveBatchFile.TabIndex = 1;
            this.btnCreateSaveBatchFile.Text = "Create/Save";
            this.btnCreateSaveBatchFile.UseVisualStyleBackColor = true;
            // 
            // lblDevideType
            // 
            this.lblDevideType.AutoSize = true;
            this.lblDevideType.Location = new System.Drawing.Point(12, 112);
            this.lblDevideType.Name = "lblDevideType";
            this.lblDevideType.Size = new System.Drawing.Size(64, 13);
            this.lblDevideType.TabIndex = 0;
            this.lblDevideType.Text = "Devide type";
            // 
            // FensanixFatClientConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 463);
            this.Controls.Add(this.grpConfiguration);
            this.MaximizeBox = false;
            this.Name = "FensanixFatClientConfigForm";
            this.Controls.SetChildIndex(this.grpConfiguration, 0);
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
