/*
 * Lets the user list, add, update and delete print-report event records: a grid bound to
 * TordeniaPrintReportEvent rows sits above fields for the event type, report, copy count, filter,
 * filter script and two "ask" flags. The overrides of BaseListUserControl move data in both
 * directions. LoadExtraData fills the three combo boxes, LoadBOs fills the binding list,
 * LoadDetailsBO copies the selected record into the fields, and CopyInputData writes the fields
 * back, returning false when no report or event is chosen. LoadDetailsBO selects combo items by
 * key or code, so the combos must be loaded first. Choosing the "PRFSCRIP" filter reveals the
 * script field and its edit button, which opens a script editor for the chosen event type.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui.Sbo;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Control for Adding, Updating and deleting PrintReportEvents
    /// </summary>
    public partial class PrintReportEventsControl : BaseListUserControl
    {
        /// <summary>
        /// Forwards the grid's SelectionChanged event, wired in InitializeComponent, to the base
        /// class's GridSelectionChanged.
        /// </summary>
        private void m_grdBOs_SelectionChanged_1(object sender, EventArgs e)
        {
            GridSelectionChanged(sender, e);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintReportEventsControl()
        {
            // InitializeComponent creates every child control, so it must run before anything
            // touches them.
            InitializeComponent();
            BusinessObjectType = typeof(TordeniaPrintReportEvent);
        }

        /// <summary>
        /// Loads extra data for the usercontrol.
        /// </summary>
        /// <param name="connection"></param>
        protected override void LoadExtraData(TordeniaDbConnection connection)
        {
            // Each loader clears its combo before filling it, so calling LoadExtraData again
            // reloads the lists without duplicating items.
            LoadComboReport(connection);
            LoadComboEvents();
            LoadComboFilter(connection);
        }

        private void LoadComboReport(TordeniaDbConnection connection)
        {
            m_cmbReport.Items.Clear();
            // Reports are fetched for the screen localizer's default culture. Each row becomes an
            // item keyed by InternalKey, which is the number that CopyInputData later stores as
            // ReportKey. The using block disposes the view even if reading throws.
            using (TordeniaGetReportView view = new TordeniaReportProvider(connection).GetLocalizedReports(LocalizerHelper.GetDefaultCulture(ScreenLocalizer), null))
            {
                while (!view.EoF)
                {
                    m_cmbReport.Items.Add(new Fensanix.Foundation.CommonUI.ComboBoxItemKeyName(view.InternalKey, view.Name));
                    view.MoveNext();
                }
            }
        }

        private void LoadComboFilter(TordeniaDbConnection connection)
        {
            m_cmbFilter.Items.Clear();
            // The first item has a null code and an empty name, which lets the user leave the
            // filter unset.
            m_cmbFilter.Items.Add(new Fensanix.Foundation.CommonUI.ComboBoxItemCodeName(null, String.Empty));

            // Only extensions of type "P_RPT_FI" are offered, and each is keyed by its code.
            using (TordeniaExtensionView view = new TordeniaExtensionProvider(connection).GetLocalizedExtensionsOfType(LocalizerHelper.GetDefaultCulture(ScreenLocalizer), "P_RPT_FI"))
            {
                while (!view.EoF)
                {
                    m_cmbFilter.Items.Add(new Fensanix.Foundation.CommonUI.ComboBoxItemCodeName(view.Code, view.Name));
                    view.MoveNext();
                }
            }
        }

        private void LoadComboEvents()
        {
            m_cmbEvent.Items.Clear();
            foreach (TordeniaPrintReportEventType eventType in Enum.GetValues(typeof(TordeniaPrintReportEventType)))
            {
                // Each key is the enum value as an int, so CopyInputData can cast the selected key
                // straight back to TordeniaPrintReportEventType.
                m_cmbEvent.Items.Add(ComboBoxHelper.GetLocalizedComboboxItemKeyName(ScreenLocalizer, (int)eventType, "Logex.AddOn.PrintReportEventsControl.CmbEvent." + eventType.ToString()));
            }
            //add elements also to grid
            this.printReportEventTypeDataGridViewTextBoxColumn.Items.Clear();
            // Gives the grid's event column the same int-keyed, localized items as m_cmbEvent, for
            // the PrintReportEventType values it is bound to.
            foreach (TordeniaPrintReportEventType etype in Enum.GetValues(typeof(TordeniaPrintReportEventType)))
            {
                this.printReportEventTypeDataGridViewTextBoxColumn.Items.Add(ComboBoxHelper.GetLocalizedComboboxItemKeyName(ScreenLocalizer, (int)etype, "Logex.AddOn.PrintReportEventsControl.CmbEvent." + etype.ToString()));
            }

        }

        /// <summary>
        /// Loads all PrintReportEvents for the grid.
        /// </summary>
        /// <param name="connection"></param>
        protected override void LoadBOs(TordeniaDbConnection connection)
        {
            Collection<TordeniaPrintReportEvent> reportEvents = new TordeniaPrintReportEventProvider(connection).GetAllPrintReportEvents();
            // The provider's collection is wrapped in a BindingList rather than copied, so the
            // grid and the collection share the same list of records.
            BindingListBO = new BindingList<TordeniaPrintReportEvent>(reportEvents);            
        }

        /// <summary>
        /// Loads the details for the selected PrintReportEvent.
        /// </summary>
        /// <param name="bo"></param>
        protected override void LoadDetailsBO(SboBusinessObject bo)
        {
            // The record passed in is expected to be a TordeniaPrintReportEvent.
            TordeniaPrintReportEvent reportEvent = bo as TordeniaPrintReportEvent;
            m_txtNumberOfCopies.Text = reportEvent.NumberOfCopies.ToString();
            // Filter, event and report are matched against the items loaded by LoadExtraData.
            ComboBoxHelper.SetSelectedIndexComboBoxItemCodeName(reportEvent.PrintReportFilterCode, m_cmbFilter);
            ComboBoxHelper.SetSelectedIndexComboBoxItemKeyName((Int32)reportEvent.PrintReportEventType, m_cmbEvent);
            ComboBoxHelper.SetSelectedIndexComboBoxItemKeyName(reportEvent.ReportKey, m_cmbReport);
            m_cbAskReprint.Checked = reportEvent.AskReprint;
            m_cbAskChoosePrinter.Checked = reportEvent.AskChoosePrinter;
            if (reportEvent.FilterParamValue != null)
            {
                // Line endings are normalised in two steps. CRLF and lone CR become LF, then every
                // LF becomes CRLF. For example, "a\rb\nc\r\nd" becomes "a\nb\nc\nd" and then
                // "a\r\nb\r\nc\r\nd". Converting LF to CRLF in one step would turn an existing
                // CRLF into CR CR LF.
                string text = reportEvent.FilterParamValue.Replace("\r\n", "\n").Replace('\r', '\n');
                m_txtFilterScript.Text = text.Replace("\n", "\r\n");
            }
            else
            {
                m_txtFilterScript.Text = "";
            }
            // The script box is only one line high, so a tooltip shows the full script text.
            ToolTip tooltip = new ToolTip();
            tooltip.SetToolTip(m_txtFilterScript, m_txtFilterScript.Text);
        }

        /// <summary>
        /// Refreshes the grid.
        /// </summary>
        protected override void RefreshGrid()
        {
            m_grdBOs.Refresh();
        }

        /// <summary>
        /// Copies all changes from the controls to PrintReportEvent.
        /// </summary>
        protected override bool CopyInputData(SboBusinessObject bo)
        {
            TordeniaPrintReportEvent reportEvent = bo as TordeniaPrintReportEvent;
            // GetValue comes from a NumbersOnlyInt edit and is converted with the invariant
            // culture, so the result does not depend on the machine's number format.
            reportEvent.NumberOfCopies = Convert.ToInt32(m_txtNumberOfCopies.GetValue(), CultureInfo.InvariantCulture);
            reportEvent.AskReprint = m_cbAskReprint.Checked;
            reportEvent.AskChoosePrinter = m_cbAskChoosePrinter.Checked;
            // Report and event are both required. If either is missing, the method shows a
            // localized error, focuses that combo and returns false. By then the copy count and
            // both flags have already been written to the record, but the fields after that point
            // have not.
            int? reportKey = ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbReport);
            if (reportKey == null)
            {
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.PrintReportEventsControl.NoReport.Text",
                     "Logex.AddOn.PrintReportEventsControl.NoReport.Caption", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cmbReport.Focus();
                return false;
            }
            else
            {
                reportEvent.ReportKey = (int)reportKey;
            }
            int? printReportEventType = ComboBoxHelper.GetKeySelectedComboBoxItem(m_cmbEvent);
            if (printReportEventType == null)
            {
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(ScreenLocalizer, "Logex.AddOn.PrintReportEventsControl.NoEvent.Text",
                     "Logex.AddOn.PrintReportEventsControl.NoEvent.Caption", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cmbEvent.Focus();
                return false;
            }
            else
            {
                // The key is the int value of the enum, so it casts straight back to the event
                // type.
                reportEvent.PrintReportEventType = (TordeniaPrintReportEventType)printReportEventType;
            }
            // The filter code and the script text are copied even when the filter is not PRFSCRIP,
            // so script text held in the hidden box is still saved.
            reportEvent.PrintReportFilterCode = ComboBoxHelper.GetCodeSelectedComboBoxItem(m_cmbFilter);
            reportEvent.FilterParamValue = m_txtFilterScript.Text;           
            return true;
        }

        private void m_cmbFilter_SelectedValueChanged(object sender, EventArgs e)
        {
            String code = ComboBoxHelper.GetCodeSelectedComboBoxItem(m_cmbFilter);
            // The comparison is case-sensitive and culture-invariant, so only the exact code
            // "PRFSCRIP" shows the script label, box and button. Any other code, including the
            // empty first item, hides all three.
            if (String.Compare("PRFSCRIP", code, false, CultureInfo.InvariantCulture) == 0)
            {
                m_txtFilterScript.Visible = true;
                m_btnEditFilterScript.Visible = true;
                m_lblFilterScript.Visible = true;
            }
            else
            {
                m_txtFilterScript.Visible = false;
                m_btnEditFilterScript.Visible = false;
                m_lblFilterScript.Visible = false;
            }
        }

        private void m_btnEditFilterScript_Click(object sender, EventArgs e)
        {
            // The form receives the screen localizer and the current script text. It is then
            // opened with the event type that is selected in m_cmbEvent.
            PrintReportFilterScriptForm scriptForm = new PrintReportFilterScriptForm();
            scriptForm.ScreenLocalizer =  this.ScreenLocalizer;
            // The script editor needs an event type, so with no event selected the method shows
            // the same NoEvent error that CopyInputData uses.
            if (m_cmbEvent.SelectedIndex > -1)
            {
                Fensanix.Foundation.CommonUI.ComboBoxItemKeyName selectedTypeItem = (Fensanix.Foundation.CommonUI.ComboBoxItemKeyName)(m_cmbEvent.SelectedItem);
                scriptForm.ScriptText = m_txtFilterScript.Text;
                // The script box is updated only when the dialog returns OK. Cancelling leaves the
                // existing text untouched.
                if (scriptForm.ShowDialogUsing((TordeniaPrintReportEventType)(selectedTypeItem.Key)) == DialogResult.OK)
                {
                    m_txtFilterScript.Text = scriptForm.ScriptText;
                    ToolTip tooltip = new ToolTip();
                    tooltip.SetToolTip(m_txtFilterScript, m_txtFilterScript.Text);
                }
            }
            else
            {
                // The focus moves to m_cmbEvent so the user can choose an event before trying the
                // edit button again.
                Fensanix.Foundation.WinGui.Sbo.MessageBox.Show(this.ScreenLocalizer, "Logex.AddOn.PrintReportEventsControl.NoEvent.Text",
                     "Logex.AddOn.PrintReportEventsControl.NoEvent.Caption", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_cmbEvent.Focus();
            }
        }
    }
}
