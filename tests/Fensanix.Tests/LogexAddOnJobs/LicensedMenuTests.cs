using Xunit;

namespace Fensanix.Tests.LogexAddOnJobs
{
    /// <summary>
    /// The product's menus of purchase documents, production, routes, reports and interfacing, clicked
    /// from the add-on's start on the up-to-date company: every form behind them is registered for the
    /// 'AddOnUser' licence, which the licence service (a stand-in that always refuses) does not give, so
    /// each click ends with the refusal on the status bar and opens no form. The purchase group is tried
    /// from the product's Purchase submenu (TORDENIA_0040, which the customer plug-ins beside the add-on
    /// keep) and on the ERP forms the add-on extends.
    /// </summary>
    [Collection("SboGui")]
    public class LicensedMenuTests : IClassFixture<AddOnSession>
    {
        private readonly AddOnSession m_session;

        public LicensedMenuTests(AddOnSession session)
        {
            m_session = session;
        }

        [Theory]
        [InlineData("TORDENIA_0041")] // purchase: container management
        [InlineData("TORDENIA_0056")] // purchase: open ASN lines
        [InlineData("TORDENIA_0015")] // production: step list
        [InlineData("TORDENIA_0025")] // production: overview (menu action)
        [InlineData("TORDENIA_0060")] // production: weigh orders
        [InlineData("TORDENIA_0006")] // routes: templates
        [InlineData("TORDENIA_0020")] // routes: route detail
        [InlineData("TORDENIA_0016")] // reports: tracking and tracing
        [InlineData("TORDENIA_0019")] // reports: audit trail
        [InlineData("TORDENIA_0050")] // reports: KPI
        [InlineData("TORDENIA_0048")] // reports: 3PL invoicing
        [InlineData("TORDENIA_0036")] // interfacing: manual interfacing
        [InlineData("TORDENIA_0023")] // interfacing: interface monitor (menu action)
        public void MenuOfAFormBehindTheLicenceShowsTheRefusalAndOpensNothing(string menu)
        {
            var user = m_session.User;
            Assert.True(user.Application.Menus.Exists(menu));
            int forms = user.Application.Forms.Count;
            int texts = user.Application.StatusBar.Texts.Count;

            user.ClickMenu(menu);

            Assert.Equal(forms, user.Application.Forms.Count);
            Assert.Equal(texts + 1, user.Application.StatusBar.Texts.Count);
            Assert.Equal(SAPbouiCOM.BoStatusBarMessageType.smt_Error, user.Application.StatusBar.LastType);
            Assert.StartsWith("Error 52999: No 'AddOnUser' license available for 'manager'!", user.Application.StatusBar.LastText);
        }
    

        [Theory]
        [InlineData("2305", "142")] // purchase order
        [InlineData("2306", "143")] // goods receipt PO (purchase delivery)
        [InlineData("2307", "182")] // goods return (purchase return)
        public void PurchaseDocumentFormOpensWithoutTheProductsExtensionBehindTheLicence(string menu, string formType)
        {
            var user = m_session.User;

            user.ClickMenu(menu);

            var form = user.Application.Forms.ActiveForm;
            Assert.Equal(formType, form.TypeEx);
            // The extension (registered for 'AddOnUser') adds its items on the form's load when licensed.
            Assert.Equal(0, form.Items.Count);
            user.CloseForm(form.UniqueID);
        }
    }
}
