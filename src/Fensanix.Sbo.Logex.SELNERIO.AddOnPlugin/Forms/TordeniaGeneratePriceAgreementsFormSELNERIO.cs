/*
 * Collects two required dates and an optional pair of update dates, then has the general provider
 * generate price agreements within one transaction. Initialize looks up the controls from the
 * loaded form layout, binds the four date edit texts to date user data sources and wires the
 * buttons. It must run before either click handler, because the handlers read the fields it
 * assigns. A generate click runs ValidateForm first. Only when that passes does it open a
 * transaction scope and a connection, convert the dates and call GeneratePriceAgreements, and then
 * report success in the status bar.
 */
using System;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.SELNERIO.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    /// <summary>
    /// The layout comes from the embedded srf resource named here, so every ID in Definitions has
    /// to exist as an item in that resource or Controls.Get in Initialize cannot find it.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_SELNERIO_2", "TORDENIA_SELNERIO_GPA", SBOResourceFileName = "Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms.Srf.TordeniaGeneratePriceAgreementsFormSELNERIO.srf")]
    public class TordeniaGeneratePriceAgreementsFormSELNERIO : SboForm
    {
        /// <summary>
        /// Item UIDs and user data source names shared by Initialize and the handlers. Renaming one
        /// here without changing the srf or the matching data source breaks the lookup or the
        /// binding.
        /// </summary>
        static class Definitions
        {
            public const String GENERATE_BUTTON_ID = "TORDENIA_B_01";
            public const String CANCEL_BUTTON_ID = "2";
            public const String USER_DATA_SOURCE_FROM_DATE = "TORDENIA_M_DS01";
            public const String USER_DATA_SOURCE_FROM_DATE_UPDATE = "TORDENIA_M_DS02";
            public const String USER_DATA_SOURCE_TO_DATE = "TORDENIA_M_DS03";
            public const String USER_DATA_SOURCE_TO_DATE_UPDATE = "TORDENIA_M_DS04";
            public const String LBL_FROM_DATE_ID = "TORDENIA_L_01";
            public const String LBL_TO_DATE_ID = "TORDENIA_L_02";
            public const String LBL_FROM_DATE_UPDATE_ID = "TORDENIA_L_03";
            public const String LBL_TO_DATE_UPDATE_ID = "TORDENIA_L_04";
            public const String LBL_FOR_UPDATE_ID = "TORDENIA_L_05";
            public const String TXT_FROM_DATE_ID = "TORDENIA_T_01";
            public const String TXT_TO_DATE_ID = "TORDENIA_T_02";
            public const string TXT_FROM_DATE_UPDATE_ID = "TORDENIA_T_03";
            public const string TXT_TO_DATE_UPDATE_ID = "TORDENIA_T_04";
        }

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Controls

        private SboButton m_generateButton;
        private SboButton m_cancelButton;
        private SboStaticText m_lblFromDate;
        private SboStaticText m_lblToDate;
        private SboStaticText m_lblFromDateUpdate;
        private SboStaticText m_lblToDateUpdate;
        private SboStaticText m_lblUpdateText;
        private SboEditText m_txtFromDate;
        private SboEditText m_txtToDate;
        private SboEditText m_txtFromDateUpdate;
        private SboEditText m_txtToDateUpdate;

        #endregion Controls

        public TordeniaGeneratePriceAgreementsFormSELNERIO(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }

        /// <summary>
        /// Takes an explicit form UID, which is passed on to the base form together with the parent
        /// add-on and form.
        /// </summary>
        public TordeniaGeneratePriceAgreementsFormSELNERIO(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Calls base.Initialize first, so the form and its Controls and UserDataSources
        /// collections are available before any lookup here.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            Title = "Genereer prijsafspraken";
            LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO";

            m_generateButton = Controls.Get<SboButton>(Definitions.GENERATE_BUTTON_ID);
            m_generateButton.Click += m_generateButton_Click;
            m_generateButton.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.BtnGenerate";

            // Makes the generate button the form's default button.
            DefButton = Definitions.GENERATE_BUTTON_ID;

            m_cancelButton = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Click += m_cancelButton_Click;

            // The four date data sources are added before the BindToUserDataSource calls below,
            // because each binding refers to its source by name.
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_FROM_DATE, SboUserDataSourceDataType.Date);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_FROM_DATE_UPDATE, SboUserDataSourceDataType.Date);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_TO_DATE, SboUserDataSourceDataType.Date);
            UserDataSources.Add(Definitions.USER_DATA_SOURCE_TO_DATE_UPDATE, SboUserDataSourceDataType.Date);

            m_lblFromDate = Controls.Get<SboStaticText>(Definitions.LBL_FROM_DATE_ID);
            m_lblFromDate.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.LblFromDate";

            m_lblToDate = Controls.Get<SboStaticText>(Definitions.LBL_TO_DATE_ID);
            m_lblToDate.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.LblToDate";

            m_lblFromDateUpdate = Controls.Get<SboStaticText>(Definitions.LBL_FROM_DATE_UPDATE_ID);
            m_lblFromDateUpdate.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.LblFromDateUpdate";

            m_lblToDateUpdate = Controls.Get<SboStaticText>(Definitions.LBL_TO_DATE_UPDATE_ID);
            m_lblToDateUpdate.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.LblToDateUpdate";

            m_lblUpdateText = Controls.Get<SboStaticText>(Definitions.LBL_FOR_UPDATE_ID);
            m_lblUpdateText.LocalizationKey = "Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.LblUpdateText";

            m_txtFromDate = Controls.Get<SboEditText>(Definitions.TXT_FROM_DATE_ID);
            m_txtFromDate.BindToUserDataSource(Definitions.USER_DATA_SOURCE_FROM_DATE);

            m_txtToDate = Controls.Get<SboEditText>(Definitions.TXT_TO_DATE_ID);
            m_txtToDate.BindToUserDataSource(Definitions.USER_DATA_SOURCE_TO_DATE);

            m_txtFromDateUpdate = Controls.Get<SboEditText>(Definitions.TXT_FROM_DATE_UPDATE_ID);
            m_txtFromDateUpdate.BindToUserDataSource(Definitions.USER_DATA_SOURCE_FROM_DATE_UPDATE);

            m_txtToDateUpdate = Controls.Get<SboEditText>(Definitions.TXT_TO_DATE_UPDATE_ID);
            m_txtToDateUpdate.BindToUserDataSource(Definitions.USER_DATA_SOURCE_TO_DATE_UPDATE);

            DisableMenu("1281");
            DisableMenu("1282");
        }

        /// <summary>
        /// An invalid form simply returns. No error message is set, so the user only notices that
        /// no success message appears.
        /// </summary>
        private void m_generateButton_Click(object sender, SboButtonEventArgs e)
        {
            if (ValidateForm())
            {
                // The using block restores the cursor on exit, including when the generation
                // throws.
                using (new Fensanix.Foundation.WinGui.CursorHelper(System.Windows.Forms.Cursors.WaitCursor))
                {
                    // The connection is opened inside this scope. Nothing that calls Complete runs
                    // if GeneratePriceAgreements throws, and disposing an uncompleted
                    // TransactionScope rolls the transaction back.
                    using (System.Transactions.TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var dbConnection = Parent.GetOpenDbConnection(typeof(SboConnection), true))
                        {
                            var generalProvider = new TordeniaGeneralSELNERIOProvider(dbConnection);
                            // The update dates stay null when their fields are empty. Since
                            // ValidateForm allows only both or neither, the provider gets either
                            // two nulls or two dates.
                            DateTime? dateFrom = null;
                            DateTime? dateTo = null;
                 
                            if (!String.IsNullOrEmpty(m_txtFromDateUpdate.Value))
                            {
                                dateFrom = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtFromDateUpdate.Value));
                            }
                                                        
                            if (!String.IsNullOrEmpty(m_txtToDateUpdate.Value))
                            {
                                dateTo = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtToDateUpdate.Value));
                            }
                            // The required dates are converted with no empty check, because
                            // ValidateForm has already rejected an empty from or to date.
                            generalProvider.GeneratePriceAgreements(SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtFromDate.Value)), SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtToDate.Value)), dateFrom, dateTo);
                        }

                        // Reached only after GeneratePriceAgreements returns normally and the
                        // connection is disposed. The transaction commits when the scope is
                        // disposed after this call.
                        scope.Complete();
                    }
                }
                
                // Shown after the cursor and scope blocks have closed, so it appears only when
                // validation passed and nothing threw.
                Parent.SetStatusBarMessageLocalized("Garratec.AddOn.SELNERIO.TordeniaGeneratePriceAgreementsFormSELNERIO.PriceAgreementsGenerated", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success);
            }
        }

        /// <summary>
        /// Returns true only when both required dates are filled and the update dates are both
        /// filled or both empty. For example, a filled from-update date with an empty to-update
        /// date gives false. Both update fields empty with both required dates filled gives true.
        /// The order of the dates is not compared.
        /// </summary>
        private bool ValidateForm()
        {
            // The update dates are converted only to test which ones are present. Their values are
            // not used beyond that check.
            DateTime? dateFromUpdate = null;
            DateTime? dateToUpdate = null;
            if (!String.IsNullOrEmpty(m_txtFromDateUpdate.Value))
            {
                dateFromUpdate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtFromDateUpdate.Value));
            }

            if (!String.IsNullOrEmpty(m_txtToDateUpdate.Value))
            {
                dateToUpdate = SboHelper.ConvertDateToSboDate(SboHelper.ConvertBoundEditTextValueToDate(m_txtToDateUpdate.Value));
            }
            
            // Exclusive-or on presence: exactly one update date given fails validation.
            if ((dateFromUpdate.HasValue && !dateToUpdate.HasValue) || (!dateFromUpdate.HasValue && dateToUpdate.HasValue))
            {
                return false;
            }
            // Checked after the update pair, though either failing check gives the same false
            // result.
            if (String.IsNullOrEmpty(m_txtFromDate.Value) || String.IsNullOrEmpty(m_txtToDate.Value))
            {
                return false;
            }            
            return true;
        }

        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {

        }
    }
}
