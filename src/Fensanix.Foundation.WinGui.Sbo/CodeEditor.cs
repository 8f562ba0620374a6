using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Rich text box for script text: ResetSyntax colours keywords, comments and strings, FindText
    /// searches from the caret, and FocusColor is the back colour while it has the focus.
    /// </summary>
    public class CodeEditor : System.Windows.Forms.RichTextBox
    {
        private static readonly Regex s_syntax = new Regex(
            @"(?<comment>//[^\n]*|/\*.*?\*/)|(?<string>@?""(?:[^""\\\n]|\\.)*"")|\b(?<keyword>abstract|as|base|bool|break|case|catch|class|const|continue|decimal|default|do|double|else|enum|false|finally|for|foreach|if|in|int|interface|internal|is|long|namespace|new|null|object|out|override|private|protected|public|readonly|ref|return|static|string|switch|this|throw|true|try|typeof|using|var|virtual|void|while)\b",
            RegexOptions.Singleline);

        private Color m_focusColor = Definitions.FOCUS_COLOR;
        private Color m_backColorBeforeFocus;

        /// <summary>
        /// Back colour while the editor has the focus.
        /// </summary>
        [Category("Appearance")]
        public Color FocusColor
        {
            get { return this.m_focusColor; }
            set { this.m_focusColor = value; }
        }

        /// <summary>
        /// Colours the whole text anew (keywords blue, comments green, strings dark red, the rest in
        /// ForeColor) and keeps the selection.
        /// </summary>
        public void ResetSyntax()
        {
            int start = this.SelectionStart;
            int length = this.SelectionLength;
            this.SelectAll();
            this.SelectionColor = this.ForeColor;
            foreach (Match match in s_syntax.Matches(this.Text))
            {
                this.Select(match.Index, match.Length);
                this.SelectionColor = match.Groups["comment"].Success ? Color.Green : match.Groups["string"].Success ? Color.DarkRed : Color.Blue;
            }
            this.Select(start, length);
        }

        /// <summary>
        /// Finds text from the caret, forwards (after the selection) or with Reverse backwards (before
        /// it), and selects the match; false when there is none.
        /// </summary>
        public bool FindText(string text, RichTextBoxFinds options)
        {
            int found = (options & RichTextBoxFinds.Reverse) != 0
                ? this.Find(text, 0, this.SelectionStart, options)
                : this.Find(text, this.SelectionStart + this.SelectionLength, -1, options);
            if (found >= 0)
            {
                this.Select(found, text.Length);
            }
            return found >= 0;
        }

        protected override void OnEnter(System.EventArgs e)
        {
            this.m_backColorBeforeFocus = this.BackColor;
            this.BackColor = this.m_focusColor;
            base.OnEnter(e);
        }

        protected override void OnLeave(System.EventArgs e)
        {
            if (this.BackColor == this.m_focusColor && !this.m_backColorBeforeFocus.IsEmpty)
            {
                this.BackColor = this.m_backColorBeforeFocus;
            }
            base.OnLeave(e);
        }
    }
}
