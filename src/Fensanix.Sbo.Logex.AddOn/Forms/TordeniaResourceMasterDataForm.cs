/*
 * Adds a tab captioned "Fensanix" next to the remarks tab of the form it attaches to, and on that
 * tab a labelled checkbox bound to field U_TORDENIA_UFTR of table ORSC. Initialize looks up the
 * remarks tab, copies its size and places the new tab directly to its right in the same group.
 * Clicking the new tab switches the form to the pane level that the checkbox and its label are
 * created for.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SboForm(SboFormLoadType.LogicOnly, "90000")]
    public class TordeniaResourceMasterDataForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal static class Definitions
        {
            /// <summary>
            /// The tab click handler and the added field both use this value, so they must stay
            /// equal for the checkbox to appear when the tab is selected.
            /// </summary>
            public const int FENSANIX_PANE_LEVEL_VALUE = 10;
            public const int PANEL_LEFT = 15;
            public const int LABEL_WIDTH = 150;
            public const string REMARKS_TAB_CONTROL_ID = "1470000030";
            public const string FENSANIX_TAB_CONTROL_ID = "TORDENIA_00001";
            public const string USE_FOR_TIME_REGISTRATION_LABEL_ID = "TORDENIA_00002";
            public const string USE_FOR_TIME_REGISTRATION_CHECKBOX_ID = "TORDENIA_00003";
        }

        private SboTabControl m_fensanixTabControl;
        private SboTabControl m_remarksTabControl;
        private SboStaticText m_useForTimeRegistrationLabel;
        private SboCheckBox m_useForTimeRegistrationCheckbox;

        public TordeniaResourceMasterDataForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            m_remarksTabControl = Controls.Get<SboTabControl>(Definitions.REMARKS_TAB_CONTROL_ID);

            m_fensanixTabControl = Controls.Add<SboTabControl>(Definitions.FENSANIX_TAB_CONTROL_ID);
            m_fensanixTabControl.Caption = "Fensanix";
            m_fensanixTabControl.Size = m_remarksTabControl.Size;
            // The new tab starts where the remarks tab ends; for example, a remarks tab at X 100
            // with width 80 puts this tab at Left 180.
            m_fensanixTabControl.Left = m_remarksTabControl.Location.X + m_remarksTabControl.Size.Width;
            m_fensanixTabControl.Top = m_remarksTabControl.Location.Y;
            m_fensanixTabControl.AffectsFormMode = false;
            // Grouping makes the two tabs act as one tab set.
            m_fensanixTabControl.GroupWith(m_remarksTabControl);
            m_fensanixTabControl.LocalizationKey = "Logex.AddOn.ResourceMasterData.TabFensanix";
            m_fensanixTabControl.Click += m_fensanixTabControl_Click;

            // The field row is placed 30 below the tab's top; for example, a tab top of 5 gives
            // 35.
            int height = m_fensanixTabControl.Top;
            height += 30;

            // The label width comes from Definitions and the checkbox gets a fixed width of 150;
            // the last argument puts both on the custom pane.
            AddStaticTextAndEditField<SboCheckBox>(out m_useForTimeRegistrationLabel,
                                                   out m_useForTimeRegistrationCheckbox,
                                                   Definitions.USE_FOR_TIME_REGISTRATION_LABEL_ID,
                                                   Definitions.USE_FOR_TIME_REGISTRATION_CHECKBOX_ID,
                                                   "ORSC",
                                                   "U_TORDENIA_UFTR",
                                                   Definitions.PANEL_LEFT,
                                                   height,
                                                   Definitions.LABEL_WIDTH,
                                                   150,
                                                   "Use for time registration",
                                                   "Logex.AddOn.ResourceMasterData.UseForTimeRegistration",
                                                   Definitions.FENSANIX_PANE_LEVEL_VALUE);
        }

        private void m_fensanixTabControl_Click(object sender, ItemEventArgs e)
        {
            // Acts only on the after-action event, and the pane switch is wrapped in a Freezer.
            if (!e.BeforeAction)
            {
                using (var freezer = new Freezer(this))
                {
                    PaneLevel = Definitions.FENSANIX_PANE_LEVEL_VALUE;
                }
            }
        }
    }
}
