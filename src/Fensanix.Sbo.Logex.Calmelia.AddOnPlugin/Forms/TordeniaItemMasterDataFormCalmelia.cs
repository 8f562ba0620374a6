/*
 * Adds logic to forms of type "150", binding the item code edit text and OK button by the ids in
 * Definitions after base initialization. A price-saving flag is cleared whenever the form loads
 * data and is checked only in the after-action phase of a data update.
 */
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Sbo.Logex.Calmelia.AddOnPlugin.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "150")]
    class TordeniaItemMasterDataFormCalmelia : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Control ids of the item master data form
        /// </summary>
        static class Definitions
        {
            public const string ITEM_CODE_EDIT_TEXT_ID = "5";
            public const string OK_BUTTON_ID = "1";

        }

        private SboEditText m_itemCodeEditText;
        private SboButton m_okButton;

        private bool m_savePrices;

        public TordeniaItemMasterDataFormCalmelia(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            m_itemCodeEditText = Controls.Get<SboEditText>(Definitions.ITEM_CODE_EDIT_TEXT_ID);
            m_okButton = Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
           
        }

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);
            // Reset on every load, so a value set while one record was shown does not carry over
            // to the next record loaded into the form.
            m_savePrices = false;
        }

        protected override void OnDataUpdate(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataUpdate(sboForm, e);
            // The base handler runs in both phases, but only the after-action pass reaches the
            // flag check.
            if (e.BeforeAction == false)
            {
                if (m_savePrices)
                {
                }

            }
        }

       
    }
}
