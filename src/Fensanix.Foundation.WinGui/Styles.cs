/*
 * Builds the appearance values for the library's controls. A StylesBase subclass supplies a
 * FontsBase, and the constructor pairs those fonts with a fixed ColorsBase palette to create one
 * record per control kind. Each record copies its font and colors in its own constructor, so later
 * reads, such as StyledLabel.UpdateAppearance reading Label.Big, see the values captured at
 * construction. Fonts are shared by reference, so one FontsBase font can back several records.
 */
namespace Fensanix.Foundation.WinGui
{
    public abstract class StylesBase
    {
        public StylesBase(FontsBase fonts)
        {
            // One palette instance is shared by every record built below.
            var colors = new ColorsBase();

            TextBox = new TextBoxBase(fonts, colors);
            TextBoxWithHint = new TextBoxWithHintBase(fonts, colors);
            Button = new ButtonBase(fonts, colors);
            KeyboardButton = new KeyboardButtonBase(fonts, colors);
            // Each of the five fields holds a freshly built record by the time the constructor
            // returns.
            Label = new Labels(fonts, colors);
        }

        /// <summary>
        /// These are public, non-readonly fields, so code holding a StylesBase can replace a whole
        /// record after construction.
        /// </summary>
        public TextBoxBase TextBox;
        public TextBoxWithHintBase TextBoxWithHint;
        public Labels Label;
        public ButtonBase Button;
        public KeyboardButtonBase KeyboardButton;

        /// <summary>
        /// Fixed text colors; every instance holds the same values.
        /// </summary>
        public class ColorsBase
        {
            public readonly System.Drawing.Color NormalText = System.Drawing.Color.Black;
            public readonly System.Drawing.Color DimmedText = System.Drawing.Color.DimGray;
            public readonly System.Drawing.Color OrangeText = System.Drawing.Color.DarkOrange;
            public readonly System.Drawing.Color RedText = System.Drawing.Color.Red;
            public readonly System.Drawing.Color GreenText = System.Drawing.Color.Green;
        }

        public class TextBoxBase
        {
            public readonly System.Drawing.Font Font;
            public readonly System.Drawing.Color ForeColor;
            /// <summary>
            /// This is a field initializer, so it is set before the constructor body runs and does
            /// not depend on the arguments.
            /// </summary>
            public readonly System.Windows.Forms.BorderStyle BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            public TextBoxBase(FontsBase fonts, ColorsBase colors)
            {
                Font = fonts.Normal;
                ForeColor = colors.NormalText;
            }
        }

        public class TextBoxWithHintBase
        {
            public readonly System.Drawing.Font Font;
            public readonly System.Drawing.Color ForeColorTextTyped;
            public readonly System.Windows.Forms.BorderStyle BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            public TextBoxWithHintBase(FontsBase fonts, ColorsBase colors)
            {
                Font = fonts.Normal;
                ForeColorTextTyped = colors.NormalText;
            }
        }

        /// <summary>
        /// Fifteen named label looks. Most use a transparent background, but MainInstructions and
        /// ListHeader set an opaque back color. ListHeader and CondensedMainInfo also use colors
        /// from outside the ColorsBase palette.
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
                // Several entries share one font object. For example, Small, SmallDimmed and
                // ListHeader all use fonts.Small.
                Normal = new Label(fonts.Normal, colors.NormalText, System.Drawing.Color.Transparent);
                Small = new Label(fonts.Small, colors.NormalText, System.Drawing.Color.Transparent);
                SmallDimmed = new Label(fonts.Small, colors.DimmedText, System.Drawing.Color.Transparent);
                TinyDimmed = new Label(fonts.Tiny, colors.DimmedText, System.Drawing.Color.Transparent);
                SmallBold = new Label(fonts.SmallBold, colors.NormalText, System.Drawing.Color.Transparent);
                SmallBoldOrange = new Label(fonts.SmallBold, colors.OrangeText, System.Drawing.Color.Transparent);
                SmallBoldRed = new Label(fonts.SmallBold, colors.RedText, System.Drawing.Color.Transparent);
                Big = new Label(fonts.Big, colors.NormalText, System.Drawing.Color.Transparent);
                BigBold = new Label(fonts.BigBold, colors.NormalText, System.Drawing.Color.Transparent);
                // ColorTranslator.FromHtml parses these HTML hex strings each time a Labels
                // instance is built.
                MainInstructions = new Label(fonts.SmallBold, colors.NormalText, System.Drawing.ColorTranslator.FromHtml("#003E87"));
                ListHeader = new Label(fonts.Small, System.Drawing.Color.WhiteSmoke, System.Drawing.Color.MidnightBlue);
                CondensedMainInfo = new Label(fonts.BigCondensedBold, System.Drawing.ColorTranslator.FromHtml("#003E87"), System.Drawing.Color.Transparent);
                VerySmallBold = new Label(fonts.VerySmallBold, colors.NormalText, System.Drawing.Color.Transparent);
                VerySmall = new Label(fonts.VerySmall, colors.NormalText, System.Drawing.Color.Transparent);
                SmallBoldGreen = new Label(fonts.SmallBold, colors.GreenText, System.Drawing.Color.Transparent);
            }

