/*
 * A Windows Forms dialog that starts an external licensing configurator program from a component's
 * install folder when its Run button is clicked. The public constructor builds the controls, keeps
 * the component configuration and then wires the click handler.
 */
using System;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.Tools.GarviRa.Business.Configuration;
using Fensanix.Sbo.Logex.Tools.GarviRa.Providers;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.ConfigurationForms
{
    public class FensanixLicenseServerConfigForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        /// <summary>
        /// Supplies InstallDirectory for the launch and is set only by the public constructor.
        /// </summary>
        private FensanixComponentConfiguration _fensanixLicenseServerComponent;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnRunLicenseConfigurator;
        private System.Windows.Forms.GroupBox grpConfiguration;
        private System.Windows.Forms.Label lblRunLicenseConfigurator;

        public FensanixLicenseServerConfigForm(FensanixComponentConfiguration fensanixLicenseServerComponent)
        {
            InitializeComponent();
            _fensanixLicenseServerComponent = fensanixLicenseServerComponent;
            // Runs after InitializeComponent, because the button exists only once that has run.
            RegisterEvents();
        }

        /// <summary>
        /// Builds the controls but wires no handler, so Run does nothing on such an instance.
        /// </summary>
        private FensanixLicenseServerConfigForm()
        {
            InitializeComponent();
        }
        
        private void BtnRunLicenseConfigurator_Click(object sender, EventArgs e)
        {
            RunLicenseConfigurator();
        }
        private void RegisterEvents()
        {
            btnRunLicenseConfigurator.Click += new EventHandler(BtnRunLicenseConfigurator_Click);
        }
        private void RunLicenseConfigurator()
        {
            // Joins the install folder with the fixed executable name and starts that program
            // without waiting for it to exit.
            System.Diagnostics.Process.Start(System.IO.Path.Combine(_fensanixLicenseServerComponent.InstallDirectory, "Fensanix.Sbo.Logex.Licensing.Configurator.exe"));
        }

        /// <summary>
        /// Empty and without a base call, so whatever the base form does when shown is skipped.
        /// </summary>
        protected override void OnShown(EventArgs e)
        { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.grpConfiguration = new System.Windows.Forms.GroupBox();
            this.btnRunLicenseConfigurator = new System.Windows.Forms.Button();
            this.lblRunLicenseConfigurator = new System.Windows.Forms.Label();
            this.grpConfiguration.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpConfiguration
            // 
            this.grpConfiguration.Controls.Add(this.btnRunLicenseConfigurator);
            this.grpConfiguration.Controls.Add(this.lblRunLicenseConfigurator);
            this.grpConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpConfiguration.Location = new System.Drawing.Point(4, 24);
            this.grpConfiguration.Name = "grpConfiguration";
            this.grpConfiguration.Size = new System.Drawing.Size(271, 130);
            this.grpConfiguration.TabIndex = 0;
            this.grpConfiguration.TabStop = false;
            this.grpConfiguration.Text = "Configuration";
            // 
            // btnRunLicenseConfigurator
            // 
            this.btnRunLicenseConfigurator.Location = new System.Drawing.Point(115, 19);
            this.btnRunLicenseConfigurator.Name = "btnRunLicenseConfigurator";
            this.btnRunLicenseConfigurator.Size = new System.Drawing.Size(75, 23);
            this.btnRunLicenseConfigurator.TabIndex = 1;
            this.btnRunLicenseConfigurator.Text = "Run";
            this.btnRunLicenseConfigurator.UseVisualStyleBackColor = true;
            // 
            // lblRunLicenseConfigurator
            // 
            this.lblRunLicenseConfigurator.AutoSize = true;
            this.lblRunLicenseConfigurator.Location = new System.Drawing.Point(6, 24);
            this.lblRunLicenseConfigurator.Name = "lblRunLicenseConfigurator";
            this.lblRunLicenseConfigurator.Size = new System.Drawing.Size(103, 13);
            this.lblRunLicenseConfigurator.TabIndex = 0;
            this.lblRunLicenseConfigurator.Text = "License configurator";
            // 
            // FensanixLicenseServerConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 162);
            this.Controls.Add(this.grpConfiguration);
            this.MaximizeBox = false;
            this.Name = "FensanixLicenseServerConfigForm";
            this.Text = "GarviRa";
            this.Controls.SetChildIndex(this.grpConfiguration, 0);
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
