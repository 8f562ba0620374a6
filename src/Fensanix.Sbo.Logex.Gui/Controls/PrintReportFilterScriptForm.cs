/*
 * Modal editor dialog for a filter script, wrapping one docked control. Callers set the event type
 * and open it through ShowDialogUsing, and read or write the script through ScriptText; each time
 * it is shown it localizes itself and moves the caret into the script body.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    public class PrintReportFilterScriptForm : Foundation.WinGui.Sbo.Form
    {
        private System.ComponentModel.IContainer components = null;
        private PrintReportFilterScriptControl m_control;

        public string ScriptText
        {
            get { return m_control.m_txtFilterScript.Text; }
            set { m_control.m_txtFilterScript.Text = value; }
        }

        public PrintReportFilterScriptForm()
        {
            InitializeComponent();
        }

        private void m_control_VisibleChanged(object sender, EventArgs e)
        {
            // The handler fires on both show and hide, and this checks the form's own Visible, so
            // hiding does nothing.
            if (Visible)
            {
                ScreenLocalizer.LocalizeControl(this);
                var iIndex = m_control.m_txtFilterScript.Text.IndexOf(" PrintReport(", StringComparison.Ordinal);
                if (iIndex >= 0)
                {
                    // The search starts at the " PrintReport(" match, so a "{" earlier in the text
                    // is ignored; with no match the caret is left where it was.
                    iIndex = m_control.m_txtFilterScript.Text.IndexOf("{", iIndex, StringComparison.Ordinal);
                    if (iIndex >= 0)
                    {
                        // A zero-length selection just places the caret, for example at 43 for a
                        // brace at 40.
                        m_control.m_txtFilterScript.Select(iIndex + 3, 0);
                    }
                }
                m_control.m_txtFilterScript.Focus();
            }
        }

        private void PrintReportFilterScriptForm_Load(object sender, EventArgs e)
        {
            m_control.ScreenLocalizer = ScreenLocalizer;
        }

        public DialogResult ShowDialogUsing(TordeniaPrintReportEventType eventType)
        {
            // Set before ShowDialog so the control has the event type for the whole modal session.
            m_control.EventType = eventType;
            return ShowDialog();
        }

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
            this.m_control = new Fensanix.Sbo.Logex.Gui.Controls.PrintReportFilterScriptControl();
            this.SuspendLayout();
            // 
            // m_control
            // 
            this.m_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_control.Location = new System.Drawing.Point(4, 24);
            this.m_control.Name = "m_control";
            this.m_control.ScreenLocalizer = null;
            this.m_control.ShowFormProvider = null;
            this.m_control.Size = new System.Drawing.Size(717, 429);
            this.m_control.TabIndex = 18;
            this.m_control.VisibleChanged += new System.EventHandler(this.m_control_VisibleChanged);
            // 
            // PrintReportFilterScriptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 457);
            this.Controls.Add(this.m_control);
            this.LocalizationKey = "Logex.AddOn.PrintReportFilterScriptForm";
            this.Name = "PrintReportFilterScriptForm";
            this.Text = "PrintReportFilterScriptForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.PrintReportFilterScriptForm_Load);
            this.Controls.SetChildIndex(this.m_control, 0);
            this.ResumeLayout(false);

        }
    }
}
