/*
 * Exercises Logex WinForms controls without showing them: the container status control, the
 * browser host, the combo box helper and the lazy-loading tree node. Child controls are located by
 * their names through Find. Clicks are simulated by invoking the protected OnClick through
 * reflection, so the handlers run just as they would for a user click.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Fensanix.Foundation.CommonUI;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Controls;
using Xunit;
using ComboBox = Fensanix.Foundation.WinGui.Sbo.ComboBox;

namespace Fensanix.Tests.LogexGui
{
    public class LogexGuiTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all descendants, Single requires exactly one match, and the
            // assertion both checks and casts the type.
            return Assert.IsAssignableFrom<T>(parent.Controls.Find(name, true).Single());
        }

        private static void Click(Control control)
        {
            // OnClick is protected, so it is called through reflection; it raises the Click event
            // with empty arguments.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void ContainerStatusShowsTheFillOfTheContainerAndOpensItsForm()
        {
            using (var control = new ContainerStatusControl())
            {
                SboShowUserFormEventArgs opened = null;
                // The handler keeps the last event arguments so the test can see which form would
                // be opened.
                control.TordeniaShowUserForm += (s, e) => opened = e;
                // The weight has a maximum of 20, so it shows the fraction and the percentage. The
                // price's maximum is 0, which counts as no maximum, so only 12.345 rounded to
                // 12.35 appears. No volume is set, so that label stays empty.
                control.ContainerAllCalculationInfos = new ContainerAllCalculationInfos
                {
                    Code = "CONT-1",
                    DocEntry = 7,
                    WeightInfo = new ContainerCalculationInfo { CurrentQuantity = 15, MaxQuantity = 20, Uom = "kg", Percentage = 75, Color = Color.Orange },
                    PriceInfo = new ContainerCalculationInfo { CurrentQuantity = 12.345, MaxQuantity = 0, Uom = "EUR", Color = Color.Green }
                };

                Assert.Equal("CONT-1", Find<Label>(control, "m_lblContainer").Text);
                // With a maximum: current/ max unit (percentage); without one only the rounded current quantity.
                Assert.Equal("15/ 20 kg (75%)", Find<Label>(control, "m_lblWeight").Text);
                Assert.Equal(Color.Orange, Find<Label>(control, "m_lblWeight").BackColor);
                Assert.Equal(string.Format("{0} EUR", 12.35), Find<Label>(control, "m_lblPrice").Text);
                Assert.Equal("", Find<Label>(control, "m_lblVolume").Text);
                Assert.Equal(control.BackColor, Find<Label>(control, "m_lblVolume").BackColor);

                // The arrow opens the container document.
                var arrow = Find<PictureBox>(control, "m_pbArrow");
                Assert.NotNull(arrow.Image);
                Click(arrow);
                // The arrow asks for the TORDENIA_COHE form at the container's DocEntry, 7.
                Assert.Equal("TORDENIA_COHE", opened.TordeniaObjectType);
                Assert.Equal(7, opened.DocEntry);

                // A container without DocEntry has nothing to open; no container clears the control.
                opened = null;
                // DocEntry is changed on the object the control already holds, without assigning
                // the property again.
                control.ContainerAllCalculationInfos.DocEntry = null;
                Click(arrow);
                Assert.Null(opened);
                // Setting null empties every label, resets the colors to the control's own and
                // hides the arrow.
                control.ContainerAllCalculationInfos = null;
                Assert.Equal("", Find<Label>(control, "m_lblContainer").Text);
                Assert.Equal("", Find<Label>(control, "m_lblWeight").Text);
                Assert.Equal(control.BackColor, Find<Label>(control, "m_lblWeight").BackColor);
                Assert.False(arrow.Visible);
            }
        }

        [Fact]
        public void GenericBrowserLoadsItsPageAndTitlesTheFormThatHostsIt()
        {
            // The first argument is the localization key, and the second is the address that the
            // embedded browser loads.
            using (var browser = new GenericBrowser("Logex.AddOn.ReleaseNews", "https://wiki.example/release_notes"))
            {
                var page = Assert.IsType<ChromiumWebBrowser>(browser.Controls.OfType<ChromiumWebBrowser>().Single());
                Assert.Equal(DockStyle.Fill, page.Dock);
                Assert.Equal("https://wiki.example/release_notes", page.Address);
                // The browser engine is set up once for the process, with its cache under local application data.
                Assert.True(Cef.IsInitialized);
                Assert.True(System.IO.Directory.Exists(Cef.Settings.CachePath));
                Assert.Equal("1", Cef.Settings.CefCommandLineArgs["do-not-de-elevate"]);

                // The hosting form takes its localization key from the control it hosts.
                using (var form = new TordeniaStandardControlForm(null, browser))
                {
                    browser.ScreenLocalizer = null;
                    Assert.Equal("Logex.AddOn.ReleaseNews", form.LocalizationKey);
                }
            }
        }

        [Fact]
        public void ComboBoxSelectionByCodeIsCaseSensitiveAndClearsOnNoMatch()
        {
            using (var combo = new ComboBox())
            {
                // There are three items with codes "AB", "ab" and "ab".
                combo.Items.Add(new ComboBoxItemCodeName("AB", "first"));
                combo.Items.Add(new ComboBoxItemCodeName("ab", "second"));
                combo.Items.Add(new ComboBoxItemCodeName("ab", "third"));

                // Several items with the code: the last one is selected.
                ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName("ab", combo);
                Assert.Equal(2, combo.SelectedIndex);
                Assert.Equal("ab", ComboBoxHelper.GetCodeSelectedComboBoxItem(combo));

                // "Ab" matches none of the codes, so the selection is cleared to -1 and the code
                // reads back as null.
                ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName("Ab", combo);
                Assert.Equal(-1, combo.SelectedIndex);
                Assert.Null(ComboBoxHelper.GetCodeSelectedComboBoxItem(combo));
                // A code-name item has no key.
                combo.SelectedIndex = 0;
                // Index 0 holds a code-name item, so asking for its key gives null.
                Assert.Null(ComboBoxHelper.GetKeySelectedComboBoxItem(combo));
            }
        }

        [Fact]
        public void LazyTreeNodeHoldsOnePlaceholderUntilItsChildrenAreLoaded()
        {
            var node = new DummyTreeNode();
            node.Nodes.Add("old child");
            // The earlier "old child" node is removed here.
            node.AddDummyNode();
            // Adding the placeholder drops the children that were there.
            Assert.Single(node.Nodes.Cast<TreeNode>());
            Assert.True(node.HasDummyNode);

            node.RemoveDummyNode();
            Assert.False(node.HasDummyNode);
            // Removing the placeholder leaves the node with no children.
            Assert.Empty(node.Nodes);

            // Only the first child counts as the placeholder.
            node.Nodes.Add("real child");
            // The placeholder added second is not the first child, so it is not counted, and
            // RemoveDummyNode leaves both children in place.
            node.Nodes.Add(new TreeNode("@@Dummy@@"));
            Assert.False(node.HasDummyNode);
            node.RemoveDummyNode();
            Assert.Equal(2, node.Nodes.Count);
        }
    }
}
