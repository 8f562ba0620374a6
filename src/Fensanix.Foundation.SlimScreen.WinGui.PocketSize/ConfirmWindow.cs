/*
 * Asks a yes/no question: the Question text goes into the label that fills the upper part of the
 * window, and each button sets DialogResult to its own answer before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Fensanix.Foundation.Common;
using Fensanix.Foundation.SlimScreen.WinGui.Providers;
using Fensanix.Foundation.WinGui.PocketSize;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{   
    public partial class ConfirmWindow : MessageWindow
    {
        public ConfirmWindow()
        {
            InitializeComponent();
        }

        public ConfirmWindow(string workflowId, string screenId, Size parentSize) : base(workflowId, screenId, parentSize)
        {
            InitializeComponent();
        }

        public string Question
        {
            get { return m_lblQuestion.Text; }
            set { m_lblQuestion.Text = value; }
        }
                
        private void m_btnYes_Click(object sender, EventArgs e) 
        {
            // DialogResult is set before Close so a modal caller reads Yes; the No handler does
            // the same with No.
            DialogResult = DialogResult.Yes;
            Close(); 
        }

        private void m_btnNo_Click(object sender, EventArgs e) 
        {
            DialogResult = DialogResult.No;
            Close();         
        }
    } 
}
