/*
 * Draws a Windows Forms button entirely in OnPaint: a rounded background, then an optional image
 * or left icon, then wrapped text, then a rounded border on top. Focus changes re-pick the back
 * and border colors, and m_nonDefaultBackColor keeps the color set while unfocused so it can be
 * restored. When AllowResizeOfFont is on, text and size changes step the font down to
 * MinimumFontSize or back up to m_originalFontSize until the text fits. Text changes also ask
 * ButtonIconCatalog, keyed by HideKey, for an icon and back color. When
 * ShowAndCopyMobileClientButtonIDs is set, a tooltip shows Tag and Text, and each popup copies
 * them to the clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Fensanix.Foundation.Globalization;
using Fensanix.Foundation.Utilities;
using ConfigManager = Fensanix.Foundation.Utilities.ConfigMgr;

namespace Fensanix.Foundation.WinGui
{
    /// <summary>
    /// The ILocalizable part is only LocalizationKey, which is stored and returned unchanged.
    /// </summary>
    public class Button : System.Windows.Forms.Button, ILocalizable
    {
        private string m_localizationKey;
        /// <summary>
        /// Back color from the last BackColor assignment made while unfocused. Color.Empty means
        /// none was set, so SetBackColor falls back to BackColorNonFocused.
        /// </summary>
        private Color m_nonDefaultBackColor;
        /// <summary>
        /// Border color the base button had before the constructor changed anything.
        /// BorderColorNonFocused returns it.
        /// </summary>
        private Color m_originalBorderColor;
        private RoundedCorners m_roundedCorners = RoundedCorners.All;

        public Button()
        {
            // UserPaint hands all drawing to OnPaint, ResizeRedraw repaints on every size change,
            // and the two buffering flags paint off-screen in one pass.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Read before SetBorderColor runs, so it holds the inherited border color rather than
            // one this class picked.
            m_originalBorderColor = FlatAppearance.BorderColor;
            // These go through the overriding setters, which turn a null font or Color.Empty into
            // the Default* properties. Because Focused is false here, BackColor also resets
            // m_nonDefaultBackColor.
            Font = DefaultFont;
            ForeColor = DefaultForeColor;
            BackColor = DefaultBackColor;
            Selectable = true;
            FlatAppearance.BorderSize = 1;
            SetBorderColor();
            // Runs before any TextAlign assignment, so the alignment follows SupportsIcon:
            // MiddleLeft when true, MiddleCenter when false.
            ApplyDefaultTextAlign();
            // Sets the upper bound AdjustFontSize may grow back to. OnFontChanged updates it on
            // later outside font changes.
            m_originalFontSize = Font.Size;

            // m_toolTip is created only here, and only when this flag is on. The Tag and Text
            // setters check the same flag before they touch it.
            if (ConfigManager.GI.ShowAndCopyMobileClientButtonIDs)
            {
                SetToolTip();
            }
        }

        #region Globalization
        [System.ComponentModel.Category("Globalization")]
        [System.ComponentModel.Description("The key used for localizing component properties.")]
        public string LocalizationKey
        {
            get { return m_localizationKey; }
            set { m_localizationKey = value; }
        }
        #endregion

        /// <summary>
        /// Returning false hides the dotted focus rectangle. Focus shows only through the colors
        /// chosen by SetBackColor and SetBorderColor.
        /// </summary>
        protected override bool ShowFocusCues => false;

        /// <summary>
        /// Colors are re-picked and a repaint is queued before the GotFocus event reaches handlers.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            SetBackColor();
            SetBorderColor();
            Invalidate();
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Same steps as OnGotFocus, so leaving focus restores the remembered unfocused back color
        /// and the original border color.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            SetBackColor();
            SetBorderColor();
            Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// A null assignment is sent on to DefaultFont instead.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                if (value == null)
                {
                    base.Font = DefaultFont;
                    return;
                }

                base.Font = value;
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                if (value == Color.Empty)
                {
                    base.ForeColor = DefaultForeColor;
                    return;
                }

                base.ForeColor = value;
            }
        }

        /// <summary>
        /// Only assignments made while unfocused are remembered. For example, setting Red while
        /// unfocused stores Red. The focused color set by SetBackColor is not stored, so Red comes
        /// back when focus is lost.
        /// </summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                if (value == Color.Empty)
                {
                    base.BackColor = DefaultBackColor;
                    if (!Focused)
                        m_nonDefaultBackColor = Color.Empty;
                }
                else
                {
                    base.BackColor = value;
                    if (!Focused)
                        m_nonDefaultBackColor = value;
                }
            }
        }

        /// <summary>
        /// Holds the constant so the DefaultValue attribute below can use it.
        /// </summary>
        private static class Definitions
        {
            public const bool DEFAULT_VALUE_SELECTABLE = true;
        }

        /// <summary>
        /// Stored directly in the control style bits, not in a field. UpdateStyles is called only
        /// once a handle exists.
        /// </summary>
        [System.ComponentModel.DefaultValue(Definitions.DEFAULT_VALUE_SELECTABLE)]
        public virtual bool Selectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set
            {
                SetStyle(ControlStyles.Selectable, value);
                if (IsHandleCreated)
                    UpdateStyles();
            }
        }

        /// <summary>
        /// Overridable defaults. Their base values (null, Color.Empty) make the Font, ForeColor and
        /// BackColor setters store null or Empty.
        /// </summary>
        protected virtual Font DefaultFont { get { return null; } }
        protected virtual Color DefaultForeColor { get { return Color.Empty; } }
        protected virtual Color DefaultBackColor { get { return Color.Empty; } }

        /// <summary>
        /// Without overrides, both return the current BackColor, so a focus change by itself keeps
        /// the color.
        /// </summary>
        protected virtual Color BackColorFocused { get { return BackColor; } }
        protected virtual Color BackColorNonFocused { get { return BackColor; } }

        /// <summary>
        /// Without an override, the focused border keeps its current color, and the unfocused
        /// border returns to m_originalBorderColor.
        /// </summary>
        protected virtual Color BorderColorFocused { get { return FlatAppearance.BorderColor; } }
        protected virtual Color BorderColorNonFocused { get { return m_originalBorderColor; } }

        /// <summary>
        /// Designer serialization hook, found by its ShouldSerialize name. The font is written
        /// whenever it is not the same object as DefaultFont.
        /// </summary>
        private bool ShouldSerializeFont() { return !ReferenceEquals(Font, DefaultFont); }

        private bool ShouldSerializeForeColor() { return ForeColor != DefaultForeColor; }

        /// <summary>
        /// Priority order: the focused color, then a remembered unfocused color, then
        /// BackColorNonFocused. The assignment goes back through the BackColor setter.
        /// </summary>
        private void SetBackColor()
        {
            if (Focused)
                BackColor = BackColorFocused;
            else if (m_nonDefaultBackColor != Color.Empty)
                BackColor = m_nonDefaultBackColor;
            else
                BackColor = BackColorNonFocused;
        }

        private void SetBorderColor()
        {
            if (Focused)
                FlatAppearance.BorderColor = BorderColorFocused;
            else
                FlatAppearance.BorderColor = BorderColorNonFocused;
        }
        /// <summary>
        /// Key passed to ButtonIconCatalog in OnTextChanged to look up an icon and a back color.
        /// </summary>
        public string HideKey { get; set; }
        /// <summary>
        /// Lower limit for shrinking in AdjustFontSize. At the default 0, shrinking stops when the
        /// next size would be 0 or less.
        /// </summary>
        public float MinimumFontSize { get; set; }
        /// <summary>
        /// AdjustFontSize does nothing unless this is true.
        /// </summary>
        public bool AllowResizeOfFont { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The font is resized before the icon lookup, so the resize uses the new text.
            AdjustFontSize();

            // A catalog icon replaces Icon only when icons are supported and no manual Icon or
            // Image is set.
            if (m_supportsIcon && !UseManuallySetIcon)
            {
                Image image = ButtonIconCatalog.FindMatchingIcon(HideKey);
                if (image != null)
                {
                    Icon = image;
                }
                else if (ButtonIconCatalog.ShouldNeverHaveIcon(HideKey))
                {
                    Icon = null;
                    // This goes through the TextAlign setter, which marks the alignment as
                    // explicit. A later SupportsIcon change then keeps MiddleCenter.
                    TextAlign = ContentAlignment.MiddleCenter;
                }
            }

            // Runs whether or not SupportsIcon is set, and overrides any earlier back color.
            if (ButtonIconCatalog.TryGetBackColor(HideKey, out Color backColor))
            {
                BackColor = backColor;
            }
        }


        /// <summary>
        /// The font is refitted to the new size before the repaint.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AdjustFontSize();
            Invalidate();
        }

        #region Rounded corners painting

        /// <summary>
        /// Corner radius in pixels for the fill path. The border path lowers it by half the border
        /// width.
        /// </summary>
        protected virtual int RoundedCornerRadius { get { return 10; } }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(RoundedCorners.All)]
        public RoundedCorners RoundedCorners
        {
            get { return m_roundedCorners; }
            set
            {
                m_roundedCorners = value;
                Invalidate();
            }
        }

        protected virtual int IconLeftMargin { get { return 6; } }

        public static Image SampleIcon => Properties.Resources.Question;

        protected virtual Image GetSampleIcon() => SampleIcon;

        /// <summary>
        /// True when an Image is set, or when Icon holds a picture whose PNG bytes differ from
        /// GetSampleIcon. A copy of the sample image therefore counts as not set by hand.
        /// </summary>
        public bool UseManuallySetIcon => (m_icon != null && !ImagesHaveSameContent(m_icon, GetSampleIcon())) || Image != null;

        /// <summary>
        /// Two images match if they are the same object, or if their PNG encodings are the same
        /// length and byte for byte equal. One null and one not gives false. Both images are
        /// re-encoded on every call.
        /// </summary>
        private static bool ImagesHaveSameContent(Image a, Image b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (a == null || b == null)
            {
                return false;
            }

            using (System.IO.MemoryStream ms1 = new System.IO.MemoryStream())
            using (System.IO.MemoryStream ms2 = new System.IO.MemoryStream())
            {
                a.Save(ms1, System.Drawing.Imaging.ImageFormat.Png);
                b.Save(ms2, System.Drawing.Imaging.ImageFormat.Png);
                byte[] bytes1 = ms1.ToArray();
                byte[] bytes2 = ms2.ToArray();

                if (bytes1.Length != bytes2.Length)
                {
                    return false;
                }

                for (int i = 0; i < bytes1.Length; i++)
                {
                    if (bytes1[i] != bytes2[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// When true, OnPaint clips the image to the rounded path so its corners don't stick out
        /// past the background.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ClipImageToRoundedCorners
        {
            get { return m_clipImageToRoundedCorners; }
            set
            {
                m_clipImageToRoundedCorners = value;
                Invalidate();
            }
        }

        private bool m_supportsIcon = true;
        private bool m_clipImageToRoundedCorners = true;

        /// <summary>
        /// Changing this re-applies the default alignment (MiddleLeft with icon, MiddleCenter
        /// without) unless TextAlign was set explicitly.
        /// </summary>
        [System.ComponentModel.Category("Behavior")]
        [System.ComponentModel.DefaultValue(true)]
        public bool SupportsIcon
        {
            get { return m_supportsIcon; }
            set
            {
                m_supportsIcon = value;
                ApplyDefaultTextAlign();
            }
        }
        /// <summary>
        /// Set by any TextAlign assignment, including designer-generated ones, and never cleared.
        /// </summary>
        private bool m_textAlignExplicitlySet;

        public override ContentAlignment TextAlign
        {
            get { return base.TextAlign; }
            set
            {
                m_textAlignExplicitlySet = true;
                base.TextAlign = value;
            }
        }

        /// <summary>
        /// Writes base.TextAlign directly so that applying the default does not itself mark the
        /// alignment as explicit.
        /// </summary>
        private void ApplyDefaultTextAlign()
        {
            if (m_textAlignExplicitlySet)
            {
                return;
            }

            base.TextAlign = m_supportsIcon ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
        }

        private System.Drawing.Image m_icon;
        private System.Drawing.Image m_disabledIcon;
        private System.Drawing.Image m_disabledImage;
        /// <summary>
        /// When set, GetIconSize returns it as is, for both the left icon and a right-pinned image,
        /// with no scaling to fit.
        /// </summary>
        private System.Drawing.Size? m_iconSize;

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image Icon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                Invalidate();
            }
        }
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image DisabledIcon
        {
            get { return m_disabledIcon; }
            set
            {
                m_disabledIcon = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Image DisabledImage
        {
            get { return m_disabledImage; }
            set
            {
                m_disabledImage = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.Size? IconSize
        {
            get { return m_iconSize; }
            set
            {
                m_iconSize = value;
                Invalidate();
            }
        }
        private const int ICON_TEXT_SPACING = 6;
        private const int TEXT_HORIZONTAL_PADDING = 6;
        private const int TEXT_VERTICAL_PADDING = 4;

        /// <summary>
        /// Nothing is drawn at a width or height of 1 or less, where the inset rectangle below
        /// would have no area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            if (Width <= 1 || Height <= 1) return;

            Graphics g = pevent.Graphics;
            // Clears the whole surface first, so the corners outside the rounded path show the
            // resolved color.
            g.Clear(RoundedRectanglePainter.ResolveBackgroundColor(this));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            // Width-1 and Height-1 keep the right and bottom edges of the path inside the client
            // area.
            Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
            float borderSize = FlatAppearance.BorderSize;

            using (System.Drawing.Drawing2D.GraphicsPath path = RoundedRectanglePainter.CreatePath(rect, RoundedCornerRadius, m_roundedCorners))
            {
                using (SolidBrush backgroundBrush = new SolidBrush(BackColor))
                {
                    g.FillPath(backgroundBrush, path);
                }

                // When enabled, or when no DisabledImage exists, this is Image, falling back to
                // BackgroundImage. When disabled and a DisabledImage exists, it is that image.
                var image = (Enabled || m_disabledImage == null) ? (this.Image ?? this.BackgroundImage) : m_disabledImage;
                // Only a MiddleRight image with no BackgroundImage gets scaled bounds from
                // GetIconBoundsPinnedRight. All other images go through DrawButtonImage.
                bool rightPinnedImage = image != null &&
                                        BackgroundImage == null &&
                                        ImageAlign == ContentAlignment.MiddleRight;
                Rectangle? iconBounds = null;
                if (image != null)
                {
                    if (rightPinnedImage)
                    {
                        iconBounds = GetIconBoundsPinnedRight(rect, image);
                    }

                    if (m_clipImageToRoundedCorners)
                    {
                        // The clip is saved and restored, so clipping to the path does not affect
                        // the text and border drawn later.
                        var oldClip = g.Clip;
                        g.SetClip(path, System.Drawing.Drawing2D.CombineMode.Intersect);
                        if (iconBounds.HasValue)
                        {
                            g.DrawImage(image, iconBounds.Value);
                        }
                        else
                        {
                            DrawButtonImage(g, image, rect);
                        }
                        g.Clip = oldClip;
                    }
                    else
                    {
                        if (iconBounds.HasValue)
                        {
                            g.DrawImage(image, iconBounds.Value);
                        }
                        else
                        {
                            DrawButtonImage(g, image, rect);
                        }
                    }
                }

                if (!String.IsNullOrEmpty(Text))
                {
                    Rectangle textRect = rect;
                    // NoPadding is asked for only when a right-pinned image has taken the right
                    // side.
                    bool noPadding = iconBounds.HasValue;

                    // The left icon is drawn only when there is no image. Because this sits inside
                    // the text branch, a button with empty Text shows no icon. Example: Height 40
                    // gives rect height 39. A 32x32 icon is capped at 31x31 and placed at x 6, y
                    // 4, so the text starts at 37 + 6 = 43.
                    if (image == null && m_supportsIcon && m_icon != null)
                    {
                        Image drawIcon = (!Enabled && m_disabledIcon != null) ? m_disabledIcon : m_icon;
                        Rectangle iconRect = GetIconBoundsPinnedLeft(rect);
                        g.DrawImage(drawIcon, iconRect);
                        int textX = iconRect.Right + ICON_TEXT_SPACING;
                        textRect = new Rectangle(textX, rect.Y,
                            Math.Max(0, rect.Right - textX),
                            rect.Height);
                    }
                    else if (iconBounds.HasValue)
                    {
                        // Text ends MIDDLE_RIGHT_IMAGE_MARGIN to the left of the image and is then
                        // inset by the padding. Example: rect width 199 and a 16 px image give
                        // image X 181, text width 179, then X 6 and width 167.
                        int imageLeftX = iconBounds.Value.X - MIDDLE_RIGHT_IMAGE_MARGIN;
                        textRect = new Rectangle(rect.X, rect.Y,
                            Math.Max(0, imageLeftX - rect.X),
                            rect.Height);
                        textRect = new Rectangle(
                            textRect.X + TEXT_HORIZONTAL_PADDING,
                            textRect.Y + TEXT_VERTICAL_PADDING,
                            Math.Max(0, textRect.Width - TEXT_HORIZONTAL_PADDING * 2),
                            Math.Max(0, textRect.Height - TEXT_VERTICAL_PADDING * 2));
                    }

                    // Disabled text uses the system gray instead of ForeColor.
                    Color textColor = Enabled ? ForeColor : SystemColors.GrayText;
                    TextFormatFlags flags = GetTextFormatFlags(noPadding);
                    TextRenderer.DrawText(g, Text, Font, textRect, textColor, flags);
                }

                // The pen is centered on the path, so the path is inset by half the border width,
                // rounded up, to keep the stroke inside. Width 1 gives inset 1 and radius 10.
                // Width 3 gives inset 2 and radius 9.
                if (borderSize > 0 && FlatAppearance.BorderColor != Color.Empty)
                {
                    using (Pen borderPen = new Pen(FlatAppearance.BorderColor, borderSize))
                    using (System.Drawing.Drawing2D.GraphicsPath borderPath = RoundedRectanglePainter.CreatePath(Rectangle.Inflate(rect, -(int)Math.Ceiling(borderSize / 2f), -(int)Math.Ceiling(borderSize / 2f)), Math.Max(0, RoundedCornerRadius - (int)(borderSize / 2f)), m_roundedCorners))
                    {
                        g.DrawPath(borderPen, borderPath);
                    }
                }
            }
        }

        /// <summary>
        /// With a BackgroundImage set, the image is laid out by BackgroundImageLayout. A layout
        /// value not listed in the switch draws nothing. Otherwise ImageAlign places it at its own
        /// size, top-left unless a center or right, middle or bottom value moves it.
        /// </summary>
        private void DrawButtonImage(Graphics g, Image image, Rectangle bounds)
        {
            if (this.BackgroundImage != null)
            {
                switch (this.BackgroundImageLayout)
                {
                    case ImageLayout.Stretch:
                        g.DrawImage(image, bounds);
                        break;
                    case ImageLayout.Zoom:
                        DrawImageZoomed(g, image, bounds);
                        break;
                    case ImageLayout.Center:
                        // An image larger than the bounds gets negative offsets and overflows
                        // evenly on both sides.
                        g.DrawImage(image, new Rectangle(bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height));
                        break;
                    case ImageLayout.None:
                        g.DrawImage(image, bounds.Location);
                        break;
                    case ImageLayout.Tile:
                        using (TextureBrush brush = new TextureBrush(image, System.Drawing.Drawing2D.WrapMode.Tile))
                            g.FillRectangle(brush, bounds);
                        break;
                }
                return;
            }

            System.Drawing.ContentAlignment align = this.ImageAlign;
            int x = bounds.X;
            int y = bounds.Y;

            if (align == System.Drawing.ContentAlignment.MiddleCenter ||
                align == System.Drawing.ContentAlignment.TopCenter ||
                align == System.Drawing.ContentAlignment.BottomCenter)
            {
                x = bounds.X + (bounds.Width - image.Width) / 2;
            }
            else if (align == System.Drawing.ContentAlignment.MiddleRight ||
                     align == System.Drawing.ContentAlignment.TopRight ||
                     align == System.Drawing.ContentAlignment.BottomRight)
            {
                x = bounds.Right - image.Width;
            }

            if (align == System.Drawing.ContentAlignment.MiddleCenter ||
                align == System.Drawing.ContentAlignment.MiddleLeft ||
                align == System.Drawing.ContentAlignment.MiddleRight)
            {
                y = bounds.Y + (bounds.Height - image.Height) / 2;
            }
            else if (align == System.Drawing.ContentAlignment.BottomCenter ||
                     align == System.Drawing.ContentAlignment.BottomLeft ||
                     align == System.Drawing.ContentAlignment.BottomRight)
            {
                y = bounds.Bottom - image.Height;
            }

            g.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
        }

        private const int MIDDLE_RIGHT_IMAGE_MARGIN = 2;
        /// <summary>
        /// Left edge at IconLeftMargin, centered vertically, with the size from GetIconSize for
        /// m_icon.
        /// </summary>
        private Rectangle GetIconBoundsPinnedLeft(Rectangle bounds)
        {
            var iconSize = GetIconSize(m_icon, bounds);
            return new Rectangle(
                bounds.X + IconLeftMargin,
                bounds.Y + (bounds.Height - iconSize.Height) / 2,
                iconSize.Width,
                iconSize.Height
            );
        }

        /// <summary>
        /// Right edge MIDDLE_RIGHT_IMAGE_MARGIN inside the bounds, centered vertically.
        /// </summary>
        private Rectangle GetIconBoundsPinnedRight(Rectangle bounds, Image image)
        {
            var iconSize = GetIconSize(image, bounds);
            return new Rectangle(
                bounds.Right - MIDDLE_RIGHT_IMAGE_MARGIN - iconSize.Width,
                bounds.Y + (bounds.Height - iconSize.Height) / 2,
                iconSize.Width,
                iconSize.Height
            );
        }

        /// <summary>
        /// Without IconSize, the height is capped at the bounds height minus twice the vertical
        /// padding, and the width is scaled by the same ratio. Example: 32x32 in height 39 gives
        /// 31x31. A cap of 0 leaves the native width with height 0.
        /// </summary>
        private Size GetIconSize(Image icon, Rectangle bounds)
        {
            if (m_iconSize.HasValue)
            {
                return m_iconSize.Value;
            }

            var nativeSize = GetIconNativeSize(icon);

            int maxIconHeight = Math.Max(0, bounds.Height - TEXT_VERTICAL_PADDING * 2);
            int iconHeight = Math.Min(nativeSize.Height, maxIconHeight);

            int iconWidth = nativeSize.Width;
            if (iconHeight > 0 && iconHeight != nativeSize.Height)
            {
                iconWidth = (int)(nativeSize.Width * (iconHeight / (float)nativeSize.Height));
            }

            return new Size(iconWidth, iconHeight);
        }

        /// <summary>
        /// Overridable so subclasses can report a size other than Image.Size.
        /// </summary>
        protected virtual Size GetIconNativeSize(Image icon)
        {
            return icon.Size;
        }

        /// <summary>
        /// Uses the smaller of the two scale ratios so the whole image fits, then centers it.
        /// Example: 200x50 in 100x50 gives ratio 0.5, drawn at 100x25 and 12 px down.
        /// </summary>
        private static void DrawImageZoomed(Graphics g, Image image, Rectangle bounds)
        {
            float ratioX = (float)bounds.Width / image.Width;
            float ratioY = (float)bounds.Height / image.Height;
            float ratio = Math.Min(ratioX, ratioY);

            int newWidth = (int)(image.Width * ratio);
            int newHeight = (int)(image.Height * ratio);

            int x = bounds.X + (bounds.Width - newWidth) / 2;
            int y = bounds.Y + (bounds.Height - newHeight) / 2;

            g.DrawImage(image, new Rectangle(x, y, newWidth, newHeight));
        }

        /// <summary>
        /// Word wrapping is always on. Each TextAlign maps to the matching flags, and MiddleCenter,
        /// which has no case, falls to the default and is centered both ways.
        /// </summary>
        private TextFormatFlags GetTextFormatFlags(bool noPadding = false)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            if (noPadding)
            {
                flags |= TextFormatFlags.NoPadding;
            }

            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                    flags |= TextFormatFlags.Default;
                    break;
                case ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Right;
                    break;
                case ContentAlignment.MiddleLeft:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom;
                    break;
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
                default:
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
            }
            return flags;
        }
        #endregion

        /// <summary>
        /// True only while AdjustFontSize assigns fonts, so its own steps don't overwrite
        /// m_originalFontSize. Reset in a finally block.
        /// </summary>
        private bool m_blockStoringOriginalFont = false;
        private float m_originalFontSize;
        /// <summary>
        /// A font change from outside AdjustFontSize becomes the new size limit for growing back.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (!m_blockStoringOriginalFont)
            {
                m_originalFontSize = Font.Size;
            }
        }

        /// <summary>
        /// The process counts as the designer when its executable path contains devenv.exe,
        /// ignoring case.
        /// </summary>
        private static bool IsInDesignMode()
        {
            if (System.Windows.Forms.Application.ExecutablePath.IndexOf("devenv.exe", StringComparison.OrdinalIgnoreCase) > -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Width-10 by Height-10 is the box to fit. If single-line text is narrower than that box,
        /// the font grows one point at a time toward m_originalFontSize and goes back one step once
        /// the wrapped text stops fitting. Example: original 12, current 9, and fits at 10 but not
        /// at 11 ends at 10. Otherwise the font shrinks one point at a time until the wrapped text
        /// fits, MinimumFontSize is reached, or the next size would be 0 or less.
        /// </summary>
        private void AdjustFontSize()
        {
            if (IsInDesignMode()) return;
            if (AllowResizeOfFont && !string.IsNullOrEmpty(Text))
            {
                try
                {
                    var outerWidth = Width - 10;
                    var outerHeight = Height - 10;
                    if (TextRenderer.MeasureText(Text, Font).Width < outerWidth)
                    {
                        //enlarge font
                        if (Font.Size < m_originalFontSize)
                        {
                            // Last size that fitted. If the loop stops after a step that
                            // overflows, the font is set back to this value.
                            float newSize = Font.Size;
                            var calculatedSize =
                                TextRenderer.MeasureText(Text, Font, new Size(outerWidth, outerHeight),
                                    TextFormatFlags.WordBreak);
                            while (outerHeight > calculatedSize.Height && outerWidth > calculatedSize.Width)
                            {
                                m_blockStoringOriginalFont = true;
                                newSize = Font.Size;
                                // Checked before each step, so the font never grows past the
                                // original size.
                                if (Font.Size >= m_originalFontSize) break;
                                Font = new Font(Font.Name, Math.Min(Font.Size + 1, m_originalFontSize), Font.Style,
                                    Font.Unit);
                                calculatedSize =
                                    TextRenderer.MeasureText(Text, Font, new Size(outerWidth, outerHeight),
                                        TextFormatFlags.WordBreak);
                            }

                            if (newSize != Font.Size)
                            {
                                Font = new Font(Font.Name, newSize, Font.Style, Font.Unit);
                            }
                        }
                    }
                    else
                    {
                        //shrink font
                        var calculatedSize =
                            TextRenderer.MeasureText(Text, Font, new Size(outerWidth, outerHeight),
                                TextFormatFlags.WordBreak);
                        while (outerHeight < calculatedSize.Height || outerWidth < calculatedSize.Width)
                        {
                            m_blockStoringOriginalFont = true;
                            // Never goes below MinimumFontSize. The size check after the
                            // assignment ends the loop once that limit is reached.
                            float nextSize = Math.Max(Font.Size - 1, MinimumFontSize);
                            if (nextSize <= 0)
                                break;
                            Font = new Font(Font.Name, nextSize, Font.Style,
                                Font.Unit);
                            if (Font.Size <= MinimumFontSize)
                                break;
                            calculatedSize = TextRenderer.MeasureText(Text, Font, new Size(outerWidth, outerHeight),
                                TextFormatFlags.WordBreak);
                        }
                    }
                }
                finally
                {
                    m_blockStoringOriginalFont = false;
                }
            }
        }

        /// <summary>
        /// Exists only when ShowAndCopyMobileClientButtonIDs was set at construction.
        /// </summary>
        private ToolTip m_toolTip;

        /// <summary>
        /// Hides Control.Tag rather than overriding it, so a Tag assignment made through a
        /// base-type reference does not update the tooltip text.
        /// </summary>
        public new object Tag
        {
            get { return base.Tag; }
            set
            {
                base.Tag = value;
                if (ConfigManager.GI.ShowAndCopyMobileClientButtonIDs)
                {
                    m_toolTip.SetToolTip(this, base.Tag?.ToString());
                }
            }
        }

        private void SetToolTip()
        {
            m_toolTip = new ToolTip();
            m_toolTip.Popup += new PopupEventHandler(m_toolTip_Popup);
        }

        private void m_toolTip_Popup(object sender, PopupEventArgs e)
        {
            Clipboard.SetText("\"" + Tag?.ToString() + "\" /*" + Text + "*/");
        }

        /// <summary>
        /// Hides Control.Text. Only assignments made through this type set the tooltip title, while
        /// OnTextChanged runs for both.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                if (ConfigManager.GI.ShowAndCopyMobileClientButtonIDs)
                {
                    m_toolTip.ToolTipTitle = base.Text;
                }
            }
        }

        /// <summary>
        /// Stores Name in Utilities.ControlToFocus before focusing. Focus called through a
        /// base-type reference skips this.
        /// </summary>
        public new bool Focus()
        {
            Utilities.ControlToFocus = Name;
            return base.Focus();
        }

        protected override void OnClick(EventArgs e)
        {
            // Called before base.OnClick, so it runs before any Click handlers.
            RuntimeHelperDesktop.CaptureApplication();
            base.OnClick(e);
        }
    }
}
