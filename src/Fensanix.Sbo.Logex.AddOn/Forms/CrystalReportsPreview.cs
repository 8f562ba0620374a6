/*
 * A Windows Forms window takes a report document, titles itself with the report's file name
 * without its extension, and lists each parameter field beside its current values. The constructor
 * builds the controls before it fills the list. A null document keeps the default title and leaves
 * the list empty.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Preview window for a report document the report printers filled: it names the report file
    /// and lists the parameter values the report is run with. The window owns the document and
    /// disposes it when it closes.
    /// </summary>
    public class CrystalReportsPreview : Fensanix.Foundation.WinGui.Sbo.Form
    {
        private readonly ReportDocument m_reportDocument;

        private ListView m_parametersListView;
        private Fensanix.Foundation.WinGui.Sbo.Button m_btnClose;

        public CrystalReportsPreview(ReportDocument reportDocument)
        {
            // This has to run first, because it creates m_parametersListView, which FillParameters
            // clears and fills.
            InitializeComponent();

            m_reportDocument = reportDocument;
            if (m_reportDocument != null && m_reportDocument.FileName != null)
            {
                this.Text = Path.GetFileNameWithoutExtension(m_reportDocument.FileName);
            }

            FillParameters();
        }

        public ReportDocument ReportDocument
        {
            get { return m_reportDocument; }
        }

        private void FillParameters()
        {
            m_parametersListView.Items.Clear();
            if (m_reportDocument == null)
            {
                return;
            }

            foreach (ParameterField field in m_reportDocument.ParameterFields)
            {
                var values = new System.Collections.Generic.List<string>();
                foreach (ParameterValue value in field.CurrentValues)
                {
                    values.Add(Convert.ToString(value.Value));
                }

                var item = new ListViewItem(field.Name);
                // Values are joined with a comma and a space, so values "A" and "B" show as "A,
                // B". A field with no current values gets an empty value column.
                item.SubItems.Add(string.Join(", ", values));
                m_parametersListView.Items.Add(item);
            }
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Anyone who read the ReportDocument property still holds this document after it is
            // disposed here.
            if (m_reportDocument != null)
            {
                m_reportDocument.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.m_parametersListView = new ListView();
            this.m_btnClose = new Fensanix.Foundation.WinGui.Sbo.Button();
            this.SuspendLayout();
            // 
            // m_parametersListView
            // 
            this.m_parametersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_parametersListView.Columns.Add("Parameter", 200);
            this.m_parametersListView.Columns.Add("Value", 380);
            this.m_parametersListView.FullRowSelect = true;
            this.m_parametersListView.Location = new System.Drawing.Point(12, 12);
            this.m_parametersListView.Name = "m_parametersListView";
            this.m_parametersListView.Size = new System.Drawing.Size(600, 380);
            this.m_parametersListView.TabIndex = 0;
            this.m_parametersListView.View = View.Details;
            // 
            // m_btnClose
            // 
            this.m_btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnClose.LocalizationKey = "Logex.AddOn.CrystalReportsPreview.BtnClose";
            this.m_btnClose.Location = new System.Drawing.Point(537, 400);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(75, 23);
            this.m_btnClose.TabIndex = 1;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.Click += new EventHandler(this.m_btnClose_Click);
            // 
            // CrystalReportsPreview
            // 
            this.ClientSize = new System.Drawing.Size(624, 435);
            this.Controls.Add(this.m_parametersListView);
            this.Controls.Add(this.m_btnClose);
            this.LocalizationKey = "Logex.AddOn.CrystalReportsPreview";
            this.Name = "CrystalReportsPreview";
            this.Text = "Report preview";
            this.ResumeLayout(false);
        }
    }
}
