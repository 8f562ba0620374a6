using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Fensanix.Foundation.Globalization;

namespace Fensanix.Foundation.WinGui.Sbo
{
    /// <summary>
    /// Button whose background is a vertical gradient from GradientColorOne at the top to
    /// GradientColorTwo at the bottom, framed in the static control border colour. A bistable
    /// button stays down after a click until it is clicked again; while down the gradient is
    /// reversed.
    /// </summary>
    public class Button : System.Windows.Forms.Button, ILocalizable
    {
        private string m_localizationKey;
        private Color m_gradientColorOne = Color.White;
        private Color m_gradientColorTwo = Color.LightGray;
        private bool m_bistable;
        private bool m_down;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public Button()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Colour at the top of the gradient.
        /// </summary>
        [Category("Appearance")]
        public Color GradientColorOne
        {
            get { return this.m_gradientColorOne; }
            set
            {
                this.m_gradientColorOne = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Colour at the bottom of the gradient.
        /// </summary>
        [Category("Appearance")]
        public Color GradientColorTwo
        {
            get { return this.m_gradientColorTwo; }
            set
            {
                this.m_gradientColorTwo = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// When set, a click toggles the button between up and down.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool Bistable
        {
            get { return this.m_bistable; }
            set
            {
                this.m_bistable = value;
                if (!value)
                {
                    this.m_down = false;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// True while a bistable button is down.
        /// </summary>
        [Browsable(false)]
        public bool IsDown
        {
            get { return this.m_down; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (this.m_bistable)
            {
                this.m_down = !this.m_down;
                this.Invalidate();
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = this.ClientRectangle;
            if (rect.Width <= 1 || rect.Height <= 1)
            {
                return;
            }

            Color top = this.m_down ? this.m_gradientColorTwo : this.m_gradientColorOne;
            Color bottom = this.m_down ? this.m_gradientColorOne : this.m_gradientColorTwo;
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, top, bottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, rect);
            }

            if (this.Image != null)
            {
                Rectangle imageRect = new Rectangle(4, (rect.Height - this.Image.Height) / 2, this.Image.Width, this.Image.Height);
                e.Graphics.DrawImage(this.Image, imageRect);
            }

            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, rect, this.Enabled ? this.ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);

            using (Pen pen = new Pen(this.Focused ? Color.FromArgb(120, 120, 120) : Definitions.BORDER_COLOR))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, rect.Width - 1, rect.Height - 1);
            }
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
