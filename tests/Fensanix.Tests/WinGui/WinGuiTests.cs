/*
 * Builds controls of the base WinGui library and its PocketSize, TouchScreen and Sbo sets, places
 * most of them in a shown form and checks their values, layout, styles and key handling. Host
 * docks a control into a form and forces layout, and Descendants walks a control tree for tests
 * that must find inner controls. Quantity switches the localizer's default culture to invariant
 * before building a provider. The numeric edit theory swaps the thread's current culture and
 * restores it in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Xunit;
using PocketSize = Fensanix.Foundation.WinGui.PocketSize;
using TouchScreen = Fensanix.Foundation.WinGui.TouchScreen;
using WinSbo = Fensanix.Foundation.WinGui.Sbo;

namespace Fensanix.Tests.WinGui
{
    /// <summary>
    /// Controls of the four GUI libraries, created and laid out in a form as their screens use
    /// them. Runs under Xvfb.
    /// </summary>
    public class WinGuiTests
    {
        /// <summary>
        /// The form is shown and laid out so that sizes derived from layout exist before the
        /// asserts; disposing the returned form also disposes the docked control.
        /// </summary>
        static Form Host(Control control, int width = 480, int height = 320)
        {
            var form = new Form { Width = width, Height = height };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            form.PerformLayout();
            return form;
        }

        /// <summary>
        /// The culture is set before the provider is built, so its text uses '.' as the decimal
        /// separator, as in "1.26".
        /// </summary>
        static PocketSize.QuantityProvider Quantity(double current, int decimals, double? max, double? min)
        {
            LocalizerHelper.SetDefaultCulture(CultureInfo.InvariantCulture);
            var provider = new PocketSize.QuantityProvider();
            provider.SetCurrentQuantity(current, decimals, max, min);
            return provider;
        }

        [Fact]
        public void QuantityProviderStepsByTheSmallestDecimalAndShowsTheValue()
        {
            // With two decimals one increment steps by 0.01: 1.25 becomes 1.26, well under the
            // maximum of 10.
            var provider = Quantity(1.25, 2, 10, null);
            using (Host(provider))
            {
                provider.IncrementCurrentQuantity();
                // The precision 6 compares after rounding to six digits, so binary noise in 1.26
                // does not fail the check.
                Assert.Equal(1.26, provider.CurrentQuantity, 6);
                Assert.Equal("1.26", provider.m_txtQuantity.Text);
                provider.UOM = "Box";
                provider.InnerUOM = "Pieces";
                provider.InnerQuantity = 12;
                // The unit label joins the unit with the inner quantity and inner unit in
                // parentheses.
                Assert.Equal("Box (12 Pieces)", provider.m_lblQuantityUom.Text);
            }
        }

        [Fact]
        public void QuantityProviderKeepsItsBounds()
        {
            var provider = Quantity(1.15, 2, 1.2, null);
            // The maximum is floored to the decimals, and 1.15 stays 1.15 despite binary noise.
            Assert.Equal(1.15, provider.CurrentQuantity, 6);
            // 1.15 + 0.05 lands exactly on the maximum 1.2 and is accepted.
            Assert.True(provider.TryIncrementCurrentQuantity(0.05));
            // 1.2 + 0.01 = 1.21 passes the maximum, so the step is refused and the value stays
            // 1.2.
            Assert.False(provider.TryIncrementCurrentQuantity(0.01));
            Assert.Equal(1.2, provider.CurrentQuantity, 6);
            // The two-argument form sets a value past the maximum and keeps the maximum.
            provider.SetCurrentQuantity(5, 2);
            Assert.Equal(5, provider.CurrentQuantity, 6);
            // The maximum is still 1.2, so from 5 any further step is refused.
            Assert.False(provider.TryIncrementCurrentQuantity(0.01));

            // With no decimals the step is 1; from 1 a decrement would reach 0, which is refused
            // until AllowZero is set.
            var whole = Quantity(1, 0, null, null);
            whole.DecrementCurrentQuantity();
            Assert.Equal(1, whole.CurrentQuantity, 6);
            whole.AllowZero = true;
            whole.DecrementCurrentQuantity();
            Assert.Equal(0, whole.CurrentQuantity, 6);
        }

        [Fact]
        public void ExtendedPanelIsClippedToItsRoundedCorners()
        {
            var panel = new ExtendedPanel { Size = new Size(100, 50), CornerSize = 20 };
            // The point (1,1) sits in the rounded top-left corner of the 100x50 panel, outside its
            // region, while (50,1) on the top edge is inside.
            Assert.False(panel.Region.IsVisible(1, 1));
            Assert.True(panel.Region.IsVisible(50, 1));
            panel.CornerSize = 0;
            // Setting the corner size to 0 makes the region reach the corner again.
            Assert.True(panel.Region.IsVisible(1, 1));
        }

        [Fact]
        public void ButtonTakesItsIconFromTheCatalogByHideKey()
        {
            var button = new PocketSize.Button { HideKey = "MSG_BUTTON_PICKING" };
            using (Host(button, 200, 60))
            {
                button.Text = "Picking";
                // The icon appears once the text is set, looked up from the catalogue by the
                // HideKey given at construction.
                Assert.NotNull(button.Icon);
                Assert.Equal(new Size(32, 32), button.Icon.Size);
                // Drawing into a bitmap only has to finish without throwing; the picture is not
                // checked.
                button.DrawToBitmap(new Bitmap(200, 60), new Rectangle(0, 0, 200, 60));

                // A key that must never get an icon clears it and centres the text.
                button.HideKey = "MSG_BUTTON_QUANTITY";
                button.Text = "Quantity";
                Assert.Null(button.Icon);
                Assert.Equal(ContentAlignment.MiddleCenter, button.TextAlign);
            }
        }

        [Fact]
        public void AButtonsShrunkenFontGrowsBackToItsOwnSize()
        {
            var button = new global::Fensanix.Foundation.WinGui.Button { AllowResizeOfFont = true, MinimumFontSize = 6, Font = new Font(FontFamily.GenericSansSerif, 12), Size = new Size(300, 100) };
            button.Text = "Weigh";
            // At 300x100 "Weigh" fits at 12, so the font is left at its own size.
            Assert.Equal(12, button.Font.Size);

            // too small for the text: the font shrinks; large again: the font is back at 12
            button.Size = new Size(40, 20);
            // At 40x20 the text no longer fits and the font is made smaller, with MinimumFontSize
            // 6 as its floor.
            Assert.True(button.Font.Size < 12);
            button.Size = new Size(300, 100);
            // Grown again, the button returns to its own 12, not to a size between.
            Assert.Equal(12, button.Font.Size);
        }

        [Fact]
        public void StyledLabelsTakeFontAndColourOfTheirStyle()
        {
            var label = new PocketSize.TransparentStyledLabel { Text = "Item" };
            label.Style = TransparentLabelStyle.SmallBoldRed;
            // Assert.Same requires the very Font object of the shared style, not an equal copy.
            Assert.Same(PocketSize.Styles.Me.Label.SmallBoldRed.Font, label.Font);
            Assert.Equal(Color.Red, label.ForeColor);
            Assert.Equal(Color.Transparent, label.BackColor);

            var touch = new TouchScreen.StyledLabel { Style = LabelStyle.ListHeader };
            Assert.Equal(Color.MidnightBlue, touch.BackColor);
            // The touch list header is expected larger than the pocket set's small label.
            Assert.True(touch.Font.Size > PocketSize.Styles.Me.Label.Small.Font.Size);
        }

        [Fact]
        public void DataGridsShowTheirRowsAndMoveTheSelectionWithTheButtons()
        {
            var table = new DataTable();
            table.Columns.Add("Item");
            for (int i = 0; i < 10; i++) table.Rows.Add("Item " + i);

            // Both grid kinds run through the same checks via their common base type, each in its
            // own form disposed after its pass.
            foreach (var grid in new global::Fensanix.Foundation.WinGui.DataGrid[] { new PocketSize.DataGrid(), new TouchScreen.DataGrid() })
            using (Host(grid))
            {
                grid.DataSource = table;
                Assert.Equal(10, grid.DataGridView.Rows.Count);
                Assert.Equal("Item 0", grid.DataGridView.Rows[0].Cells["Item"].Value);
                // The inner grid view must take part of the control's width, neither none nor all
                // of it.
                Assert.True(grid.DataGridView.Width > 0 && grid.DataGridView.Width < grid.Width);
                if (grid is TouchScreen.DataGrid touchGrid)
                {
                    // Only the touch grid offers SelectRow; afterwards exactly row 3 is selected.
                    touchGrid.SelectRow(3);
                    Assert.Equal(new[] { 3 }, grid.DataGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                }
            }
        }

        /// <summary>A window with a shortcut key of its own.</summary>
        private class ShortcutForm : Form
        {
            public Keys Received;
            protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
            {
                // The last key reaching the window is recorded, and returning true marks it
                // handled.
                Received = keyData;
                return true;
            }
        }

        [Fact]
        public void AKeyTheGridLeavesReachesItsWindowsShortcuts()
        {
            var table = new DataTable();
            table.Columns.Add("Item");
            for (int i = 0; i < 3; i++) table.Rows.Add("Item " + i);

            // The grid goes into a ShortcutForm rather than Host, so the override above is on the
            // key's route.
            var grid = new TouchScreen.DataGrid { Dock = DockStyle.Fill };
            using (var form = new ShortcutForm())
            {
                form.Controls.Add(grid);
                form.Show();
                grid.DataSource = table;
                // F5 is not a key the grid uses itself, so the test expects it passed on and the
                // window to record F5.
                Assert.True(grid.ProcessKey(Keys.F5));
                Assert.Equal(Keys.F5, form.Received);
            }
        }

        [Fact]
        public void NumericKeyboardLabelsItsKeysTypesIntoTheFocusedBoxAndTextBoxForwardsToTheInnerBox()
        {
            var keyboard = new TouchScreen.NumericKeyboard();
            using (Form form = Host(keyboard, 240, 300))
            {
                var keys = keyboard.Controls[0].Controls.OfType<global::Fensanix.Foundation.WinGui.KeyboardButton>().ToList();
                // Ordered by KeyCode, the twelve keys read as a keypad: 7 8 9, 4 5 6, 1 2 3, then
                // 0, the point and back.
                Assert.Equal(new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "<-" }, keys.OrderBy(k => k.KeyCode).Select(k => k.Text));
                // In a 240x300 form every key is expected wider and taller than 50.
                Assert.All(keys, k => Assert.True(k.Width > 50 && k.Height > 50));

                // the keys type into the form's focused box as the user presses them (a character, then Back)
                var field = new System.Windows.Forms.TextBox();
                form.Controls.Add(field);
                form.ActiveControl = field;
                foreach (string key in new[] { "1", "2", "<-", "3", "." })
                {
                    // OnClick is protected on the Button base class, so reflection calls it on
                    // each key; the field stays the active control throughout.
                    typeof(System.Windows.Forms.Button).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(keys.First(k => k.Text == key), new object[] { EventArgs.Empty });
                }
                // "1" and "2" give "12", "<-" removes the 2, "3" gives "13" and "." gives "13.".
                Assert.Equal("13.", field.Text);
            }

            var box = new TouchScreen.TextBoxWithHint();
            int changes = 0;
            box.TextChanged += (s, e) => changes++;
            box.Text = "123";
            Assert.Equal("123", box.EditorControl.Text);
            // Setting the text is expected to raise TextChanged exactly once, although the inner
            // box receives it too.
            Assert.Equal(1, changes);
            Assert.Same(TouchScreen.Styles.Me.TextBoxWithHint.Font, box.Font);
        }

        /// <summary>What the touch log-on screen sends.</summary>
        private class LogOnReply : Fensanix.Foundation.SlimScreen.Interfaces.ILogonScreenReply
        {
            public string Sent;
            /// <summary>
            /// User name and password are joined with '/', so the assert can check both in one
            /// string.
            /// </summary>
            public void CredentialsEntered(string userName, string password) => Sent = userName + "/" + password;
            public void Canceled() => Sent = "canceled";
            public void BackRequested() => Sent = "back";
        }

        [Fact]
        public void TheTouchLogOnSendsWhatIsTypedOnTheClientsKeyboard()
        {
            // The client's window as its container joins them: the touch log-on screen above the keyboard (the pocket set's,
            // which the container holds), the window handing the keys it previews to the screen.
            var reply = new LogOnReply();
            var screen = new Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.LogonScreen { ReplyChannel = reply, Dock = DockStyle.Fill };
            var keyboard = new PocketSize.AlphaNumericKeyboard { Dock = DockStyle.Bottom, Height = 250 };
            // KeyPreview lets the form see each key press before the focused control and hand it
            // to the screen.
            using (var form = new Form { Width = 1024, Height = 768, KeyPreview = true })
            {
                form.Controls.Add(screen);
                form.Controls.Add(keyboard);
                form.KeyPress += (sender, e) => screen.InterceptKeyPress(e);
                form.Show();
                // Pending messages are handled so the form is fully shown before the modal box
                // takes the focus.
                Application.DoEvents();
                // a box of the client (its licence refusal comes every 20 s) was shown and closed
                using (var box = new Form())
                using (var timer = new Timer { Interval = 200 })
                {
                    // The timer closes the modal box after 200 ms; ShowDialog blocks until then,
                    // and the typing below must still reach the screen once the focus returns.
                    timer.Tick += (sender, e) => box.Close();
                    timer.Start();
                    box.ShowDialog(form);
                }

                // the user touches each key where it is drawn
                var keys = keyboard.Controls[0].Controls.OfType<global::Fensanix.Foundation.WinGui.KeyboardButton>().ToList();
                // The sequence is m, a, n, a, g, e, r, Tab to reach the password, s, e, c, r, e,
                // t, then ENTR to send.
                foreach (string key in "manager".Select(c => c.ToString()).Concat(new[] { "Tab" }).Concat("secret".Select(c => c.ToString())).Concat(new[] { "ENTR" }))
                {
                    // Each key is clicked through the form where it is drawn, as a touch would
                    // reach it.
                    AddOnForms6.ThreadFormJobsTests.Click(form, keys.First(k => k.Text == key));
                }
                Assert.Equal("manager/secret", reply.Sent);
            }
        }

        [Fact]
        public void DataTableViewLaysOutOneLabelPerCell()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Value");
            table.Rows.Add("Batch", "B1");
            table.Rows.Add("Weight", "12 kg");
            var view = new PocketSize.DataTableView();
            using (Host(view, 200, 100))
            {
                view.DataTableToShow = table;
                var labels = view.Controls[0].Controls.OfType<PocketSize.StyledLabel>().ToList();
                // Two rows of two columns give four labels, one per cell.
                Assert.Equal(4, labels.Count);
                Assert.Equal(LabelStyle.SmallBold, labels[0].Style);
                Assert.Equal(LabelStyle.SmallDimmed, labels[1].Style);
                // Each label is at least half the view's width, 100 of 200 here.
                Assert.All(labels, l => Assert.Equal(view.Width / 2, l.MinimumSize.Width));
            }
        }

        [Fact]
        public void DataTableViewsShowNumbersAsText()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Boxes", typeof(int));
            table.Rows.Add("Pallet 1", 12);
            var pocket = new PocketSize.DataTableView();
            var touch = new TouchScreen.DataTableView();
            pocket.DataTableToShow = table;
            touch.DataTableToShow = table;
            // The int column's 12 is expected as the text "12"; neither view is hosted, as
            // building the labels needs no shown form.
            Assert.Equal(new[] { "Pallet 1", "12" }, pocket.Controls[0].Controls.OfType<System.Windows.Forms.Label>().Select(l => l.Text));
            Assert.Equal(new[] { "Pallet 1", "12" }, touch.Controls[0].Controls.OfType<System.Windows.Forms.Label>().Select(l => l.Text));
        }

        [Fact]
        public void SboFormLoadsItsTitleBarImages()
        {
            using (var form = new WinSbo.Form())
            {
                // CreateControl builds the form and its children without showing them.
                form.CreateControl();
                var lists = form.Controls.Cast<Control>().SelectMany(Descendants).OfType<System.Windows.Forms.Label>()
                    .Where(l => l.ImageList != null).Select(l => l.ImageList).Distinct().ToList();
                Assert.Single(lists);
                // Exactly one image list is shared by the title bar's labels, and it holds nine
                // images.
                Assert.Equal(9, lists[0].Images.Count);
                Assert.NotNull(form.Icon);
            }
        }

        [Fact]
        public void SboFormShowsItsHeaderAgain()
        {
            using (var form = new WinSbo.Form())
            {
                form.CreateControl();
                // The header is found as the only panel holding a label with an image list.
                var header = form.Controls.Cast<Control>().SelectMany(Descendants).OfType<System.Windows.Forms.Panel>()
                    .Single(p => p.Controls.OfType<System.Windows.Forms.Label>().Any(l => l.ImageList != null));
                form.SetHeaderVisible(false);
                form.SetHeaderVisible(true);
                // After hiding and showing again the header must have a height again.
                Assert.True(header.Height > 0);
            }
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            // The control comes before its children, depth first, so the caller also sees the
            // top-level controls it passes in.
            yield return c;
            foreach (Control child in c.Controls)
                foreach (var d in Descendants(child)) yield return d;
        }

        /// <summary>
        /// Integer "-12" reads as -12, NumbersOnlyInt with empty text as 0, and Money "2.5" as 2.5.
        /// </summary>
        [Theory]
        [InlineData(WinSbo.NumEditType.Integer, "-12", -12)]
        [InlineData(WinSbo.NumEditType.NumbersOnlyInt, "", 0)]
        [InlineData(WinSbo.NumEditType.Money, "2.5", 2.5)]
        public void NumericEditReadsItsKindOfNumber(WinSbo.NumEditType type, string text, double expected)
        {
            var culture = CultureInfo.CurrentCulture;
            // The invariant culture makes "2.5" parse with '.'; the finally block restores the
            // caller's culture for later tests on the thread.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var edit = new WinSbo.NumericEdit { InputType = type, Text = text };
                Assert.Equal(expected, Convert.ToDouble(edit.GetValue()));
                // Money gives a double, the other kinds an int.
                Assert.IsType(type == WinSbo.NumEditType.Money ? typeof(double) : typeof(int), edit.GetValue());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NumericEditRejectsTextOfAnotherKind()
        {
            var edit = new WinSbo.NumericEdit { InputType = WinSbo.NumEditType.Integer, Text = "1.5" };
            // An Integer edit holding "1.5" is expected to throw rather than round.
            Assert.Throws<FormatException>(() => edit.GetValue());
        }

        [Fact]
        public void CodeEditorFindsFromTheCaretBothWaysAndColoursTheSyntax()
        {
            // "int" stands at 0, inside the comment at 10 ("int a; // " is ten characters), and
            // again at 14 after the newline.
            var editor = new WinSbo.CodeEditor { Text = "int a; // int\nint b;" };
            using (Host(editor))
            {
                editor.Select(0, 0);
                Assert.True(editor.FindText("int", RichTextBoxFinds.None));
                Assert.Equal(0, editor.SelectionStart);
                // The search continues past the current selection, so the second find lands on 10.
                Assert.True(editor.FindText("int", RichTextBoxFinds.None));
                Assert.Equal(10, editor.SelectionStart);
                Assert.True(editor.FindText("int", RichTextBoxFinds.Reverse));
                Assert.Equal(0, editor.SelectionStart);
                // Searching back from 0 finds nothing and returns false.
                Assert.False(editor.FindText("int", RichTextBoxFinds.Reverse));

                editor.ResetSyntax();
                editor.Select(0, 3);
                Assert.Equal(Color.Blue, editor.SelectionColor);
                editor.Select(10, 3);
                // After ResetSyntax the keyword at 0 is blue and the "int" inside the comment at
                // 10 is green.
                Assert.Equal(Color.Green, editor.SelectionColor);
            }
        }

        [Fact]
        public void DatePickerGivesTheDateAloneUnlessTold()
        {
            var picker = new WinSbo.DateTimePicker { Value = new DateTime(2024, 5, 6, 7, 8, 9) };
            // By default the time of day is dropped from the value read back.
            Assert.Equal(new DateTime(2024, 5, 6), picker.Value);
            picker.OnlyReturnDate = false;
            // With OnlyReturnDate off the full time returns, so the picker had kept the time all
            // along.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), picker.Value);
        }

        [Fact]
        public void SboBistableButtonTogglesOnClick()
        {
            var button = new WinSbo.Button { Bistable = true, GradientColorOne = Color.White, GradientColorTwo = Color.Gray };
            using (Host(button, 120, 40))
            {
                // A bistable button toggles IsDown on each click: down, then up again.
                button.PerformClick();
                Assert.True(button.IsDown);
                button.PerformClick();
                Assert.False(button.IsDown);
                button.Bistable = false;
                button.PerformClick();
                // Once Bistable is off, a click leaves the button up.
                Assert.False(button.IsDown);
            }
        }
    }
}
