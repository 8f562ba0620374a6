/*
 * Builds a fixed set of appearance values for text boxes, hinted text boxes, buttons, keyboard
 * buttons and labels from a supplied FontsBase. The constructor creates one ColorsBase and passes
 * it, with the fonts, to each nested style class. Each of those classes copies the font and colors
 * it needs into its own fields. Each font getter is read only during that constructor, so the
 * style objects keep whatever the getters returned at that moment. Controls such as
 * TransparentStyledLabel then read the Label entries to set their Font, ForeColor and BackColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace  Fensanix.Foundation.WinGui
{
    public abstract class StylesBase
    {
        /// <summary>
        /// These are public mutable fields, so reassigning one replaces that style group for every
        /// later reader of this instance.
        /// </summary>
        public TextBoxBase TextBox;
        public TextBoxWithHintBase TextBoxWithHint;
        public Labels Label;
        public ButtonBase Button;
        public KeyboardButtonBase KeyboardButton;

        /// <summary>
        /// A null fonts argument fails at the first property read, inside the TextBoxBase
        /// constructor.
        /// </summary>
        public StylesBase(FontsBase fonts)
        {
            // All five style groups share this one ColorsBase instance, so they draw from the same
            // palette values.
            ColorsBase c = new ColorsBase();
            TextBox = new TextBoxBase(fonts, c);
            TextBoxWithHint = new TextBoxWithHintBase(fonts, c);
            Button = new ButtonBase(fonts, c);
            KeyboardButton = new KeyboardButtonBase(fonts, c);
            Label = new Labels(fonts, c);
        }

        public class ColorsBase
        {
            public readonly Color NormalText = Color.Black;
            public readonly Color DimmedText = Color.DimGray;
            public readonly Color OrangeText = Color.DarkOrange;
            public readonly Color RedText = Color.Red;
            public readonly Color GreenText = Color.Green;
        }

        public class TextBoxBase
        {
            public readonly Font Font;
            public readonly Color ForeColor;

            public readonly BorderStyle BorderStyle = BorderStyle.FixedSingle;

            public TextBoxBase(FontsBase fonts, ColorsBase colors)
            {
                this.Font = fonts.Normal;
                this.ForeColor = colors.NormalText;
            }
        }

        public class TextBoxWithHintBase
        {
            public readonly Font Font;
            public readonly Color ForeColorTextTyped;

            public readonly BorderStyle BorderStyle = BorderStyle.FixedSingle;

            public TextBoxWithHintBase(FontsBase fonts, ColorsBase colors)
            {
                this.Font = fonts.Normal;
                this.ForeColorTextTyped = colors.NormalText;
            }
        }

        /// <summary>
        /// Each Label entry pairs one font with a fore color and a back color, and most entries use
        /// a Transparent back color.
        /// </summary>
        public class Labels
        {
            public Label Normal;
            public Label Small;
            public Label SmallDimmed;
            public Label TinyDimmed;
            public Label SmallBold;
            public Label SmallBoldOrange;
            public Label SmallBoldRed;
            public Label Big;
            public Label BigBold;
            public Label MainInstructions;
            public Label ListHeader;
            public Label CondensedMainInfo;
            public Label VerySmallBold;
            public Label VerySmall;
            public Label SmallBoldGreen;

            public Labels(FontsBase fonts, ColorsBase colors)
            {
                Normal = new Label(fonts.Normal, colors.NormalText, Color.Transparent);
                Small = new Label(fonts.Small, colors.NormalText, Color.Transparent);
                SmallDimmed = new Label(fonts.Small, colors.DimmedText, Color.Transparent);
                TinyDimmed = new Label(fonts.Tiny, colors.DimmedText, Color.Transparent);
                SmallBold = new Label(fonts.SmallBold, colors.NormalText, Color.Transparent);
                SmallBoldOrange = new Label(fonts.SmallBold, colors.OrangeText, Color.Transparent);
                SmallBoldRed = new Label(fonts.SmallBold, colors.RedText, Color.Transparent);
                Big = new Label(fonts.Big, colors.NormalText, Color.Transparent);
                BigBold = new Label(fonts.BigBold, colors.NormalText, Color.Transparent);
                // MainInstructions and ListHeader have solid back colors. ListHeader and
                // CondensedMainInfo also take fixed colors instead of ColorsBase values, so
                // changing the palette does not affect them.
                MainInstructions = new Label(fonts.SmallBold, colors.NormalText, Color.DarkOrange);
                ListHeader = new Label(fonts.Small, Color.WhiteSmoke, Color.MidnightBlue);
                CondensedMainInfo = new Label(fonts.BigCondensedBold, Color.MidnightBlue, Color.Transparent);
                VerySmallBold = new Label(fonts.VerySmallBold, colors.NormalText, Color.Transparent);
                VerySmall = new Label(fonts.VerySmall, colors.NormalText, Color.Transparent);
                SmallBoldGreen = new Label(fonts.SmallBold, colors.GreenText, Color.Transparent);
            }

            /// <summary>
            /// The setters are private, so an entry cannot be edited after construction; it can
            /// only be replaced with a new Label.
            /// </summary>
            public class Label
            {
                public Label(Font font, Color foreColor, Color backColor)
                {
                    this.Font = font;
                    this.ForeColor = foreColor;
                    this.BackColor = backColor;
                }

                public Font Font { get; private set; }
                public Color ForeColor { get; private set; }
                public Color BackColor { get; private set; }
            }
        }

        public class ButtonBase
        {
            public readonly Font Font;
            public readonly Color ForeColor;
            /// <summary>
            /// The focus colors are fixed constants; only Font and ForeColor come from the
            /// constructor arguments.
            /// </summary>
            public readonly Color BackColorNonFocused = Color.WhiteSmoke;
            public readonly Color BackColorFocused = Color.CornflowerBlue;

            public ButtonBase(FontsBase fonts, ColorsBase colors)
            {
                this.Font = fonts.Normal;
                this.ForeColor = colors.NormalText;
            }
        }

        public class KeyboardButtonBase
        {
            public readonly Font Font;
            public readonly Color ForeColor;
            /// <summary>
            /// Keyboard buttons use the Small font rather than Normal, and the pushed and
            /// highlighted states share the same back color.
            /// </summary>
            public readonly Color BackColorNonPushed = Color.WhiteSmoke;
            public readonly Color BackColorPushed = Color.DarkOrange;
            public readonly Color BackColorHighlighted = Color.DarkOrange;

            public KeyboardButtonBase(FontsBase fonts, ColorsBase colors)
            {
                this.Font = fonts.Small;
                this.ForeColor = colors.NormalText;
            }
        }
    }
}
