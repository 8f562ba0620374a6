/*
 * Fills the company designer's combo boxes from database views and copies each user edit back into
 * TordeniaOseCompany, then reports it through ParentContainer.DataChanged. Each loader opens its
 * own connection, clears the combo, adds one item per row and selects the row whose code or key
 * equals the value already held in TordeniaOseCompany. So the loaders must run after
 * TordeniaOseCompany is set, or nothing ends up selected. Text and check-box handlers return early
 * while the shared m_locked flag is set, so that filling the controls is not taken for an edit.
 * Selecting certain tabs loads their child controls on demand.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.WinGui.Sbo;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.CommonUI;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Gui.Designers
{
  public partial class OseCompanyDesigner : OseBaseDesigner
  {
    /// <summary>
    /// Lists the entries of the "PI_PRD_C" extension type, with names in the screen's default
    /// culture, and preselects the stored PickingForProductionControllerCode.
    /// </summary>
    private void LoadComboPickingForProductionController()
    {
      try
      {
        // BeginUpdate pauses redrawing while items are added, and the finally block always calls
        // EndUpdate, even if opening the connection or reading the view throws.
        m_cmbPickingForProductionController.BeginUpdate();

        m_cmbPickingForProductionController.Items.Clear();
        // The connection lives only for this load, and the using blocks dispose the view before
        // the connection.
        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
        {
          TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(dbConnection);

          // The view works like a cursor: EoF ends the loop, and MoveNext must run on each pass or
          // the loop never ends.
          using (TordeniaExtensionView locResView = extensionProvider.GetLocalizedExtensionsOfType(LocalizerHelper.GetDefaultCulture(ParentContainer.ScreenLocalizer), "PI_PRD_C"))
          {
            while (!locResView.EoF)
            {
              int index = m_cmbPickingForProductionController.Items.Add(new ComboBoxItemCodeName(locResView.Code, locResView.Name));
              // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so
              // preselection does not mark the data as changed. If no row matches, the combo stays
              // at index -1 after Clear, and if two rows share a code, the later one wins.
              if (locResView.Code == TordeniaOseCompany.PickingForProductionControllerCode)
              {
                m_cmbPickingForProductionController.SelectedIndex = index;
              }
              locResView.MoveNext();
            }
          }
        }

      }
      finally
      {
        m_cmbPickingForProductionController.EndUpdate();
      }
    }

    /// <summary>
    /// Works the same way as the picking loader, but for the "BBD_G" extension type, and preselects
    /// BestBeforeDateGeneratorCodeProduction.
    /// </summary>
    private void LoadComboBestBeforeDateGeneratorProduction()
    {
      try
      {
        m_cmbBestBeforeDateGeneratorProduction.BeginUpdate();

        m_cmbBestBeforeDateGeneratorProduction.Items.Clear();
        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
        {
          TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(dbConnection);

          using (TordeniaExtensionView locResView = extensionProvider.GetLocalizedExtensionsOfType(LocalizerHelper.GetDefaultCulture(ParentContainer.ScreenLocalizer), "BBD_G"))
          {
            while (!locResView.EoF)
            {
              int index = m_cmbBestBeforeDateGeneratorProduction.Items.Add(new ComboBoxItemCodeName(locResView.Code, locResView.Name));
              if (locResView.Code == TordeniaOseCompany.BestBeforeDateGeneratorCodeProduction)
              {
                m_cmbBestBeforeDateGeneratorProduction.SelectedIndex = index;
              }
              locResView.MoveNext();
            }
          }
        }
      }
      finally
      {
        m_cmbBestBeforeDateGeneratorProduction.EndUpdate();
      }
    }

    /// <summary>
    /// Works the same way for the "AEXP_GEN" type, except that a blank entry comes first so the
    /// user can pick no generator.
    /// </summary>
    private void LoadComboAdditionalExpensesGenerator()
    {
      try
      {
        m_cmbAdditionalExpensesGenerator.BeginUpdate();

        m_cmbAdditionalExpensesGenerator.Items.Clear();
        // The blank entry sits at index 0, so every database row is shifted down by one; the
        // handler below saves choosing it as null.
        m_cmbAdditionalExpensesGenerator.Items.Add(new ComboBoxItemCodeName("", ""));

        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
        {
          TordeniaExtensionProvider extensionProvider = new TordeniaExtensionProvider(dbConnection);

          using (TordeniaExtensionView locResView = extensionProvider.GetLocalizedExtensionsOfType(LocalizerHelper.GetDefaultCulture(ParentContainer.ScreenLocalizer), "AEXP_GEN"))
          {
            while (!locResView.EoF)
            {
              int index = m_cmbAdditionalExpensesGenerator.Items.Add(new ComboBoxItemCodeName(locResView.Code, locResView.Name));
              if (locResView.Code == TordeniaOseCompany.AdditionalExpensesGeneratorCode)
              {
                m_cmbAdditionalExpensesGenerator.SelectedIndex = index;
              }
              locResView.MoveNext();
            }
          }
        }
      }
      finally
      {
        m_cmbAdditionalExpensesGenerator.EndUpdate();
      }
    }

    /// <summary>
    /// Fills seven quality-status combos from a single pass over all quality statuses, using one
    /// connection and one view for all of them.
    /// </summary>
    private void LoadDefaultQualityStatusComboBoxes()
    {
      try
      {
        // begin combo update
        m_cmbDefaultQualityStatusProduction.BeginUpdate();
        m_cmbDefaultQuarantinedQualityStatusReception.BeginUpdate();
        m_cmbDefaultQualityStatusSalesReturn.BeginUpdate();
        m_cmbDefaultQualityStatusCycleCounting.BeginUpdate();
        m_cmbQualityStatusLogisticCarriers.BeginUpdate();
        m_cmbDefaultReleasedQualityStatusReception.BeginUpdate();
        m_cmbQualityStatusReturnableItems.BeginUpdate();

        // clear combos
        m_cmbDefaultQualityStatusProduction.Items.Clear();
        m_cmbDefaultQuarantinedQualityStatusReception.Items.Clear();
        m_cmbDefaultQualityStatusSalesReturn.Items.Clear();
        m_cmbDefaultQualityStatusCycleCounting.Items.Clear();
        m_cmbQualityStatusLogisticCarriers.Items.Clear();
        m_cmbDefaultReleasedQualityStatusReception.Items.Clear();
        m_cmbQualityStatusReturnableItems.Items.Clear();

        // Every combo is cleared before this point, so reloading never duplicates entries.
        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
        {
          TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(dbConnection);
          using (TordeniaGetAllQualityStatusesView qualityStatusView = qualityStatusProvider.GetAllQualityStatusesView())
          {
            while (!qualityStatusView.EoF)
            {
              // The same ComboBoxItemCodeName instance is added to all seven combos. Each combo
              // keeps its own list, so the indexes stay equal only because every combo starts
              // empty and gets the same items in the same order.
              ComboBoxItemCodeName item = new ComboBoxItemCodeName(qualityStatusView.Code, qualityStatusView.Name);
              m_cmbDefaultQualityStatusProduction.Items.Add(item);
              int index = m_cmbDefaultQuarantinedQualityStatusReception.Items.Add(item);
              int indexSalesReturn = m_cmbDefaultQualityStatusSalesReturn.Items.Add(item);
              int indexCountingColli = m_cmbDefaultQualityStatusCycleCounting.Items.Add(item);
              int indexQualityStatusLogisticCarriers = m_cmbQualityStatusLogisticCarriers.Items.Add(item);
              int indexDefaultReleasedQualityStatusReception = m_cmbDefaultReleasedQualityStatusReception.Items.Add(item);
              int indexReturnableItems = m_cmbQualityStatusReturnableItems.Items.Add(item);
              // string.Compare with ignoreCase false and the invariant culture matches
              // case-sensitively. A null stored code sorts before any string, so it never matches
              // a row with a non-null code.
              if (string.Compare(TordeniaOseCompany.DefaultQualityStatusCodeProduction, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbDefaultQualityStatusProduction.SelectedIndex = index;
              }
              if (string.Compare(TordeniaOseCompany.DefaultQuarantinedQualityStatusCodeReception, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbDefaultQuarantinedQualityStatusReception.SelectedIndex = index;
              }
              if (string.Compare(TordeniaOseCompany.DefaultQualityStatusCodeSalesReturn, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbDefaultQualityStatusSalesReturn.SelectedIndex = indexSalesReturn;
              }
              if (string.Compare(TordeniaOseCompany.DefaultQualityStatusCodeCycleCounting, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbDefaultQualityStatusCycleCounting.SelectedIndex = indexCountingColli;
              }
              if (string.Compare(TordeniaOseCompany.QualityStatusCodeForReturnableItem, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbQualityStatusReturnableItems.SelectedIndex = indexReturnableItems;
              }
              if (string.Compare(TordeniaOseCompany.QualityStatusCodeForLogisticCarriersOnStorageLocation, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbQualityStatusLogisticCarriers.SelectedIndex = indexQualityStatusLogisticCarriers;
              }
              if (String.Compare(TordeniaOseCompany.DefaultReleasedQualityStatusCodeReception, qualityStatusView.Code, false, CultureInfo.InvariantCulture) == 0)
              {
                m_cmbDefaultReleasedQualityStatusReception.SelectedIndex = indexDefaultReleasedQualityStatusReception;
              }
              qualityStatusView.MoveNext();
            }
          }
        }

      }
      finally
      {
        // end combo update
        m_cmbDefaultQualityStatusProduction.EndUpdate();
        m_cmbDefaultQuarantinedQualityStatusReception.EndUpdate();
        m_cmbDefaultQualityStatusSalesReturn.EndUpdate();
        m_cmbDefaultQualityStatusCycleCounting.EndUpdate();
        m_cmbQualityStatusLogisticCarriers.EndUpdate();
        m_cmbDefaultReleasedQualityStatusReception.EndUpdate();
        m_cmbQualityStatusReturnableItems.EndUpdate();
      }
    }

    /// <summary>
    /// Shared loader for any report combo: lists the reports of reportType in the default screen
    /// culture and selects the one whose InternalKey equals currentReportKey.
    /// </summary>
    private void LoadReportsComboBox(System.Windows.Forms.ComboBox comboBox, String reportType, int? currentReportKey)
    {
      try
      {
        comboBox.BeginUpdate();
        comboBox.Items.Clear();
        using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
        {
          TordeniaReportProvider reportProvider = new TordeniaReportProvider(dbConnection);

          using (TordeniaGetReportView reportView = reportProvider.GetLocalizedReports(LocalizerHelper.GetDefaultCulture(ParentContainer.ScreenLocalizer), reportType))
          {
            while (!reportView.EoF)
            {
              int index = comboBox.Items.Add(new ComboBoxItemKeyName(reportView.InternalKey, reportView.Name));
              // currentReportKey is a nullable int, so when it is null, no report with a non-null
              // key gets selected.
              if (reportView.InternalKey == currentReportKey)
              {
                comboBox.SelectedIndex = index;
              }
              reportView.MoveNext();
            }
          }
        }
      }
      finally
      {
        comboBox.EndUpdate();
      }
    }

    /// <summary>
    /// Loads the user languages through an SboConnection instead of the TordeniaDbConnection used
    /// by the other loaders, keyed by language code, and preselects
    /// TordeniaOseCompany.LanguageCode.
    /// </summary>
    private void LoadLanguageComboBox()
    {
      try
      {
        m_cmbLanguages.BeginUpdate();
        m_cmbLanguages.Items.Clear();

        using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
        {
          TordeniaUserLanguageProvider langProvider = new TordeniaUserLanguageProvider(sboConnection);
          using (TordeniaUserLanguageView langView = langProvider.GetAllUserLanguages())
          {
            while (!langView.EoF)
            {
              // Only the display text is rewritten: a language named "Ukraine" is shown as
              // "Ukrainian", while the key stays the language code.
              int index = m_cmbLanguages.Items.Add(new ComboBoxItemKeyName(langView.Code, langView.Name == "Ukraine" ? "Ukrainian" : langView.Name));
              if (langView.Code == TordeniaOseCompany.LanguageCode)
              {
                m_cmbLanguages.SelectedIndex = index;
              }
              langView.MoveNext();
            }
          }
        }
      }
      finally
      {
        m_cmbLanguages.EndUpdate();
      }
    }

    /// <summary>
    /// From database get SSCC to display it on screen
    /// </summary>
    private void LoadSSCCData()
    {
      // Reads the first SSCC record into m_sscc and shows its current value and range. If none
      // exists, it first creates and stores a default one, so the fields never stay empty after a
      // successful call.
      using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
      {
        TordeniaSSCCProvider sscc = new TordeniaSSCCProvider(dbConnection);
        m_sscc = sscc.GetFirstBO();
        if (m_sscc != null)
        {
          m_neCurrentSSCC.Text = m_sscc.CurrentSSCC.ToString();
          m_neStartRangeSSCC.Text = m_sscc.StartRange.ToString();
          m_neEndRangeSSCC.Text = m_sscc.EndRange.ToString();
        }
        else
        {
          // AddBO writes the new record at once, so the defaults are stored simply by opening the
          // screen, not when the user saves.
          m_sscc = sscc.GetNewBO();
          m_sscc.CurrentSSCC = 1;
          m_sscc.StartRange = 0;
          // The default range runs from 0 up to this seventeen-digit value, with the current
          // number starting at 1.
          m_sscc.EndRange = 99999999999999999L;
          sscc.AddBO(m_sscc);
          m_neCurrentSSCC.Text = m_sscc.CurrentSSCC.ToString();
          m_neStartRangeSSCC.Text = m_sscc.StartRange.ToString();
          m_neEndRangeSSCC.Text = m_sscc.EndRange.ToString();
        }
      }
    }

    /// <summary>
    /// Check weather SSCC number can be correct 
    /// </summary>
    private bool SSCCInputCheck(string inputText)
    {
      // Accepts text no longer than SSCC_LENGTH that contains only digits. "12a" fails the digit
      // test, and text one character longer than SSCC_LENGTH fails before any digit is checked.
      if (SSCC_LENGTH >= inputText.Length)
      {
        foreach (char ch in inputText)
        {
          if (!Char.IsDigit(ch))
          { return false; }
        }
      }
      else
      { return false; }
      // Empty input reaches here with the loop never run, so an empty string counts as valid.
      return true;
    }

    /// <summary>
    /// Each SelectionChangeCommitted handler in this file follows the same pattern: it copies the
    /// selected item's Code into the matching TordeniaOseCompany property and raises DataChanged.
    /// </summary>
    private void m_cmbDefaultQualityStatusSalesReturn_SelectionChangeCommitted(object sender, EventArgs e)
    {
      // The null check skips the update when nothing is selected, for example after the list was
      // cleared.
      if (m_cmbDefaultQualityStatusSalesReturn.SelectedItem != null)
      {
        TordeniaOseCompany.DefaultQualityStatusCodeSalesReturn = ((ComboBoxItemCodeName)(m_cmbDefaultQualityStatusSalesReturn.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    private void m_cmbDefaultQualityStatusCycleCounting_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbDefaultQualityStatusCycleCounting.SelectedItem != null)
      {
        TordeniaOseCompany.DefaultQualityStatusCodeCycleCounting = ((ComboBoxItemCodeName)(m_cmbDefaultQualityStatusCycleCounting.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    private void m_cmbQualityStatusLogisticCarriers_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbQualityStatusLogisticCarriers.SelectedItem != null)
      {
        TordeniaOseCompany.QualityStatusCodeForLogisticCarriersOnStorageLocation = ((ComboBoxItemCodeName)(m_cmbQualityStatusLogisticCarriers.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    /// <summary>
    /// Text-box handlers copy the raw text as typed, so an empty box stores an empty string, not
    /// null.
    /// </summary>
    private void m_txtDbUsername_TextChanged(object sender, EventArgs e)
    {
      // While m_locked is set, text changes are neither copied to TordeniaOseCompany nor reported. The
      // text events use this guard, whereas SelectionChangeCommitted needs none because only user
      // actions raise it.
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.DbUserName = m_txtDbUsername.Text;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Stores the password text exactly as typed, under the same m_locked guard as the user name.
    /// </summary>
    private void m_txtDbPassword_TextChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.DbPassword = m_txtDbPassword.Text;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// The child controls keep their own data, so this handler only marks the designer as changed
    /// and copies nothing.
    /// </summary>
    private void m_reasonsControl_UserControlChanged(object sender, EventArgs e)
    {
      ParentContainer.DataChanged();
    }

    private void m_historyConfigControl_UserControlChanged(object sender, EventArgs e)
    {
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// The cast to ComboBoxItemCodeName holds because the picking loader adds only that item type.
    /// </summary>
    private void m_cmbPickingForProductionController_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbPickingForProductionController.SelectedItem != null)
      {
        TordeniaOseCompany.PickingForProductionControllerCode = ((ComboBoxItemCodeName)(m_cmbPickingForProductionController.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    /// <summary>
    /// Saves the chosen generator code; the blank first entry is turned into null so that "none" is
    /// stored as no value.
    /// </summary>
    private void m_cmbAdditionalExpensesGenerator_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbAdditionalExpensesGenerator.SelectedItem != null)
      {
        TordeniaOseCompany.AdditionalExpensesGeneratorCode = ((ComboBoxItemCodeName)(m_cmbAdditionalExpensesGenerator.SelectedItem)).Code;
        // The property is first set to the selected code, then replaced by null if that code is
        // empty.
        if (TordeniaOseCompany.AdditionalExpensesGeneratorCode == "")
        {
          TordeniaOseCompany.AdditionalExpensesGeneratorCode = null;
        }
        ParentContainer.DataChanged();
      }
    }

    /// <summary>
    /// Loads tab contents only when their tab is about to be shown. Cancel is never set, so the tab
    /// change always goes ahead.
    /// </summary>
    private void m_tabControl_Selecting(object sender, TabControlCancelEventArgs e)
    {
      if (e.TabPage == m_tabPageHistoryConfig)
      {
        // History and workflow data are reloaded only when the control's localizer differs from
        // the parent's, which happens on first display and after the screen localizer changes.
        // Assigning the localizer before LoadData makes the next selection skip the reload.
        if (m_historyConfigControl.ScreenLocalizer != ParentContainer.ScreenLocalizer)
        {
          using (CursorHelper.Wait())
          {
            m_historyConfigControl.ScreenLocalizer = ParentContainer.ScreenLocalizer;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
            {
              m_historyConfigControl.LoadData(dbConnection);
            }
          }
        }
      }
      else if (e.TabPage == m_tabPageWorkflows)
      {
        if (m_workflowsControl.ScreenLocalizer != ParentContainer.ScreenLocalizer)
        {
          using (CursorHelper.Wait())
          {
            m_workflowsControl.ScreenLocalizer = ParentContainer.ScreenLocalizer;
            using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
            {
              m_workflowsControl.LoadData(dbConnection);
            }
          }
        }
      }
      else if (e.TabPage == m_tabPageArchiving)
      {
        // Unlike the other two tabs, archiving reloads on every selection, and it also receives
        // SboAddOn before its data loads.
        using (CursorHelper.Wait())
        {
          m_archivingControl.SboAddOn = SboAddOn;
          m_archivingControl.ScreenLocalizer = ParentContainer.ScreenLocalizer;
          using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(Foundation.Data.Sbo.TordeniaDbConnectionType.Sbo, null, null))
          {
            m_archivingControl.LoadData(dbConnection);
          }
        }
      }
    }

    /// <summary>
    /// Check-box handlers use CheckStateChanged and follow the same m_locked guard as the text
    /// handlers.
    /// </summary>
    private void m_chbSelectDriver_CheckStateChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.SelectDriverOnLoading = m_chbSelectDriver.Checked;
      this.ParentContainer.DataChanged();
    }

    private void m_chbSelectLicensePlate_CheckStateChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.SelectLicensePlateOnLoading = m_chbSelectLicensePlate.Checked;
      this.ParentContainer.DataChanged();
    }

    private void m_cmbBestBeforeDateGeneratorProduction_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbBestBeforeDateGeneratorProduction.SelectedItem != null)
      {
        TordeniaOseCompany.BestBeforeDateGeneratorCodeProduction = ((ComboBoxItemCodeName)(m_cmbBestBeforeDateGeneratorProduction.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    private void m_propertyControl_UserControlChanged(object sender, EventArgs e)
    {
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Only shows or hides the retry and location controls to match the check box. It writes
    /// nothing to TordeniaOseCompany and so needs no m_locked guard, which means the layout also
    /// follows values set in code.
    /// </summary>
    private void m_chbCountColliAfterPicking_CheckedChanged(object sender, EventArgs e)
    {
      // The chained assignment gives all four Visible properties the single Checked value.
      m_lblNumberOfRetriesCountingColli.Visible = m_neNumberOfRetriesAfterPicking.Visible =
      m_lblLocationAfterIncorrectCount.Visible = m_txtLocationAfterIncorrectCount.Visible = m_chbCountColliAfterPicking.Checked;
    }

    /// <summary>
    /// Fires on the same check box as the visibility handler above; this one stores the setting.
    /// </summary>
    private void m_chbCountColliAfterPicking_CheckStateChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.AfterPickingCountColli = m_chbCountColliAfterPicking.Checked;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Stores the retry count from GetValue cast to int, guarded by m_locked like the other text
    /// handlers.
    /// </summary>
    private void m_neNumberOfRetriesAfterPicking_TextChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.NumberOfRetriesForCountingColli = (int)m_neNumberOfRetriesAfterPicking.GetValue();
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Unlike the user name and password boxes, an empty location box is stored as null, not as an
    /// empty string.
    /// </summary>
    private void m_txtLocationAfterIncorrectCount_TextChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.LocationCodeWrongCountColli = string.IsNullOrEmpty(m_txtLocationAfterIncorrectCount.Text) ? null : m_txtLocationAfterIncorrectCount.Text;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Stores the chosen production quality status. The loader's preselection for this combo comes
    /// from the quarantined-reception combo's index, which matches only while both lists hold the
    /// same items in the same order.
    /// </summary>
    private void m_cmbDefaultQualityStatusProduction_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbDefaultQualityStatusProduction.SelectedItem != null)
      {
        TordeniaOseCompany.DefaultQualityStatusCodeProduction = ((ComboBoxItemCodeName)(m_cmbDefaultQualityStatusProduction.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    /// <summary>
    /// Copies the over-picking flag into TordeniaOseCompany unless the controls are being filled.
    /// </summary>
    private void m_chbAllowOverPicking_CheckStateChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.AllowOverPicking = m_chbAllowOverPicking.Checked;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Uses CheckedChanged instead of CheckStateChanged; for a two-state check box, both fire on
    /// each toggle.
    /// </summary>
    private void m_chbGoodsReceiptRequiresSupplierRef_CheckedChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.GoodsReceiptRequiresSupplierRef = m_chbGoodsReceiptRequiresSupplierRef.Checked;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Stores the license-server text exactly as typed, with no trimming and no null conversion.
    /// </summary>
    private void m_txtTordeniaLicenseServer_TextChanged(object sender, EventArgs e)
    {
      if (m_locked)
      {
        return;
      }
      TordeniaOseCompany.SboLicenseServerAddress = m_txtTordeniaLicenseServer.Text;
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Saves the quarantined reception status; the combo is filled by
    /// LoadDefaultQualityStatusComboBoxes.
    /// </summary>
    private void m_cmbDefaultQuarantinedQualityStatusReception_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbDefaultQuarantinedQualityStatusReception.SelectedItem != null)
      {
        TordeniaOseCompany.DefaultQuarantinedQualityStatusCodeReception = ((ComboBoxItemCodeName)(m_cmbDefaultQuarantinedQualityStatusReception.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    private void m_cmbDefaultReleasedQualityStatusReception_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbDefaultReleasedQualityStatusReception.SelectedItem != null)
      {
        TordeniaOseCompany.DefaultReleasedQualityStatusCodeReception = ((ComboBoxItemCodeName)(m_cmbDefaultReleasedQualityStatusReception.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    /// <summary>
    /// Same guarded copy as the other check boxes, written without braces.
    /// </summary>
    private void m_cbAllowPickListProposalExceedOrder_CheckStateChanged(object sender, EventArgs e)
    {
      if (m_locked)
        return;
      TordeniaOseCompany.AllowPickListProposalExceedOrderedQuantity = m_cbAllowPickListProposalExceedOrder.Checked;
      ParentContainer.DataChanged();
    }

    private void m_cmbQualityStatusReturnableItems_SelectionChangeCommitted(object sender, EventArgs e)
    {
      if (m_cmbQualityStatusReturnableItems.SelectedItem != null)
      {
        TordeniaOseCompany.QualityStatusCodeForReturnableItem = ((ComboBoxItemCodeName)(m_cmbQualityStatusReturnableItems.SelectedItem)).Code;
        ParentContainer.DataChanged();
      }
    }

    private void m_configValuesControl_UserControlChanged(object sender, EventArgs e)
    {
      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Writes the Checked value of m_chbGoodsReceiptAutoPrintItemLabels, not of a control matching
    /// the handler's name, into GoodsReceiptAutoPrintItemLabels.
    /// </summary>
    private void m_chbGoodsReceiptAskIfPrintArtLabel_CheckedChanged(object sender, EventArgs e)
    {
      if (m_locked)
        return;
      TordeniaOseCompany.GoodsReceiptAutoPrintItemLabels = m_chbGoodsReceiptAutoPrintItemLabels.Checked;

      ParentContainer.DataChanged();
    }

    /// <summary>
    /// Tab pages do not take on the designer's back color by themselves, so each change is copied
    /// onto every page.
    /// </summary>
    private void OseCompanyDesigner_BackColorChanged(object sender, EventArgs e)
    {
      // A TabControl's Controls collection holds its TabPage objects, so the cast in the loop
      // succeeds for every page.
      foreach (System.Windows.Forms.TabPage control in m_tabControl.Controls)
      {
        control.BackColor = this.BackColor;
      }
    }
  }
}
