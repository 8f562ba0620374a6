/*
 * A Label whose font, foreground and background colors come from a shared StylesBase, chosen by
 * the LabelStyle in Style. The constructor and every Style assignment run UpdateAppearance, which
 * copies the matching Labels entry onto the control. The color and font overrides are hidden from
 * the designer, so form code never serializes values over the style. When the label is disabled,
 * OnPaint draws the text itself in ForeColor instead of leaving it to the base Label's disabled
 * rendering.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Abstract, so only derived labels are created; each passes in the StylesBase whose Label
    /// entries supply every look.
    /// </summary>
    public abstract class StyledLabel : Label
    {
        public StyledLabel(StylesBase styles)
        {
            // m_styles must be assigned before UpdateAppearance, because the style values are read
            // from this field.
            m_styles = styles;
            // Transparent support has to be enabled before the next line, because WinForms rejects
            // a transparent BackColor on a control without this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;
            // Applies the style for the default value of m_style. The call is virtual, so a
            // derived override runs here before the derived constructor body.
            UpdateAppearance(m_styles);
            // Ampersands in Text show literally, which matches the NoPrefix flag OnPaint uses for
            // a disabled label.
            UseMnemonic = false;
        }

        public LabelStyle Style
        {
            get { return m_style; }
            set
            {
                // There is no equality check, so assigning the current style reapplies it and
                // overwrites any font or colors set directly in between.
                m_style = value;
                UpdateAppearance(m_styles);
            }
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, so generated form code,
        /// which runs after the constructor, never stores a color that would replace the style's.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled)
            {
                base.OnPaint(e);
                return;
            }

            // Disabled path: the background and text are painted by hand so the text keeps the
            // style's ForeColor.
            System.Drawing.Graphics g = e.Graphics;
            // A transparent BackColor leaves the parent's background showing, so only an opaque
            // color is filled.
            if (BackColor != System.Drawing.Color.Transparent)
            {
                using (System.Drawing.SolidBrush backgroundBrush = new System.Drawing.SolidBrush(BackColor))
                {
                    g.FillRectangle(backgroundBrush, ClientRectangle);
                }
            }

            // Null or empty text leaves just the background.
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }

            // WordBreak wraps long text inside ClientRectangle. EndEllipsis is added only when
            // AutoEllipsis is set.
            TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
            if (AutoEllipsis)
            {
                flags |= TextFormatFlags.EndEllipsis;
            }

            // Maps ContentAlignment to TextRenderer flags. Left and Top are the zero-valued
            // defaults, so TopLeft adds nothing. For example, MiddleRight yields NoPrefix |
            // WordBreak | Right | VerticalCenter.
            switch (TextAlign)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                    flags |= TextFormatFlags.Default;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Right;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.MiddleCenter:
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom;
                    break;
                case System.Drawing.ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case System.Drawing.ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }

            if (RightToLeft == RightToLeft.Yes)
            {
                flags |= TextFormatFlags.RightToLeft;
            }

            // Uses ForeColor rather than a system disabled color, so the style's text color stays
            // visible while the label is disabled.
            TextRenderer.DrawText(g, Text, Font, ClientRectangle, ForeColor, flags);
        }

        /// <summary>
        /// Copies Font, BackColor and ForeColor from the m_styles.Label entry named like the
        /// current Style. A Style with no case here, or a value outside the enum, leaves the
        /// current font and colors unchanged.
        /// </summary>
        protected virtual void UpdateAppearance(StylesBase styles)
        {
            switch (Style)
            {
                case LabelStyle.Big:
                    Font = m_styles.Label.Big.Font;
                    BackColor = m_styles.Label.Big.BackColor;
                    ForeColor = m_styles.Label.Big.ForeColor;
                    break;
                case LabelStyle.BigBold:
                    Font = m_styles.Label.BigBold.Font;
                    BackColor = m_styles.Label.BigBold.BackColor;
                    ForeColor = m_styles.Label.BigBold.ForeColor;
                    break;
                case LabelStyle.Normal:
                    Font = m_styles.Label.Normal.Font;
                    BackColor = m_styles.Label.Normal.BackColor;
                    ForeColor = m_styles.Label.Normal.ForeColor;
                    break;
                case LabelStyle.Small:
                    Font = m_styles.Label.Small.Font;
                    BackColor = m_styles.Label.Small.BackColor;
                    ForeColor = m_styles.Label.Small.ForeColor;
                    break;
                case LabelStyle.SmallBold:
                    Font = m_styles.Label.SmallBold.Font;
                    BackColor = m_styles.Label.SmallBold.BackColor;
                    ForeColor = m_styles.Label.SmallBold.ForeColor;
                    break;
                case LabelStyle.SmallBoldOrange:
                    Font = m_styles.Label.SmallBoldOrange.Font;
                    BackColor = m_styles.Label.SmallBoldOrange.BackColor;
                    ForeColor = m_styles.Label.SmallBoldOrange.ForeColor;
                    break;
                case LabelStyle.SmallBoldRed:
                    Font = m_styles.Label.SmallBoldRed.Font;
                    BackColor = m_styles.Label.SmallBoldRed.BackColor;
                    ForeColor = m_styles.Label.SmallBoldRed.ForeColor;
                    break;
                case LabelStyle.SmallDimmed:
                    Font = m_styles.Label.SmallDimmed.Font;
                    BackColor = m_styles.Label.SmallDimmed.BackColor;
                    ForeColor = m_styles.Label.SmallDimmed.ForeColor;
                    break;
                case LabelStyle.TinyDimmed:
                    Font = m_styles.Label.TinyDimmed.Font;
                    BackColor = m_styles.Label.TinyDimmed.BackColor;
                    ForeColor = m_styles.Label.TinyDimmed.ForeColor;
                    break;
                case LabelStyle.VerySmall:
                    Font = m_styles.Label.VerySmall.Font;
                    BackColor = m_styles.Label.VerySmall.BackColor;
                    ForeColor = m_styles.Label.VerySmall.ForeColor;
                    break;
                case LabelStyle.VerySmallBold:
                    Font = m_styles.Label.VerySmallBold.Font;
                    BackColor = m_styles.Label.VerySmallBold.BackColor;
                    ForeColor = m_styles.Label.VerySmallBold.ForeColor;
                    break;
                case LabelStyle.CondensedMainInfo:
                    Font = m_styles.Label.CondensedMainInfo.Font;
                    BackColor = m_styles.Label.CondensedMainInfo.BackColor;
                    ForeColor = m_styles.Label.CondensedMainInfo.ForeColor;
                    break;
                case LabelStyle.ListHeader:
                    Font = m_styles.Label.ListHeader.Font;
                    BackColor = m_styles.Label.ListHeader.BackColor;
                    ForeColor = m_styles.Label.ListHeader.ForeColor;
                    break;
                case LabelStyle.MainInstructions:
                    Font = m_styles.Label.MainInstructions.Font;
                    BackColor = m_styles.Label.MainInstructions.BackColor;
                    ForeColor = m_styles.Label.MainInstructions.ForeColor;
                    break;
            }
        }

        /// <summary>
        /// Backing field for Style. It stays at the enum's default until Style is assigned.
        /// </summary>
        private LabelStyle m_style;
        /// <summary>
        /// Protected, so derived labels can reach the same style set, for example from an
        /// UpdateAppearance override.
        /// </summary>
        protected StylesBase m_styles;
    }
}
