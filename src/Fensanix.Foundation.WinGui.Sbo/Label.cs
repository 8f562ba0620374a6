using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Fensanix.Foundation.Globalization;

#pragma warning disable SA1600

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Custom implemented label.
    /// </summary>
    public class Label : System.Windows.Forms.Label, ILocalizable
    {
        /// <summary>
        /// Instance variable for LocalizationKey property.
        /// </summary>
        private string m_localizationKey;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Label()
        {
            // A fixed height keeps the underline on the last row. The one-pixel bottom margin and
            // padding keep text and neighbouring controls off that line.
            this.AutoSize = false;
            Margin = new Padding(0, 0, 0, 1);
            Padding = new Padding(0, 0, 0, 1);
            this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// PropertyHiding: AutoSize property.
        /// </summary>
        private new bool AutoSize
        {
            // Hidden as private so code using this type cannot turn AutoSize back on. Through a
            // System.Windows.Forms.Label reference it is still reachable.
            get
            {
                return base.AutoSize;
            }

            set
            {
                base.AutoSize = value;
            }
        }

        /// <summary>
        /// Overridden methods: Called when the control paints.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Pen p = new Pen(Definitions.LABEL_BOTTOM_COLOR);

            // The underline runs across the full width of the label on its bottom row.
            g.DrawLine(p, 0, this.Height - 1, this.Width, this.Height - 1);
        }

        #region ILocalizable Members

        /// <summary>
        /// The key used for ILocalizable property.
        /// </summary>
        [Category("Globalization")]
        [Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return this.m_localizationKey; }
            set { this.m_localizationKey = value; }
        }

        #endregion
    }
}
