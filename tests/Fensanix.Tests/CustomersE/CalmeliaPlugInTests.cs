/*
 * Each test builds a new add-on for a started client, then adds and initialises the Calmelia
 * plug-in. Initialising it fills TordeniaSalesDocLineDetailForm's static Config and its private
 * static BuildCustomItemDescr delegate. Dispose sets all of these to null again before disposing
 * the add-on. Describe builds a panel from an item's field values, reads the delegate by
 * reflection and calls it the way the panel does. Membership in the "SboGui" collection keeps
 * xUnit from running these tests in parallel with the other tests of that collection, which share
 * this static state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Calmelia.AddOnPlugin;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.CustomersE
{
    /// <summary>
    /// Calmelia's plug-in on a test add-on over the UI API stand-in: it sets up the product's sales
    /// line detail panel for its fields and builds the custom item description the panel asks for
    /// (the panel itself reads Logex tables this database does not hold, so the plug-in's builder is
    /// called as the panel calls it, with the item's field values).
    /// </summary>
    [Collection("SboGui")]
    public class CalmeliaPlugInTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;

        public CalmeliaPlugInTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "CalmeliaTest");
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            var plugin = new TordeniaCalmeliaAddOnPlugin(m_addOn);
            m_addOn.AddPlugin(plugin);
            // The plug-in is registered with the add-on first and only then initialised; the
            // Config asserts depend on this call.
            plugin.InitializePlugin();
        }

        public void Dispose()
        {
            // The panel's builder is static: later tests get the panel without Calmelia's builder.
            typeof(TordeniaSalesDocLineDetailForm).GetField("BuildCustomItemDescr", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // These are cleared to null rather than put back to earlier values, so later tests see
            // them unset.
            TordeniaSalesDocLineDetailForm.Config.CustomItemCodeField = null;
            TordeniaSalesDocLineDetailForm.Config.CustomItemDescrField = null;
            TordeniaSalesDocLineDetailForm.Config.Uom2PriceField = null;
            TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes = null;
            m_addOn.Dispose();
        }

        private string Describe(string description, string foreignName, string length, string width, string height)
        {
            var values = new Dictionary<string, string> { { "FrgnName", foreignName }, { "SLength1", length }, { "SWidth1", width }, { "SHeight1", height } };
            var panel = new TordeniaSalesDocLineDetailForm(m_addOn, null, 1, values);
            var build = (TordeniaSalesDocLineDetailForm.BuildCustomItemDescrDelegate)typeof(TordeniaSalesDocLineDetailForm)
                .GetField("BuildCustomItemDescr", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // The delegate rewrites the description through the ref argument and must return true
            // here; Describe returns whatever text it leaves.
            Assert.True(build(panel, ref description));
            return description;
        }

        [Fact]
        public void PlugInSetsUpTheLineDetailPanelAndDescribesAnItemByForeignNameAndDimensions()
        {
            Assert.Equal("U_OrgArt", TordeniaSalesDocLineDetailForm.Config.CustomItemCodeField);
            Assert.Equal("U_SecOms", TordeniaSalesDocLineDetailForm.Config.CustomItemDescrField);
            Assert.Equal("U_ppvkpe", TordeniaSalesDocLineDetailForm.Config.Uom2PriceField);
            Assert.Contains("139", TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes);
            Assert.DoesNotContain("142", TordeniaSalesDocLineDetailForm.Config.ShowForFormTypes);

            // The foreign name comes first, then after a space each dimension with two decimals,
            // joined by "x": 2, 1.5 and 3 become "2.00x1.50x3.00".
            Assert.Equal("Blue 2.00x1.50x3.00", Describe("old", "Blue", "2", "1.5", "3"));
        }

        [Fact]
        public void DescriptionIsKeptWithoutForeignNameOrDimensionsAndCutToFiftyCharacters()
        {
            // An empty foreign name with all dimensions at zero leaves the description as it was
            // passed in.
            Assert.Equal("old", Describe("old", "", "0", "0", "0"));
            // 46 characters of name, a space and "2.0" make exactly 50: the built text is cut at
            // fifty characters, partway through the first dimension.
            Assert.Equal(new string('N', 46) + " 2.0", Describe("old", new string('N', 46), "2", "0", "0"));
        }

        [Fact]
        public void PlugInAttachesItsItemMasterLogicToTheClientsItemMasterData()
        {
            // The client's XML for form type 150 is set before the menu click, so the form the
            // click opens has these three items.
            m_user.Application.SystemFormXml["150"] =
                "<Application><forms><action type=\"add\"><form FormType=\"150\"><items><action type=\"add\">" +
                "<item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"5\" type=\"16\"/></action></items></form></action></forms></Application>";
            m_user.ClickMenu("3073");

            var itemMaster = m_addOn.GetSboFormByUID(m_user.Application.Forms.ActiveForm.UniqueID);
            // The add-on wraps the opened form in the plug-in's own item master class, checked
            // here by its type name.
            Assert.Equal("TordeniaItemMasterDataFormCalmelia", itemMaster.GetType().Name);
        }
    }
}
