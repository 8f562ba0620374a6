using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Transactions;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    ///     The form used to enter the credentials to the database.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0067", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaDbCredentialsForm.srf")]
    public class TordeniaDbCredentialsForm : SboForm
    {
        #region Static fields

        /// <summary>
        /// Reference to the logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Static fields

        #region Instance fields

        /// <summary>
        /// Reference to the OK button.
        /// </summary>
        private SboButton m_btnOk;

        /// <summary>
        /// Reference to the cancel button.
        /// </summary>
        private SboButton m_btnCancel;

        /// <summary>
        /// Reference to the title.
        /// </summary>
        private SboStaticText m_lblTitle;

        /// <summary>
        /// Reference to the user name label.
        /// </summary>
        private SboStaticText m_lblUserName;

        /// <summary>
        /// Reference to the password label.
        /// </summary>
        private SboStaticText m_lblPassword;

        /// <summary>
        /// Reference to the user name edit text box.
        /// </summary>
        private SboEditText m_txtUserName;

        /// <summary>
        /// Reference to the password edit text box.
        /// </summary>
        private SboEditText m_txtPassword;

        /// <summary>
        /// Value of the dialog result.
        /// </summary>
        private DialogResult m_dialogResult = DialogResult.Retry;

        #endregion Instance fields

        #region Properties

        /// <summary>
        /// Gets the database user name selected by the user.
        /// </summary>
        /// <value>The database user name entered by the user.</value>
        public string DbUserName
        {
            get
            {
                // Reads the live control value, so it is only valid after Initialize has looked up
                // the edit text.
                return m_txtUserName.Value;
            }
        }

        /// <summary>
        /// Gets the database password selected by the user.
        /// </summary>
        /// <value>The database password entered by the user.</value>
        public string DbPassword
        {
            get
            {
                return m_txtPassword.Value;
            }
        }

        /// <summary>
        /// Gets the overall dialog result.
        /// </summary>
        /// <value>The dialog result.</value>
        public DialogResult DialogResult
        {
            get
            {
                return m_dialogResult;
            }
        }

        #endregion Properties

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Fensanix.Sbo.Logex.AddOn.Forms.TordeniaDbCredentialsForm"/> class.
        /// </summary>
        /// <param name="parent">The parent add-on.</param>
        /// <param name="formUID">The form's UID.</param>
        /// <param name="parentForm">The parent form.</param>
        public TordeniaDbCredentialsForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            /* empty */
        }

        public TordeniaDbCredentialsForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }
        #endregion Constructors and Destructors

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The form opens in OK mode, so the OK button acts as a plain confirm and triggers no
            // save of form data.
            this.FormMode = SboFormMode.OK;

            // specific stuff
            this.LocalizationKey = "Logex.AddOn.DbCredentialsForm.Title";

            // button events
            this.m_btnOk = this.Controls.Get<SboButton>(Definitions.BTN_OK_ID);
            this.m_btnOk.Click += this.m_btnOk_Click;
            this.m_btnOk.LocalizationKey = "Logex.AddOn.DbCredentialsForm.BtnOk";
            this.m_btnCancel = this.Controls.Get<SboButton>(Definitions.BTN_CANCEL_ID);
            this.m_btnCancel.Click += this.m_btnCancel_Click;
            this.m_btnCancel.LocalizationKey = "Logex.AddOn.DbCredentialsForm.BtnCancel";
            // Cancel is always enabled, so the user can stop the add-on even before entering
            // anything.
            this.m_btnCancel.Enabled = true;

            // labels
            this.m_lblTitle = this.Controls.Get<SboStaticText>(Definitions.TITLE_STATIC_TEXT_ID);
            this.m_lblTitle.LocalizationKey = "Logex.AddOn.DbCredentialsForm.SubTitle";
            this.m_lblUserName = this.Controls.Get<SboStaticText>(Definitions.UNAME_STATIC_TEXT_ID);
            this.m_lblUserName.LocalizationKey = "Logex.AddOn.DbCredentialsForm.UserName";
            this.m_lblPassword = this.Controls.Get<SboStaticText>(Definitions.PWD_STATIC_TEXT_ID);
            this.m_lblPassword.LocalizationKey = "Logex.AddOn.DbCredentialsForm.Password";

            // edit texts
            this.m_txtPassword = this.Controls.Get<SboEditText>(Definitions.PWD_EDIT_TEXT_ID);
            // Typing credentials must not switch the form into update mode, which would otherwise
            // change how the OK button and closing behave.
            this.m_txtPassword.AffectsFormMode = false;
            // Both fields start empty on every open, so previously entered credentials are never
            // shown again.
            this.m_txtPassword.Value = String.Empty;
            this.m_txtUserName = this.Controls.Get<SboEditText>(Definitions.UNAME_EDIT_TEXT_ID);
            this.m_txtUserName.AffectsFormMode = false;
            this.m_txtUserName.Value = String.Empty;
        }
        #endregion Methods

        #region Event handling

        /// <summary>
        /// Event handler for the 'Cancel' button click.
        /// </summary>
        /// <param name="sender">Reference to the object that raised this event.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            // Cancel is the only path that sets this value, so the caller can tell an explicit
            // stop apart from the form being closed any other way, which leaves the initial Retry
            // in place.
            this.m_dialogResult = DialogResult.Cancel;
            this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.DbCredentialsForm.StopAddOn", "The add-on is stopped because of incorrect credentials.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            this.Close();
        }

        /// <summary>
        /// Event handler for the 'OK' button click.
        /// </summary>
        /// <param name="sender">Reference to the object that raised this event.</param>
        /// <param name="e">The event arguments.</param>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            // create and open a new connection
            SboConnectionString sboConnectionString = TordeniaDbConnectionMgr.GI.GetSboConnectionStringForDirectConnection(null);
            sboConnectionString.DbUserName = this.m_txtUserName.Value;
            sboConnectionString.DbPassword = this.m_txtPassword.Value;
            // The connection source must be switched to the entered credentials before the test,
            // otherwise the test below would still use the previous login.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(sboConnectionString.ToString(true, false));

            // test connection if user entered corect credentials
            if (TordeniaDbConnectionMgr.GI.IsDirectConnectionWorking())
            {
                // The update is committed only when Complete runs; if reading or updating the
                // company record throws, the scope is disposed without completing and the stored
                // credentials are left unchanged.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // store & update credentials globaly
                    TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false));
                    // Only the first company record is updated, so the credentials apply to the
                    // whole company rather than to a single user.
                    var osCompany = oseCompanyProvider.GetFirstBO();
                    osCompany.DbUserName = this.m_txtUserName.Value;
                    osCompany.DbPassword = this.m_txtPassword.Value;
                    // Persisting happens after the connection test succeeded, so only credentials
                    // that opened a working direct connection are ever written.
                    oseCompanyProvider.UpdateBO(osCompany, false, false);

                    scope.Complete();
                }

                // Putting the form back into OK mode before closing keeps the UI from treating the
                // form as having unsaved changes.
                this.FormMode = SboFormMode.OK;
                this.m_dialogResult = DialogResult.OK;
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.DbCredentialsForm.StoredNewCredentials", "The new credentials were stored.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
                this.Close();
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.DbCredentialsForm.IncorrectCredentials", "Incorrect username or password.", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
        }

        #endregion Event handling

        #region Static Definitions

        /// <summary>
        /// Control IDs must match the items in the form's resource file; the cancel button uses the
        /// standard item ID of the form's close button.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// OK button unique ID.
            /// </summary>
            internal const string BTN_OK_ID = "BTN_OK";

            /// <summary>
            /// Cancel button unique ID.
            /// </summary>
            internal const string BTN_CANCEL_ID = "2";

            /// <summary>
            /// User name static text unique ID.
            /// </summary>
            internal const string UNAME_STATIC_TEXT_ID = "LBL_UNAME";

            /// <summary>
            /// User name edit text unique ID.
            /// </summary>
            internal const string UNAME_EDIT_TEXT_ID = "EDT_UNAME";

            /// <summary>
            /// Password static text unique ID.
            /// </summary>
            internal const string PWD_STATIC_TEXT_ID = "LBL_PWD";

            /// <summary>
            /// Password edit text unique ID.
            /// </summary>
            internal const string PWD_EDIT_TEXT_ID = "EDT_PWD";

            /// <summary>
            /// Title static text unique ID.
            /// </summary>
            internal const string TITLE_STATIC_TEXT_ID = "LBL_TITLE";
        }

        #endregion
    }
}