            /// <summary>
            /// Immutable outside the class, because its properties have private setters and are set
            /// only by the constructor.
            /// </summary>
            public class Label
            {
                public Label(System.Drawing.Font font, System.Drawing.Color foreColor, System.Drawing.Color backColor)
                {
                    Font = font;
                    ForeColor = foreColor;
                    BackColor = backColor;
                }

                public System.Drawing.Font Font { get; private set; }
                public System.Drawing.Color ForeColor { get; private set; }
                public System.Drawing.Color BackColor { get; private set; }
            }
        }

        public class ButtonBase
        {
            public readonly System.Drawing.Font Font;
            public readonly System.Drawing.Color ForeColor;
            /// <summary>
            /// The focus colors are field initializers and ignore the constructor arguments. Only
            /// Font and ForeColor come from FontsBase and ColorsBase.
            /// </summary>
            public readonly System.Drawing.Color BackColorNonFocused = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            public readonly System.Drawing.Color BackColorFocused = System.Drawing.ColorTranslator.FromHtml("#EBF8FF");
            public readonly System.Drawing.Color BorderColorFocused = System.Drawing.ColorTranslator.FromHtml("#0064D9");
            public readonly System.Drawing.Color BorderColorNonFocused = System.Drawing.ColorTranslator.FromHtml("#BCC3CA");

            public ButtonBase(FontsBase fonts, ColorsBase colors)
            {
                Font = fonts.Normal;
                ForeColor = colors.NormalText;
            }
        }

        public class KeyboardButtonBase
        {
            public readonly System.Drawing.Font Font;
            public readonly System.Drawing.Color ForeColor;
            public readonly System.Drawing.Color BackColorNonPushed = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
            /// <summary>
            /// Pushed and highlighted keys share one color, so the two states look identical.
            /// </summary>
            public readonly System.Drawing.Color BackColorPushed = System.Drawing.Color.DarkOrange;
            public readonly System.Drawing.Color BackColorHighlighted = System.Drawing.Color.DarkOrange;

            public KeyboardButtonBase(FontsBase fonts, ColorsBase colors)
            {
                // Keyboard keys use the small font, while the other control records use Normal.
                Font = fonts.Small;
                ForeColor = colors.NormalText;
            }
        }
    }

    /// <summary>
    /// Subclasses decide every font. All nine getters are read while a StylesBase is constructed,
    /// so each must be usable by the time the instance is passed in. Normal, Small and SmallBold
    /// are each read several times.
    /// </summary>
    public abstract class FontsBase
    {
        public abstract System.Drawing.Font Normal { get; }
        public abstract System.Drawing.Font SmallBold { get; }
        public abstract System.Drawing.Font Small { get; }
        public abstract System.Drawing.Font BigBold { get; }
        public abstract System.Drawing.Font Big { get; }
        public abstract System.Drawing.Font BigCondensedBold { get; }
        public abstract System.Drawing.Font VerySmallBold { get; }
        public abstract System.Drawing.Font VerySmall { get; }
        public abstract System.Drawing.Font Tiny { get; }
    }
}
