/*
 * An abstract StyledLabel that draws without its own background and takes its font and colors from
 * a named entry in the StylesBase label set. Setting Style stores the choice and immediately calls
 * UpdateAppearance. That method copies the font, back color and fore color of the matching Labels
 * entry onto the control. The values come from the inherited m_styles field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Fensanix.Foundation.WinGui
{
    public abstract class TransparentStyledLabel : StyledLabel
    {
        /// <summary>
        /// Holds the enum's default value until Style is first set.
        /// </summary>
        private TransparentLabelStyle m_style;

        public TransparentStyledLabel(StylesBase styles) : base(styles)
        {
            // make labels transparent - to correctly render only if needed
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Only double buffering is turned off here, whereas TransparentPictureBox also clears
            // AllPaintingInWmPaint.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Starts from the base parameters and ORs in one extra extended style bit, so the
                // styles set by the base class are kept.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>
        /// Left empty, so this control draws no background fill of its own.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        public TransparentLabelStyle Style
        {
            get { return m_style; }
            set
            {
                // The field is stored before UpdateAppearance runs because the switch reads the
                // Style property.
                this.m_style = value;
                UpdateAppearance(this.m_styles);
            }
        }

        protected override void UpdateAppearance(StylesBase styles)
        {
            // Each case copies the three values of the Labels entry with the same name. For
            // SmallDimmed, for example, the control gets the Small font, DimGray text and a
            // Transparent back color.
            switch (this.Style)
            {
                case TransparentLabelStyle.Normal:
                    this.Font = this.m_styles.Label.Normal.Font;
                    this.BackColor = this.m_styles.Label.Normal.BackColor;
                    this.ForeColor = this.m_styles.Label.Normal.ForeColor;
                    break;
                case TransparentLabelStyle.Small:
                    this.Font = this.m_styles.Label.Small.Font;
                    this.BackColor = this.m_styles.Label.Small.BackColor;
                    this.ForeColor = this.m_styles.Label.Small.ForeColor;
                    break;
                case TransparentLabelStyle.SmallDimmed:
                    this.Font = this.m_styles.Label.SmallDimmed.Font;
                    this.BackColor = this.m_styles.Label.SmallDimmed.BackColor;
                    this.ForeColor = this.m_styles.Label.SmallDimmed.ForeColor;
                    break;
                case TransparentLabelStyle.TinyDimmed:
                    this.Font = this.m_styles.Label.TinyDimmed.Font;
                    this.BackColor = this.m_styles.Label.TinyDimmed.BackColor;
                    this.ForeColor = this.m_styles.Label.TinyDimmed.ForeColor;
                    break;
                case TransparentLabelStyle.SmallBold:
                    this.Font = this.m_styles.Label.SmallBold.Font;
                    this.BackColor = this.m_styles.Label.SmallBold.BackColor;
                    this.ForeColor = this.m_styles.Label.SmallBold.ForeColor;
                    break;
                case TransparentLabelStyle.SmallBoldRed:
                    this.Font = this.m_styles.Label.SmallBoldRed.Font;
                    this.BackColor = this.m_styles.Label.SmallBoldRed.BackColor;
                    this.ForeColor = this.m_styles.Label.SmallBoldRed.ForeColor;
                    break;
                case TransparentLabelStyle.Big:
                    this.Font = this.m_styles.Label.Big.Font;
                    this.BackColor = this.m_styles.Label.Big.BackColor;
                    this.ForeColor = this.m_styles.Label.Big.ForeColor;
                    break;
                case TransparentLabelStyle.BigBold:
                    this.Font = this.m_styles.Label.BigBold.Font;
                    this.BackColor = this.m_styles.Label.BigBold.BackColor;
                    this.ForeColor = this.m_styles.Label.BigBold.ForeColor;
                    break;
                case TransparentLabelStyle.CondensedMainInfo:
                    this.Font = this.m_styles.Label.CondensedMainInfo.Font;
                    this.BackColor = this.m_styles.Label.CondensedMainInfo.BackColor;
                    this.ForeColor = this.m_styles.Label.CondensedMainInfo.ForeColor;
                    break;
                case TransparentLabelStyle.VerySmallBold:
                    this.Font = this.m_styles.Label.VerySmallBold.Font;
                    this.BackColor = this.m_styles.Label.VerySmallBold.BackColor;
                    this.ForeColor = this.m_styles.Label.VerySmallBold.ForeColor;
                    break;
                case TransparentLabelStyle.VerySmall:
                    this.Font = this.m_styles.Label.VerySmall.Font;
                    this.BackColor = this.m_styles.Label.VerySmall.BackColor;
                    this.ForeColor = this.m_styles.Label.VerySmall.ForeColor;
                    break;
                case TransparentLabelStyle.SmallBoldGreen:
                    this.Font = this.m_styles.Label.SmallBoldGreen.Font;
                    this.BackColor = this.m_styles.Label.SmallBoldGreen.BackColor;
                    this.ForeColor = this.m_styles.Label.SmallBoldGreen.ForeColor;
                    break;
                default:
                    // Any style without a case here leaves the current font and colors unchanged.
                    break;
            }
        }
    }
}
