using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.Tools.SupportTool.Forms
{
    /// <summary>
    /// Shows a text read-only,, e.g. a small file, a connection string split into its parts or the
    /// details of a log entry.
    /// </summary>
    public class TextViewerForm : Fensanix.Foundation.WinGui.Sbo.Form
    {
        private readonly RichTextBox m_rtbText;

        public TextViewerForm()
        {
            m_rtbText = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9F) };
            this.Controls.Add(m_rtbText);
            this.ClientSize = new Size(800, 500);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Text viewer";
        }

        /// <summary>
        /// The longest text the viewer takes.
        /// </summary>
        public int GetMaxTextLength()
        {
            return m_rtbText.MaxLength;
        }

        /// <summary>
        /// Shows the text under the given title, in the given font or else a fixed-width one.
        /// </summary>
        public void SetTextForView(string title, string text, Font font = null)
        {
            this.Text = title;
            if (font != null)
                m_rtbText.Font = font;
            m_rtbText.Text = text;
        }
    }
}
