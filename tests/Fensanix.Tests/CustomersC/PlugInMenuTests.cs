using System;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.QualaRex.AddOnPlugin;
using Fensanix.Sbo.Logex.RennoVio.AddOnPlugin;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.CustomersC
{
    /// <summary>
    /// The QualaRex and RennoVio plug-ins on a test add-on over the UI API stand-in, joined as the add-on's
    /// master joins its plug-ins: each is initialized, then adds its menus under the modules menu (43520).
    /// </summary>
    [Collection("SboGui")]
    public class PlugInMenuTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;

        public PlugInMenuTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "CustomersCTest");
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private UI.MenuItem Load(SboAddOnPlugin plugin)
        {
            m_addOn.AddPlugin(plugin);
            plugin.InitializePlugin();
            var modules = m_user.Application.Menus.Item("43520");
            plugin.AddMenuItems(m_user.Application, modules, modules);
            return modules;
        }

        [Fact]
        public void QualaRexHangsItsPopupUnderTheFensanixRootMenu()
        {
            UI.MenuItem modules = Load(new TordeniaQualaRexAddOnPlugin(m_addOn));

            UI.MenuItem root = modules.SubMenus.Item("TORDENIA_ROOT");
            Assert.Equal(UI.BoMenuType.mt_POPUP, root.Type);
            Assert.True(root.SubMenus.Exists("TORDENIA_0031"));
        }

        [Fact]
        public void RennoVioLoadedAfterAnotherPlugInKeepsTheFensanixRootMenuWithItsEntries()
        {
            // plug-ins load in file-name order, so QualaRex's menus are there when RennoVio adds its own
            UI.MenuItem modules = Load(new TordeniaQualaRexAddOnPlugin(m_addOn));
            Load(new TordeniaRennoVioAddOnPlugin(m_addOn));

            UI.MenuItem root = modules.SubMenus.Item("TORDENIA_ROOT");
            Assert.True(root.SubMenus.Exists("TORDENIA_0031"));
            Assert.True(root.SubMenus.Exists("TORDENIA_0040"));
        }
    }
}
