/*
 * Checks the result that the database-credentials form records when it closes. The Cancel button
 * gives DialogResult.Cancel. Closing the form any other way leaves Retry. Each test opens the form
 * on a fresh add-on.
 */
using System;
using System.Windows.Forms;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using SAPbouiCOM.Driver;
using Xunit;
using UI = SAPbouiCOM;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOn
{
    /// <summary>
    /// The credentials form the add-on's start opens when the direct database connection does not
    /// work: the start stops the add-on only on an explicit Cancel.
    /// </summary>
    [Collection("SboGui")]
    public class DbCredentialsFormTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly TestAddOn m_addOn;

        public DbCredentialsFormTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new TestAddOn(m_user.Application, "AddOnTest");
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private TordeniaDbCredentialsForm Open()
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // A random eight-character suffix gives each opened form its own id.
            var form = new TordeniaDbCredentialsForm(m_addOn, "DBC" + Guid.NewGuid().ToString("N").Substring(0, 8), null);
            m_addOn.AddUserForm(form);
            return form;
        }

        [Fact]
        public void CancelClosesTheFormWithTheCancelResult()
        {
            var form = Open();

            // Button "2" is the form's Cancel.
            m_user.PressButton(form.UniqueID, "2");

            Assert.Throws<ArgumentException>(() => m_user.Application.Forms.Item(form.UniqueID));
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }

        [Fact]
        public void ClosingTheFormOtherwiseLeavesTheRetryResult()
        {
            var form = Open();

            // The close box does not count as an explicit Cancel.
            Assert.True(m_user.CloseForm(form.UniqueID));

            Assert.Equal(DialogResult.Retry, form.DialogResult);
        }
    }
}
