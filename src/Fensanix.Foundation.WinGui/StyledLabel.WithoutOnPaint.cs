/*
 * Applies one of a fixed set of named looks to a label: the Style property picks an entry of the
 * StylesBase given to the constructor, and UpdateAppearance copies that entry's font, back color
 * and fore color onto the label. The constructor runs UpdateAppearance once for the default Style
 * value, and every later Style assignment runs it again. ForeColor, BackColor and Font are
 * overridden only to hide them from the designer, so their values come from the style and not from
 * serialized designer code.
 */
using System.ComponentModel;
using Res = Fensanix.Foundation.WinGui.Properties.Resources;
using System.Windows.Forms;
using System.Drawing;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// Label with defined styles by LabelStyle enum.
    /// </summary>
    public abstract class StyledLabel : Label
    {
        /// <summary>
        /// Currently selected look; until Style is assigned it holds the enum's default value, and
        /// UpdateAppearance reads it through Style.
        /// </summary>
        private LabelStyle m_style;
        /// <summary>
        /// Style set shared with subclasses; every UpdateAppearance case reads its fonts and colors
        /// from here, so it must be assigned before the first UpdateAppearance call.
        /// </summary>
        protected StylesBase m_styles;

        /// <summary>
        /// Initializes an instance of label.
        /// </summary>
        public StyledLabel(StylesBase styles)
        {
            m_styles = styles;
            // Windows Forms rejects Color.Transparent as a back color unless this style is
            // enabled, so this must come before the next assignment.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;

            // Overwrites the transparent BackColor with the style's own color when Style matches a
            // case. Because the method is virtual, an override in a subclass runs here before that
            // subclass's constructor body.
            UpdateAppearance(m_styles);

            // Ampersands in Text are shown literally and do not mark an access key.
            UseMnemonic = false;
        }

        /// <summary>
        /// Gets or sets the style for this instance of label.
        /// </summary>
        public LabelStyle Style
        {
            get
            {
                return m_style;
            }
            set
            {
                m_style = value;
                // Reapplies on every assignment, even of the same value, so a Style change
                // replaces any font or colors that were set directly.
                UpdateAppearance(m_styles);
            }
        }

        /// <summary>
        /// Gets or sets the foreground color of the label.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor 
        { 
            // Plain pass-through to the base; the attributes keep it out of the property grid and
            // out of designer-generated code.
            get 
            { 
                return base.ForeColor; 
            }  
            set 
            { 
                base.ForeColor = value; 
            } 
        }

        /// <summary>
        /// Gets or sets the background color for the label.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the font of the text displayed by the label.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            // Same pass-through as ForeColor and BackColor; a font assigned here lasts only until
            // the next Style change.
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// Updates appearance of label with specified style.
        /// </summary>
        protected virtual void UpdateAppearance(StylesBase styles)
        {            
            // Each case copies all three properties from the same-named entry of m_styles.Label; a
            // Style with no case below leaves the font and colors unchanged.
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
                    // MainInstructions is the last case; a new LabelStyle member needs a matching
                    // case here, or labels using it keep their previous look.
                    break;                
            }
        }
    }
}
