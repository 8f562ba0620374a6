/*
 * Tests row visualizers from the screen assemblies, whose types are found at run time through
 * ScreenAssemblies.GetType and created with Activator.CreateInstance. Since these types are only
 * known at run time, helpers work by reflection. PressOn raises a control's protected MouseDown,
 * Field reads a private field by its name, and Set assigns a public property. Each test sets
 * properties, sometimes runs OnLoad or EndInit first, then checks a label's text or whether a
 * press reached the row.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Fensanix.Tests.SlimScreen
{
    /// <summary>
    /// A list row is selected from the MouseDown of its visualizer, so a press on any label of the
    /// row must reach the visualizer, except on the controls the visualizer keeps for itself.
    /// </summary>
    [Collection("SlimScreen")]
    public class VisualizerTests
    {
        /// <summary>
        /// Invokes the protected Control.OnMouseDown, which raises that control's MouseDown as a
        /// single left click at (2, 3). Whether the row then sees it depends only on the
        /// visualizer's own handlers.
        /// </summary>
        private static void PressOn(Control control)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 3, 0) });
        }

        /// <summary>
        /// Looks up a non-public instance field on the object's runtime type. If the name is not
        /// found, GetField gives null and the GetValue call throws.
        /// </summary>
        private static Control Field(object owner, string name)
        {
            return (Control)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void PressOnARowLabelReachesTheRowButNotOnTheInfoIcon()
        {
            Type visualizerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.PocketSize", "Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ItemInfoVisualizer");
            using (var row = (Control)Activator.CreateInstance(visualizerType))
            {
                // Counts only the MouseDown events raised on the row itself, not those raised on
                // its child labels.
                int pressed = 0;
                row.MouseDown += (s, e) => pressed++;

                PressOn(Field(row, "m_lblItem"));
                Assert.Equal(1, pressed);

                // The info icon is kept by the visualizer, so pressing it must leave the count at
                // 1.
                PressOn(Field(row, "m_pbInfo"));
                Assert.Equal(1, pressed);
            }
        }

        /// <summary>
        /// The value must match the property's type, which is why a nullable DateTime is passed
        /// further down.
        /// </summary>
        private static void Set(object owner, string property, object value)
        {
            owner.GetType().GetProperty(property).SetValue(owner, value);
        }

        [Fact]
        public void ItemRowShowsTheItemCodeBeforeItsDescription()
        {
            Type visualizerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.PocketSize", "Fensanix.Foundation.SlimScreen.WinGui.PocketSize.ItemInfoVisualizer");
            using (var row = (Control)Activator.CreateInstance(visualizerType))
            {
                Set(row, "ItemCode", "A100");
                Set(row, "ItemDescription", "Flour");
                // The row is never shown, so Load would not fire; OnLoad is called directly so the
                // label gets composed from code and description.
                typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(row, new object[] { EventArgs.Empty });

                Assert.Equal("A100 - Flour", Field(row, "m_lblItem").Text);
            }
        }

        [Fact]
        public void PickListRowWithoutDeliveryAddressShowsTheCustomer()
        {
            Type visualizerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen", "Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Picking.PickListVisualizer");
            using (var row = (Control)Activator.CreateInstance(visualizerType))
            {
                Set(row, "CustomerName", "Acme");

                // Only the customer is set, yet the label keeps the separator: "Acme" then " - "
                // then nothing. No Load step is needed here.
                Assert.Equal("Acme - ", Field(row, "m_lblPickListDescription").Text);
            }
        }

        [Fact]
        public void ItemToCountWithOnlyTheSecondBatchSeparatesItFromTheBestBeforeDate()
        {
            Type visualizerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.PocketSize", "Fensanix.Foundation.SlimScreen.WinGui.PocketSize.CycleCounting.ItemsToCountVisualizer");
            using (var row = (Control)Activator.CreateInstance(visualizerType))
            {
                // The expected text uses ToShortDateString as well, so it holds under any current
                // culture.
                var bestBefore = new DateTime(2027, 3, 31);
                Set(row, "ItemCode", "I1");
                Set(row, "BatchNumber2", "B2");
                Set(row, "BestBeforeDate", (DateTime?)bestBefore);
                ((System.ComponentModel.ISupportInitialize)row).EndInit();

                // EndInit composes the label; with only BatchNumber2 set, the text is "B2 - "
                // followed by the date.
                Assert.Equal("B2 - " + bestBefore.ToShortDateString(), Field(row, "m_lblBatchDescription").Text);
            }
        }

        [Fact]
        public void WeighOrderLineShowsEachDescriptionInItsOwnLabel()
        {
            Type visualizerType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen", "Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Weighing.WeighOrderLineVisualizer");
            // The row is never added to this container. The using blocks dispose the row first,
            // then the container.
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), new TestController(null)))
            using (var row = (Control)Activator.CreateInstance(visualizerType))
            {
                Set(row, "LineItemDescription", "Flour");
                Set(row, "ProdItemDescription", "Bread");

                Assert.Equal("Flour", Field(row, "m_lblLineItemDescription").Text);
                Assert.Equal("Bread", Field(row, "m_lblProdItemDescription").Text);
            }
        }
    }
}
