/*
 * Exercises real screens from the pocket-size and touch-screen assemblies inside the WinGui
 * container. Each test loads an assembly, shows a screen with prepared parameters, finds its
 * controls by name and raises clicks. It then reads the message the screen sends back through
 * TestController. The cases cover a decision answer, packaging quantities, deleting an order line,
 * a scale weight sent at full precision, a zone-type screen with no rows, and a key press on a
 * screen without buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Xunit;

namespace Fensanix.Tests.SlimScreen
{
    /// <summary>
    /// A real screen of each kind, pocket-size and touch-screen, is loaded by the container from its
    /// screen assembly, shown, and answers the device controller through its reply channel.
    /// </summary>
    [Collection("SlimScreen")]
    public class ScreenKindTests
    {
        private static Control FindByName(Control root, string name)
        {
            // Searches the whole control tree by Name and returns the first match, or null.
            return root.Controls.Find(name, true).FirstOrDefault();
        }

        private static void Click(Control button)
        {
            // The container form is not shown in the tests, so the click is raised directly.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        [Theory]
        [InlineData("Fensanix.Foundation.SlimScreen.WinGui.PocketSize")]
        [InlineData("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen")]
        public void DecisionScreenAnswersTheController(string screenAssembly)
        {
            // The interface is loaded by name from the interfaces assembly. Each screen assembly
            // listed above supplies its own implementation.
            Type decisionScreen = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.Interfaces", "Fensanix.Foundation.SlimScreen.Interfaces.IDecisionScreen");
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                controller.LoadScreenAssembly(screenAssembly);
                controller.ShowScreen(decisionScreen, null, false, new List<Parameter>
                {
                    new Parameter("TitleKey", "LBL_TITLE"),
                    new Parameter("MessageKey", "MSG_QUESTION"),
                    new Parameter("ButtonKeyYes", "MSG_BUTTON_YES")
                }.AsReadOnly(), "WF", "S1");

                Control screen = FindByName(container, "DecisionScreen");
                // The namespace shows which assembly supplied the screen, so each case checks that
                // it used the one it loaded.
                Assert.Equal(screenAssembly, screen.GetType().Namespace);
                // Showing alone sends nothing. The only message comes from the click below.
                Assert.Empty(controller.Messages);

                // Clicking No sends one message whose name ends in No.
                Click(FindByName(screen, "m_btnNo"));

                Assert.EndsWith("No", controller.Messages.Single().Name);
            }
        }

        [Fact]
        public void DefaultPackSizesOfThreeLevelsAreSentInBaseUnits()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                controller.LoadScreenAssembly("Fensanix.Foundation.SlimScreen.WinGui.PocketSize");
                // Each quantity is a cumulative count in base units and a whole multiple of the
                // level below it.
                var levels = new Collection<PackagingTypeInfo>
                {
                    new PackagingTypeInfo { PackagingTypeCode = "BOX", PackagingTypeName = "Box", Quantity = 12, ShowOnScreen = true },
                    new PackagingTypeInfo { PackagingTypeCode = "PAL", PackagingTypeName = "Pallet", Quantity = 144, ShowOnScreen = true },
                    new PackagingTypeInfo { PackagingTypeCode = "TRK", PackagingTypeName = "Truck", Quantity = 2880, ShowOnScreen = true }
                };
                controller.ShowScreen(typeof(IEnterPackagingQuantityScreen), null, false, new List<Parameter>
                {
                    new Parameter("IsForEnteringDefaultPackagingQuantity", true),
                    new Parameter("ListOfPackagingTypeInfos", levels)
                }.AsReadOnly(), "WF", "S1");

                // shown as 12 pieces a box, 12 boxes a pallet and 20 pallets a truck, and sent unchanged
                Click(FindByName(FindByName(container, "EnterPackagingQuantityScreen"), "m_btnForward"));

                // The reply carries one parameter, a PackagingTypeInfos keyed by packaging type
                // code.
                var sent = (PackagingTypeInfos)controller.Messages.Single().Parameters.Single().Value;
                Assert.Equal(new[] { 12.0, 144.0, 2880.0 }, new[] { "BOX", "PAL", "TRK" }.Select(code => sent.PackagingTypeInfoList[code].Quantity));
            }
        }

        [Fact]
        public void DeletingALoadedOrderLineLeavesTheOtherLinesTotal()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                controller.LoadScreenAssembly("Fensanix.Foundation.SlimScreen.WinGui.PocketSize");
                var lines = new System.Data.DataTable();
                foreach (string column in new[] { "InternalKey", "Price", "ItemCode", "ItemDescription", "Quantity", "Currency", "Uom" })
                {
                    // Columns are typed as the screen reads them: the key as int, price and
                    // quantity as decimal, and the rest as strings.
                    lines.Columns.Add(column, column == "InternalKey" ? typeof(int) : column == "Price" || column == "Quantity" ? typeof(decimal) : typeof(string));
                }
                // Line totals are 10.5 x 2 = 21 and 3 x 4 = 12, making 33 together.
                lines.Rows.Add(1, 10.5m, "A1", "Flour", 2m, "EUR", "kg");
                lines.Rows.Add(2, 3m, "A2", "Salt", 4m, "EUR", "kg");
                var orderedItems = new System.Data.DataSet();
                orderedItems.Tables.Add(lines);
                // Accepting changes makes both rows Unchanged, so deleting one marks it Deleted. A
                // row still in the Added state would be removed from the table instead.
                orderedItems.AcceptChanges();
                controller.ShowScreen(typeof(Fensanix.Foundation.SlimScreen.Interfaces.ShowRoom.IShowAllOrderedItemsScreen), null, false,
                    new List<Parameter> { new Parameter("OrderedItemsDS", orderedItems) }.AsReadOnly(), "WF", "S1");
                Control screen = FindByName(container, "ShowAllOrderedItemsScreen");
                string bothLines = FindByName(screen, "m_lblTotal").Text;
                Assert.Contains("33", bothLines);

                // the first line, selected, is deleted: 3 x 4 is left
                Click(FindByName(screen, "m_btnDelete"));

                Assert.Equal(System.Data.DataRowState.Deleted, lines.Rows[0].RowState);
                // Replacing 33 with 12 in the earlier text checks that the total changes while its
                // format stays the same.
                Assert.Equal(bothLines.Replace("33", "12"), FindByName(screen, "m_lblTotal").Text);
            }
        }

        [Theory]
        [InlineData("EnterWeightWithItemInfoScreen", "m_btnForward")]
        [InlineData("EnterWeightItemQuantityCombinedScreen", "m_btn_0")]
        public void TouchWeightScreenSendsTheScalesWeightShownWithFewerDecimals(string screenName, string button)
        {
            // Settings shared by both cases: a provider type by name, two decimals for display,
            // and kg as the unit.
            var parameters = new List<Parameter>
            {
                new Parameter("ScaleProviderType", "MettlerToledoScale"),
                new Parameter("ScaleUomDecimals", 2),
                new Parameter("ScaleUom", "kg")
            };
            if (screenName == "EnterWeightItemQuantityCombinedScreen")
            {
                // one production order line, its button m_btn_0
                var lines = new System.Data.DataSet();
                lines.Tables.Add();
                foreach (string column in new[] { "DocEntry", "ProductionOrderLineNum", "ItemCode", "ItemDescription", "Quantity", "IsOptional", "Uom", "Uom2" })
                {
                    lines.Tables[0].Columns.Add(column, column == "DocEntry" || column == "ProductionOrderLineNum" ? typeof(int) : column == "Quantity" ? typeof(decimal) : typeof(string));
                }
                lines.Tables[0].Rows.Add(7, 1, "A1", "Flour", 5m, "N", "kg", null);
                parameters.Add(new Parameter("ProductionOrderLineDS", lines));
            }
            var controller = new TestController(null);
            // A scale process reporting 12.345 runs for the length of the test. Its connection
            // string becomes the ScaleSettings parameter.
            using (var scale = new Fensanix.Tests.Scale.ScaleStandInProcess("12.345"))
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                parameters.Add(new Parameter("ScaleSettings", scale.ConnStr));
                controller.LoadScreenAssembly("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen");
                controller.ShowScreen(ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.Interfaces", "Fensanix.Foundation.SlimScreen.Interfaces.Weighing.I" + screenName), null, false,
                    parameters.AsReadOnly(), "WF", "S1");
                Control screen = FindByName(container, screenName);
                Control weight = FindByName(screen, "m_txtScaleWeight");

                // the scale's 12.345 kg is shown with two decimals; pressed without typing, the screen sends it
                string shown = 12.35.ToString("F2") + " kg";
                // F2 formats in the current culture, so 12.345 appears as 12.35 with the local
                // separator. The weight arrives asynchronously and the form is never shown.
                // Messages are therefore pumped with DoEvents every 20 ms until the text matches
                // or 15 seconds pass, and the assertion after the loop reports a timeout.
                for (DateTime until = DateTime.Now.AddSeconds(15); weight.Text != shown && DateTime.Now < until; System.Threading.Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
                Assert.Equal(shown, weight.Text);
                Click(FindByName(screen, button));

                // The value sent is the scale's 12.345, not the rounded 12.35 on display.
                Assert.Equal(12.345, (double)controller.Messages.Single().Parameters.First().Value);
            }
        }

        [Fact]
        public void ZoneTypeScreenWithoutZoneTypesLoadsToItsEnd()
        {
            var controller = new TestController(null);
            using (Form container = ScreenAssemblies.CreateContainer(new TestResourceStore(), controller))
            {
                controller.LoadScreenAssembly("Fensanix.Foundation.SlimScreen.WinGui.PocketSize");
                var zoneTypes = new System.Data.DataSet();
                // The zone type table has the string columns the screen reads, but no rows.
                zoneTypes.Tables.Add();
                foreach (string column in new[] { "ZoneTypeName", "ZoneTypeCode", "ReasonCode", "ReasonName", "NeedsReason" })
                {
                    zoneTypes.Tables[0].Columns.Add(column, typeof(string));
                }
                controller.ShowScreen(typeof(Fensanix.Foundation.SlimScreen.Interfaces.Reception.ISelectZoneTypeScreen), null, false,
                    new List<Parameter> { new Parameter("ZoneTypeDS", zoneTypes) }.AsReadOnly(), "WF", "S1");

                // the load runs to its end: without a button key Enter Reason is off
                Assert.False(FindByName(FindByName(container, "SelectZoneTypeScreen"), "m_btnEnterReason").Enabled);
            }
        }

        [Fact]
        public void UpArrowOnAButtonScreenWithoutButtonsIsIgnored()
        {
            Type screenType = ScreenAssemblies.GetType("Fensanix.Foundation.SlimScreen.WinGui.TouchScreen", "Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.SelectButtonScreen");
            // Created directly, without a container or controller, so it has no buttons at all.
            using (var screen = (Control)Activator.CreateInstance(screenType))
            {
                var e = new KeyEventArgs(Keys.Up);
                // Invoked by reflection as the key handler. Handled staying false means the up
                // arrow was not consumed.
                screenType.GetMethod("InterceptKeyUp").Invoke(screen, new object[] { e });

                Assert.False(e.Handled);
            }
        }
    }
}
