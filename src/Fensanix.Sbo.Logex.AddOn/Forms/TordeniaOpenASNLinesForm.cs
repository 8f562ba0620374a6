/*
 * Shows open advance shipping notice lines in a matrix, filtered by an optional group id, and lets
 * the user edit quantities, Beas item versions and folio numbering, delete lines, open a logistic
 * unit report selection and receive goods. RefreshFormData runs the open-lines query into
 * m_dataTable and copies it column by column into the matrix data table. While copying, it records
 * the loaded values of each line in three baseline dictionaries keyed by InternalKey. SaveData
 * compares the flushed matrix rows against those baselines, validates only what changed, writes
 * the differences in one transaction and then moves the baselines forward. Receiving runs on a
 * background thread that groups the selected rows by base entry, builds logistic unit receipts per
 * group, posts them and closes the lines. Matrix column ids are table column names cut to ten
 * characters, so every column lookup goes through GetColumnIDFromTableColumn.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared.Interfaces;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  /// <summary>
  /// Form to open ASN lines that are not closed so we can delete it
  /// </summary>
  [SboForm(SboFormLoadType.XmlFile, "TORDENIA_OPEN_ASNL", "TORDENIA_0056", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaOpenASNLinesForm.srf")]
  public partial class TordeniaOpenASNLinesForm : SboForm, IFormXmlProcessor
  {
    #region Fields

    /// <summary>
    /// Logger shared by all instances and named after this form type; it records errors from
    /// receiving, cell validation and loading.
    /// </summary>
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Receive goods button
    /// </summary>
    private FormButton m_receiveGoodsBTN;

    /// <summary>
    /// Print button
    /// </summary>
    private FormButton m_printBTN;

    /// <summary>
    /// Ok button
    /// </summary>
    private FormButton m_okBTN;

    /// <summary>
    /// Delete button
    /// </summary>
    private FormButton m_deleteBTN;

    /// <summary>
    /// Filter button
    /// </summary>
    private FormButton m_filterBTN;

    /// <summary>
    /// Lines MTX
    /// </summary>
    private FormMatrix m_linesMTX;

    /// <summary>
    /// Group Id EDT
    /// </summary>
    private FormEditText m_groupIdEDT;

    /// <summary>
    /// Group Id EDT
    /// </summary>
    private SboEditText m_sboGroupEDT;

    /// <summary>
    /// Represents the quality status
    /// </summary>
    private readonly string m_qualityStatus;

    /// <summary>
    /// List of supported object type subtypes to show in the PML
    /// </summary>
    private readonly List<string> m_listOfSupportedObjectTypes;

    /// <summary>
    /// Indicates whether validation is in progress.
    /// </summary>
    private bool m_isValidating;

    /// <summary>
    /// Data table containing all of the data from the query
    /// </summary>
    private DataTable m_dataTable;

    /// <summary>
    /// Dictionary containing all of the currently loaded original quantities
    /// </summary>
    private readonly TordeniaDictionary<int, double> m_originalQuantities = new TordeniaDictionary<int, double>();

    /// <summary>
    /// Dictionary containing all of the originally loaded BeasItemVersions
    /// </summary>
    private readonly TordeniaDictionary<int, string> m_originalBeasVersions = new TordeniaDictionary<int, string>();

    /// <summary>
    /// Dictionary containing all of the originally loaded folio numbers
    /// </summary>
    private readonly TordeniaDictionary<int, FolioNumbering> m_originalFolioNumbers = new TordeniaDictionary<int, FolioNumbering>();
    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="TordeniaOpenASNLinesForm"/> class.
    /// </summary>
    /// <param name="parent">The <see cref="SboAddOn"/> sbo add on.</param>
    /// <param name="formUID">The form UID</param>
    /// <param name="parentForm">Parent form</param>
    public TordeniaOpenASNLinesForm(SboAddOn parent, string formUID, SboForm parentForm)
      : base(parent, formUID, parentForm)
    {
      // These base document types are handed to the open-lines query in RefreshFormData. The
      // purchase order and purchase invoice object type numbers are written as invariant-culture
      // strings, so the text does not depend on the user's culture, and a user-defined type name
      // is added after them.
      m_listOfSupportedObjectTypes = new List<string>();
      m_listOfSupportedObjectTypes.Add(((int)SAPbobsCOM.BoObjectTypes.oPurchaseOrders).ToString(CultureInfo.InvariantCulture));
      m_listOfSupportedObjectTypes.Add(((int)SAPbobsCOM.BoObjectTypes.oPurchaseInvoices).ToString(CultureInfo.InvariantCulture));
      m_listOfSupportedObjectTypes.Add("TORDENIA_COHE");
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="TordeniaOpenASNLinesForm"/> class.
    /// </summary>
    /// <param name="parent">The <see cref="T:Fensanix.Foundation.SboGui.SboAddOn"/> sbo add on.</param>
    /// <param name="formUID">The form UID</param>
    /// <param name="parentForm">Parent form</param>
    /// <param name="qualityStatus">The quality status</param>
    public TordeniaOpenASNLinesForm(SboAddOn parent, string formUID, SboForm parentForm, string qualityStatus)
      : this(parent, formUID, parentForm)
    {
      // Only this constructor sets the quality status; a form built with the three-argument
      // constructor keeps it null.
      m_qualityStatus = qualityStatus;
    }
    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Initialize()
    {
      // Items must exist before LoadFormData runs, because the refresh reads the group id field
      // and fills the lines matrix.
      base.Initialize();
      InitItems();
      LoadFormData();
      // These are SAP Business One menu UIDs: two are disabled and one is enabled for this form.
      DisableMenu("1282");
      DisableMenu("1281");
      EnableMenu("1304");
      // The load fills the matrix from code, so the form is put into OK mode afterwards; the OK
      // button and the refresh handler both test for a later switch to Update mode.
      FormMode = SboFormMode.OK;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Initialize the lines matrix, bound to the lines data table
    /// </summary>
    private void InitLinesMatrixMTX()
    {
      // The matrix wraps item MTX_LINES and is bound to the form data table DT_LINES. SaveData,
      // the button handlers and ReceiveGoods all read that data table by zero-based row index.
      m_linesMTX = new FormMatrix(this, "MTX_LINES", "DT_LINES");
    }

    /// <summary>
    /// Initialize all items on this form
    /// </summary>
    private void InitItems()
    {
      // The matrix has to be created before the Hide calls below, because they look up its
      // columns.
      InitReceiveGoodsBTN();
      InitPrintBTN();
      InitOkBTN();
      InitDeleteBTN();
      InitFilterBTN();
      InitLinesMatrixMTX();
      InitGroupIdEDT();
      // With folio numbering off for this client, the POI and folio columns are hidden; SaveData
      // and ReceiveGoods skip folio handling under the same start-up flag.
      if (!StartUpValues.GetStartUpValuesForClient().FolioNumbering)
      {
        HideFolioFields();
      }

      // The version column stays visible only when Beas is installed and its version is supported
      // by the WMS, the same two flags SaveData checks before it validates versions.
      if (!StartUpValues.GetStartUpValuesForClient().IsBeasInstalled || !StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS)
      {
        HideBeasFields();
      }

      // This is a second wrapper over the same EDT_GRPID item; SaveData makes it the active
      // control before it reads the matrix.
      m_sboGroupEDT = Controls.Get<SboEditText>("EDT_GRPID");     
    }

    /// <summary>
    /// Hides the folio fields
    /// </summary>
    private void HideFolioFields()
    {
      // Matrix column ids are the table names cut to ten characters, so "POINumber", "FolioFrom"
      // and "FolioTo" pass through unchanged.
      m_linesMTX.SboMatrix.Columns[GetColumnIDFromTableColumn("POINumber")].Visible = false;
      m_linesMTX.SboMatrix.Columns[GetColumnIDFromTableColumn("FolioFrom")].Visible = false;
      m_linesMTX.SboMatrix.Columns[GetColumnIDFromTableColumn("FolioTo")].Visible = false;
    }

    /// <summary>
    /// Hides the Beas fields
    /// </summary>
    private void HideBeasFields()
    {
      // "BeasItemVersion" has fifteen characters, so the matrix column looked up here is
      // "BeasItemVe".
      m_linesMTX.SboMatrix.Columns[GetColumnIDFromTableColumn("BeasItemVersion")].Visible = false;
    }

    /// <summary>
    /// Initialize Ok button on the form
    /// </summary>
    private void InitOkBTN()
    {
      // Item "1" is the form's standard OK button; its click handler saves in Update mode and can
      // cancel the click.
      m_okBTN = new FormButton(this, "1");
      m_okBTN.SboButton.Click += m_okBTN_Click;
    }

    /// <summary>
    /// Initialize Delete button on the form
    /// </summary>
    private void InitDeleteBTN()
    {
      // The delete handler removes the selected lines in the database and then reloads the form.
      m_deleteBTN = new FormButton(this, "BTN_DELETE");
      m_deleteBTN.SboButton.Click += m_deleteBTN_Click;
    }

    /// <summary>
    /// Initialize the group edit text on the form
    /// </summary>
    private void InitGroupIdEDT()
    {
      // The edit text is bound to the long-text user data source DS_GRPID, so RefreshFormData can
      // read the typed group id through SboEditText.Value.
      m_groupIdEDT = new FormEditText(this, "EDT_GRPID", "LBL_GRPID", null, "DS_GRPID");
      UserDataSources.Add(m_groupIdEDT.UserDataSourceId, SboUserDataSourceDataType.LongText);
      m_groupIdEDT.SboEditText.BindToUserDataSource(m_groupIdEDT.UserDataSourceId);
    }

    /// <summary>
    /// Initialize receive goods button
    /// </summary>
    private void InitReceiveGoodsBTN()
    {
      m_receiveGoodsBTN = new FormButton(this, "BTN_RECGDS");
      // Receiving goods is started from this button on a separate thread.
      m_receiveGoodsBTN.SboButton.Click += m_receiveGoodsBTN_Click;
    }

    /// <summary>
    /// Initialize print button
    /// </summary>
    private void InitPrintBTN()
    {
      m_printBTN = new FormButton(this, "BTN_PRINT");
      // Printing collects the logistic unit ids of the selected rows and opens a report selection
      // for them.
      m_printBTN.SboButton.Click += m_printBTN_Click;
    }

    /// <summary>
    /// Initialize filter button
    /// </summary>
    private void InitFilterBTN()
    {
      m_filterBTN = new FormButton(this, "BTN_FILTER");
      // The filter button reruns the open-lines query with the current group id.
      m_filterBTN.SboButton.Click += m_filterBTN_Click;
    }

    /// <summary>
    /// Handles the Click event of the m_filterBTN control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fensanix.Foundation.SboGui.Controls.SboButtonEventArgs"/> instance containing the event data.</param>
    void m_filterBTN_Click(object sender, SboButtonEventArgs e)
    {
      // Reloads the matrix from a fresh query using the group id now in the field, so edits still
      // in the matrix are replaced by database values.
      RefreshFormData();
    }

    /// <summary>
    /// Handles the Click event of the m_okBTN control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fensanix.Foundation.SboGui.Controls.SboButtonEventArgs"/> instance containing the event data.</param>
    void m_okBTN_Click(object sender, SboButtonEventArgs e)
    {
      // Saving happens only in Update mode. When the save fails, setting Cancel stops the button's
      // default action, so the edits stay on screen for correction.
      if (FormMode == SboFormMode.Update)
      {
        if (!SaveData())
        {
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Handles the refresh button
    /// </summary>
    /// <param name="e">The <see cref="Fensanix.Foundation.SboGui.MenuEventArgs"/> instance containing the event data.</param>
    protected override void OnRefreshPressed(MenuEventArgs e)
    {
      // The base handler runs for both the before and the after phase of the refresh menu event.
      base.OnRefreshPressed(e);
      // In the before phase, unsaved changes bring up an OK/Cancel prompt, and Cancel stops the
      // refresh. In the after phase, the lines are reloaded from the database.
      if (e.BeforeAction)
      {
        if ((FormMode == SboFormMode.Update) && (Parent.ShowMessageBoxLocalized("Logex.AddOn.Messages.ChangesLost", MessageBoxButtons.OKCancel) == DialogResult.Cancel))
        {
          e.Cancel = true;
        }
      }
      else
      {
        RefreshFormData();
      }
    }

    /// <summary>
    /// Saves the data on the form to the DB.
    /// </summary>
    /// <returns><b>true</b> if saved successfully; otherwise <b>false</b>.</returns>
    private bool SaveData()
    {
      // Focus moves to the group id field before the matrix is flushed, so no matrix cell is left
      // as the active control while its rows are read.
      SetActiveControl(m_sboGroupEDT);
      // Only lines whose values differ from the baselines taken at load time go into these three
      // dictionaries, so the update calls below touch only edited lines.
      var changedQuantities = new TordeniaDictionary<int, double>();
      var changedBeasVersions = new TordeniaDictionary<int, string>();
      var changedFolioNumbers = new TordeniaDictionary<int, FolioNumbering>();
      // Copies the values shown in the matrix into its data table, so the rows read below carry
      // the user's edits.
      m_linesMTX.SboMatrix.FlushToDataSource();
      int countOfRows = m_linesMTX.SboDataTable.Rows.Count;

      // Validation
      var versionedItemVersionCache = new TordeniaDictionary<string, List<string>>();
      // This scope covers only the validation reads and is never completed. The writes happen in a
      // separate scope further down, and only after every row has passed.
      using (TordeniaDbConnection.GetNewTransactionScope())
      {
        using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
        {
          var itemInfoProvider = new TordeniaItemAllConnectionsProvider(sboConnection);
          // Distinct item codes are collected first so that item information is fetched in a
          // single call rather than once per row.
          var itemCodes = new List<string>();
          for (int i = 0; i < countOfRows; i++)
          {
            string itemCode = (string)m_linesMTX.SboDataTable.Rows[i][GetColumnIDFromTableColumn("ItemCode")];
            if (!itemCodes.Contains(itemCode))
            {
              itemCodes.Add(itemCode);
            }
          }

          var itemInfos = itemInfoProvider.GetCachedItemInfoInDictionary(itemCodes);
          for (int i = 0; i < countOfRows; i++)
          {
            SboDataTableRow row = m_linesMTX.SboDataTable.Rows[i];
            int internalKey = Convert.ToInt32(row[GetColumnIDFromTableColumn("InternalKey")]);
            double quantity = Convert.ToDouble(row[GetColumnIDFromTableColumn("Quantity")]);
            // A negative quantity on any row aborts the whole save before anything is written.
            if (quantity < 0)
            {
              Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.QuantityShouldBeANonNegativeNumber", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
              return false;
            }

            // Exact comparison with the quantity recorded at load time. For example, a line loaded
            // with 10 and left at 10 is skipped, while one changed to 12 is recorded as 12.
            if (m_originalQuantities[internalKey] != quantity)
            {
              changedQuantities[internalKey] = quantity;
            }

            if (StartUpValues.GetStartUpValuesForClient().IsBeasInstalled && StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS)
            {
              string currentVersion = row[GetColumnIDFromTableColumn("BeasItemVersion")].ToString();

              // A version counts as loaded only when the query returned a non-null value, because
              // SetCellValueByDataTable records a Beas baseline only in that case.
              bool originalVersionWasLoaded = m_originalBeasVersions.ContainsKey(internalKey);
              // Clearing a loaded version is recorded as an empty string without checking the
              // item, since an empty value needs no version lookup.
              if (originalVersionWasLoaded && string.IsNullOrWhiteSpace(currentVersion))
              {
                changedBeasVersions[internalKey] = string.Empty;
              }
              else if ((!originalVersionWasLoaded && !string.IsNullOrWhiteSpace(currentVersion))
                       || (originalVersionWasLoaded && m_originalBeasVersions[internalKey] != currentVersion))
              {
                string itemCode = (string)row[GetColumnIDFromTableColumn("ItemCode")];
                // Items that are not Beas versioned get no version change recorded, whatever the
                // user typed.
                if (itemInfos[itemCode].IsBeasVersionedItem)
                {
                  List<string> itemVersions;
                  if (!versionedItemVersionCache.TryGetValue(itemCode, out itemVersions))
                  {
                    itemVersions = itemInfoProvider.GetBeasItemVersions(itemCode);
                    versionedItemVersionCache.Add(itemCode, itemVersions);
                  }

                  // The typed version is matched without regard to case and then replaced by its
                  // stored spelling. For example, with baseline "V1" and typed "v1", the values
                  // differ ordinally and "v1" matches "V1"; the stored spelling equals the
                  // baseline, so nothing is recorded.
                  if (itemVersions.Contains(currentVersion, StringComparer.OrdinalIgnoreCase))
                  {
                    currentVersion = itemVersions.First(x => string.Equals(x, currentVersion, StringComparison.OrdinalIgnoreCase));
                    if (!originalVersionWasLoaded || (m_originalBeasVersions[internalKey] != currentVersion))
                    {
                      changedBeasVersions[internalKey] = currentVersion;
                    }
                  }
                  else
                  {
                    // An unknown version stops the save, and the message names both the item and
                    // the typed version.
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.VersionIsNotValidForItem", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, itemCode, currentVersion);
                    return false;
                  }
                }
              }
            }

            if (StartUpValues.GetStartUpValuesForClient().FolioNumbering)
            {
              string errorMessageCode = null;
              string poiNumber = (string)row[GetColumnIDFromTableColumn("POINumber")];
              int? folioNumberFrom = Convert.ToInt32(row[GetColumnIDFromTableColumn("FolioFrom")]);
              int? folioNumberTo = Convert.ToInt32(row[GetColumnIDFromTableColumn("FolioTo")]);
              // An unchanged line skips every folio check. Baselines hold 0 for folio numbers the
              // database returned as null, so such a line counts as unchanged while both cells
              // read 0.
              if (m_originalFolioNumbers[internalKey].POINumber == poiNumber
                  && m_originalFolioNumbers[internalKey].FolioNumberFrom == folioNumberFrom
                  && m_originalFolioNumbers[internalKey].FolioNumberTo == folioNumberTo)
              {
                continue;
              }

              // The checks run in the order POI, From, To; the first failure shows its localized
              // message code and stops the save.
              if (!ValidateSbo.IsValidPoiNumber(poiNumber, out errorMessageCode))
              {
                Parent.SetStatusBarMessageLocalized(errorMessageCode, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
              }

              if (folioNumberFrom.HasValue && !ValidateSbo.IsValidFolioNumberFrom(folioNumberFrom.Value, out errorMessageCode))
              {
                Parent.SetStatusBarMessageLocalized(errorMessageCode, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
              }

              // The To check also receives the From value, so the pair can be judged as a range.
              if (folioNumberTo.HasValue && !ValidateSbo.IsValidFolioNumberTo(folioNumberFrom.Value, folioNumberTo.Value, out errorMessageCode))
              {
                Parent.SetStatusBarMessageLocalized(errorMessageCode, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
                return false;
              }

              // A line that passes all checks is recorded with all three folio values, even if
              // only one of them changed.
              changedFolioNumbers[internalKey] = new FolioNumbering { POINumber = poiNumber, FolioNumberFrom = folioNumberFrom, FolioNumberTo = folioNumberTo };
            }
          }
        }
      }

      // All collected changes are written in one transaction on a direct connection. If any update
      // throws, Complete is never reached, and disposing the scope rolls back the writes.
      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
        {
          TordeniaAdvanceShippingNoticeProvider shippingNoticeProvider = new TordeniaAdvanceShippingNoticeProvider(dbConnection);
          shippingNoticeProvider.UpdateQuantities(changedQuantities, dbConnection.DbTool);
          // The folio and Beas updates are gated by the same start-up flags that allowed their
          // dictionaries to be filled.
          if (StartUpValues.GetStartUpValuesForClient().FolioNumbering)
          {
            shippingNoticeProvider.UpdateFolioNumbering(changedFolioNumbers, dbConnection.DbTool);
          }

          // changedBeasVersions is filled only when Beas is installed and its version is
          // supported, so in any other case this passes an empty dictionary.
          if (StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS)
          {
            shippingNoticeProvider.UpdateBeasVersions(changedBeasVersions);
          }

          transactionScope.Complete();
        }
      }

      // Once the commit succeeds, the quantity and folio baselines move to the saved values, so a
      // second save without a reload compares against what was just written.
      foreach (var changedQuantity in changedQuantities)
      {
        m_originalQuantities[changedQuantity.Key] = changedQuantity.Value;
      }

      if (StartUpValues.GetStartUpValuesForClient().FolioNumbering)
      {
        foreach (var changedFolioNumber in changedFolioNumbers)
        {
          m_originalFolioNumbers[changedFolioNumber.Key] = changedFolioNumber.Value;
        }
      }

      return true;
    }

    /// <summary>
    /// Handles the Click event of the m_deleteBTN control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fensanix.Foundation.SboGui.Controls.SboButtonEventArgs"/> instance containing the event data.</param>
    private void m_deleteBTN_Click(object sender, SboButtonEventArgs e)
    {
      // Copies the matrix values into the data table, so the InternalKey values read below match
      // what is on screen.
      m_linesMTX.SboMatrix.FlushToDataSource();
      // Deleting needs at least one row and a selected row; otherwise the handler only shows a
      // warning.
      if (m_linesMTX.SboMatrix.RowCount > 0 && m_linesMTX.SboMatrix.GetFirstSelectedMatrixRow() > -1)
      {
        if (Parent.ShowMessageBoxLocalized("Logex.AddOn.TordeniaOpenASNLinesForm.Messages.DeleteRows", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
          List<int> internalKeys = new List<int>();
          int lastFoundRow = -1;
          // GetNextSelectedRow returns a 1-based row number, and subtracting 1 turns it into a
          // data table index. Passing lastFoundRow + 1 resumes the search after the row just
          // found, and a result of -1, meaning no more rows, becomes -2 and ends the loop.
          while ((lastFoundRow = m_linesMTX.SboMatrix.GetNextSelectedRow(lastFoundRow + 1, SAPbouiCOM.BoOrderType.ot_RowOrder) - 1) >= 0)
          {
            int internalKey = Convert.ToInt32(m_linesMTX.SboDataTable.Rows[lastFoundRow][GetColumnIDFromTableColumn("InternalKey")]);
            internalKeys.Add(internalKey);
          }

          if (internalKeys.Count > 0) // Delete
          {
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
              using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
              {
                TordeniaAdvanceShippingNoticeProvider shippingNoticeProvider = new TordeniaAdvanceShippingNoticeProvider(dbConnection);
                // All selected lines are deleted in a single transaction.
                shippingNoticeProvider.DeleteLines(internalKeys, dbConnection);
                transactionScope.Complete();
              }
            }

            // The reload runs after the commit, and LoadFormData reports any error in the status
            // bar rather than throwing it.
            LoadFormData();
          }
        }
      }
      else
      {
        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.NoRowSelectedCannotDelete", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
      }
    }

    /// <summary>
    /// Opens the report selection for the logistic units of the selected rows.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="SboButtonEventArgs"/> instance containing the event data.</param>
    private void m_printBTN_Click(object sender, SboButtonEventArgs e)
    {
      // Holds the distinct logistic unit ids of the selected rows.
      var lus = new List<int>();
      m_linesMTX.SboMatrix.FlushToDataSource();

      int lastFoundRow = -1;
      // Walks the selected rows with the same 1-based to zero-based pattern as the delete handler.
      while ((lastFoundRow = m_linesMTX.SboMatrix.GetNextSelectedRow(lastFoundRow + 1, SAPbouiCOM.BoOrderType.ot_RowOrder) - 1) >= 0)
      {
        SboDataTableRow row = m_linesMTX.SboDataTable.Rows[lastFoundRow];
        int internalKey = Convert.ToInt32(row[GetColumnIDFromTableColumn("InternalKey")]);
        DataRow dataTableRow = m_dataTable.Select(string.Format(@"{0} = {1}", "InternalKey", internalKey))[0];
        var reportParams = new TordeniaSelectReportForm.ReportParams
                             {
                               ItemCode = (string)row[GetColumnIDFromTableColumn("ItemCode")],
                               DocEntry = (int)row[GetColumnIDFromTableColumn("BaseEntry")],
                               LineNum = (int)row[GetColumnIDFromTableColumn("BaseLine")],
                               DocType = Convert.ToString(row[GetColumnIDFromTableColumn("BaseType")]),
                               CardCode = (string)row[GetColumnIDFromTableColumn("CardCode")],
                               Quantity = Convert.ToDouble(row[GetColumnIDFromTableColumn("Quantity")]),
                               LocationCode = Convert.ToString(row[GetColumnIDFromTableColumn("StorLocCode")])
                             };
        int? luId = Convertor.ConvertToInt32Nullable(row[GetColumnIDFromTableColumn("LogUnitIdentKey")]);
        reportParams.LUID = Convert.ToString(luId);
        reportParams.BatchNumber = Convert.ToString(dataTableRow["BatchNumber"]);
        reportParams.BatchNumber2 = Convert.ToString(dataTableRow["InternalBatchNumber"]);
        reportParams.BestBeforeDate = Convertor.ConvertToDateTimeNullable(dataTableRow["BestBeforeDate"]);
        reportParams.MasterLUID = Convert.ToString(Convertor.ConvertToInt32Nullable(row[GetColumnIDFromTableColumn("MasterLogUnitIdentKey")]));
        reportParams.SSCC = Convert.ToString(row[GetColumnIDFromTableColumn("SSCC")]);
        reportParams.MasterSSCC = Convert.ToString(row[GetColumnIDFromTableColumn("MasterSSCC")]);
        reportParams.NumberOfCopies = 1;

        // Rows without a logistic unit add nothing, and a unit selected through several rows is
        // listed only once.
        if (luId.HasValue && !lus.Contains(luId.Value))
        {
          lus.Add(luId.Value);
        }
      }

      // The report selection form receives only the collected unit ids, together with the purchase
      // LU report type.
      if (lus.Count > 0)
      {
        var s = new TordeniaSelectReportForm(Parent, null);
        s.ReportType = SelectReportType.PurchaseLUReports;
        s.Keys = lus;
        Parent.AddUserForm(s);
      }
      else
      {
        Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.NoRowSelectedCannotPrint", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
      }
    }

    /// <summary>
    /// Handles the Click event of the m_receiveGoodsBTN control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="Fensanix.Foundation.SboGui.Controls.SboButtonEventArgs"/> instance containing the event data.</param>
    private void m_receiveGoodsBTN_Click(object sender, SboButtonEventArgs e)
    {
      // The receipt runs on a new thread so that the click handler returns at once; ReceiveGoods
      // turns add-on events off until it finishes.
      Thread thread = new Thread(ReceiveGoods);
      thread.Start();
    }

    /// <summary>
    /// The received goods based on the backgound thread.
    /// </summary>
    private void ReceiveGoods()
    {
      // The connection-check setting is saved here and restored in finally, however the method
      // ends.
      bool originalStatus = ConfigMgr.GI.DontCheckSAPUIConnection;
      try
      {
        Parent.EnabledEvents = false;
        ConfigMgr.GI.DontCheckSAPUIConnection = true;
        // m_dataTable is null when the last query returned no lines, so there is nothing to
        // receive.
        if (m_dataTable == null)
        {
          Parent.SetStatusBarMessageLocalized(@"No rows selected", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
          return;
        }

        Parent.SetStatusBarMessageLocalized(@"Receiving Goods started", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning);
        Parent.SetStatusBarMessageLocalized(@"Receiving Goods in progress ...", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning);
        var rows = new List<SboDataTableRow>();
        m_linesMTX.SboMatrix.FlushToDataSource();
        int lastFoundRow = -1;
        // Collects the selected rows using the same index pattern as the delete handler.
        while ((lastFoundRow = m_linesMTX.SboMatrix.GetNextSelectedRow(lastFoundRow + 1, SAPbouiCOM.BoOrderType.ot_RowOrder) - 1) >= 0)
        {
          rows.Add(m_linesMTX.SboDataTable.Rows[lastFoundRow]);
        }

        // Rows are grouped by BaseEntry so that each base document gets its own receipt call. For
        // example, selected lines of entries 7, 7 and 9 form two groups.
        var entriesAndTheirRows = new TordeniaDictionary<int, List<SboDataTableRow>>();
        foreach (SboDataTableRow row in rows)
        {
          var asnEntry = (int)row[GetColumnIDFromTableColumn("BaseEntry")];
          List<SboDataTableRow> rowList;
          if (!entriesAndTheirRows.TryGetValue(asnEntry, out rowList))
          {
            entriesAndTheirRows.Add(asnEntry, rowList = new List<SboDataTableRow>());
          }

          rowList.Add(row);
        }

        // Collects the InternalKey of every line that goes into a logistic unit; all of them are
        // closed together at the end.
        var erroneousRowNumbers = new List<int>();
        // Lines without a GroupBy value are skipped here and listed in a warning afterwards.
        var rowsInReceptionFlow = new List<int>();
        var versionsOfItemsInSbo = new TordeniaDictionary<string, List<string>>();

        // Everything from building the units to closing the lines runs in one transaction, so an
        // early return or an exception skips Complete and nothing is committed.
        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
        {
          using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
          {
            var shippingNoticeProvider = new TordeniaAdvanceShippingNoticeProvider(dbConnection);

            var itemInfoProvider = new TordeniaItemAllConnectionsProvider(dbConnection);
            var oseDockProvider = new TordeniaOseDockProvider(dbConnection);
            var oseWarehouseProvider = new TordeniaOseWarehouseProvider(dbConnection);
            // These four values are overwritten by each row that goes into a unit and are passed
            // on once per group. Each receipt call therefore uses the values of the last such row
            // in its group.
            FolioNumbering folioNumber = null;
            string cardCode = null;
            int asnEntry = -1;
            string warehouse = null;
            // Distinct item codes are gathered across all groups so that item information is
            // fetched once.
            var itemCodes = new List<string>();
            foreach (KeyValuePair<int, List<SboDataTableRow>> entryWithRows in entriesAndTheirRows)
            {
              foreach (SboDataTableRow row in entryWithRows.Value)
              {
                string itemCode = (string)row[GetColumnIDFromTableColumn("ItemCode")];
                if (!itemCodes.Contains(itemCode))
                {
                  itemCodes.Add(itemCode);
                }
              }
            }

            var itemInfos = itemInfoProvider.GetCachedItemInfoInDictionary(itemCodes);
            foreach (var entryWithRows in entriesAndTheirRows)
            {
              // Create the LU DTO
              Collection<LogisticUnitGoodsReceipt> logisticUnits = new Collection<LogisticUnitGoodsReceipt>();

              foreach (SboDataTableRow row in entryWithRows.Value)
              {
                LogisticUnitItemGoodReceipt logUnitItem;
                var internalKey = (int)row[GetColumnIDFromTableColumn("InternalKey")];
                // GroupBy is taken from m_dataTable, found by the line's InternalKey, rather than
                // from the matrix.
                var groupBy = Convertor.ConvertToInt32Nullable(m_dataTable.Select(@"InternalKey = " + internalKey)[0]["GroupBy"]);
                // Rows without a GroupBy value have to be processed in the reception flow
                if (!groupBy.HasValue)
                {
                  rowsInReceptionFlow.Add(internalKey);
                  continue;
                }

                logUnitItem = new LogisticUnitItemGoodReceipt();
                var logisticUnit = new LogisticUnitGoodsReceipt();
                cardCode = (string)row[GetColumnIDFromTableColumn("CardCode")];

                if (StartUpValues.GetStartUpValuesForClient().FolioNumbering)
                {
                  // A folio number of 0 in the matrix means none and is sent as null; the same
                  // applies to FolioTo below.
                  int? folioFrom = (int)row[GetColumnIDFromTableColumn("FolioFrom")];
                  if (folioFrom == 0)
                  {
                    folioFrom = null;
                  }

                  int? folioTo = (int)row[GetColumnIDFromTableColumn("FolioTo")];
                  if (folioTo == 0)
                  {
                    folioTo = null;
                  }

                  folioNumber = new FolioNumbering() { POINumber = (string)row[GetColumnIDFromTableColumn("POINumber")], FolioNumberFrom = folioFrom, FolioNumberTo = folioTo };
                }

                // asnEntry holds the line's InternalKey, not its base entry. That key identifies
                // the line for closing, for the receipt call and for the serial number lookup.
                asnEntry = Convert.ToInt32(row[GetColumnIDFromTableColumn("InternalKey")]);
                erroneousRowNumbers.Add(asnEntry);

                // Get warehouse code from table, then get TORDENIA warehouse code from warehouse code and loading dock from TORDENIA warehouse code
                DataRow dataTableRow = m_dataTable.Select(string.Format(@"{0} = {1}", "InternalKey", asnEntry))[0];
                // The unit item is linked to the base purchase document, identified by type and
                // entry, and to its line number.
                logUnitItem.PurchaseDocRef =
                  new DocumentRef(row[GetColumnIDFromTableColumn("BaseType")].ToString(), Convert.ToInt32(row[GetColumnIDFromTableColumn("BaseEntry")]));
                logUnitItem.PurchaseDocumentLineNum = (int)row[GetColumnIDFromTableColumn("BaseLine")];
                double quantity = (double)row[GetColumnIDFromTableColumn("Quantity")];
                // The row quantity is divided by the units-per-measure factor. For example, 24
                // with NumPerMsr 12 gives 2; with a factor of 1 the value passes through
                // unchanged.
                logUnitItem.QuantityPerUom = Convert.ToDouble(dataTableRow["NumPerMsr"]);
                if (logUnitItem.QuantityPerUom != 1)
                {
                  logUnitItem.Quantity = quantity / logUnitItem.QuantityPerUom;
                }
                else
                {
                  logUnitItem.Quantity = quantity;
                }

                string sboWhCode = Convert.ToString(dataTableRow["WhsCode"]);
                warehouse = Convert.ToString(row[GetColumnIDFromTableColumn("StorLocCode")]);
                // With no storage location on the line, the first unloading dock of the TORDENIA
                // warehouse mapped from the SBO warehouse is used instead.
                if (string.IsNullOrEmpty(warehouse))
                {
                  warehouse = oseDockProvider.GetFirstUnloadingDockOfWarehouse(oseWarehouseProvider.GetTordeniaWarehouseCodeForSboWarehouse(sboWhCode, true));
                }

                // A logistic unit id or master id of 0 is treated as none, just as an empty SSCC
                // becomes null below.
                logisticUnit.LogisticUnitId = Convertor.ConvertToInt32Nullable(row[GetColumnIDFromTableColumn("LogUnitIdentKey")]);
                if (logisticUnit.LogisticUnitId == 0)
                {
                  logisticUnit.LogisticUnitId = null;
                }

                logisticUnit.MasterLUID = Convertor.ConvertToInt32Nullable(row[GetColumnIDFromTableColumn("MasterLogUnitIdentKey")]);
                if (logisticUnit.MasterLUID == 0)
                {
                  logisticUnit.MasterLUID = null;
                }

                logisticUnit.SSCC = string.IsNullOrEmpty(row[GetColumnIDFromTableColumn("SSCC")].ToString()) ? null : row[GetColumnIDFromTableColumn("SSCC")].ToString();
                logUnitItem.BatchNumber1 = Convert.ToString(dataTableRow["BatchNumber"]);
                logUnitItem.BatchNumber2 = Convert.ToString(dataTableRow["InternalBatchNumber"]);
                logUnitItem.BestBeforeDate = Convertor.ConvertToDateTimeNullable(dataTableRow["BestBeforeDate"]);
                logUnitItem.ItemCode = (string)row[GetColumnIDFromTableColumn("ItemCode")];
                var itemInfo = itemInfos[logUnitItem.ItemCode];
                // Same version handling as in SaveData: the typed value is matched without regard
                // to case and replaced by its stored spelling.
                if (StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS && itemInfo.IsBeasVersionedItem)
                {
                  logUnitItem.BeasItemVersion = row[GetColumnIDFromTableColumn("BeasItemVersion")].ToString();
                  List<string> itemVersions;
                  if (!versionsOfItemsInSbo.TryGetValue(logUnitItem.ItemCode, out itemVersions))
                  {
                    itemVersions = itemInfoProvider.GetBeasItemVersions(logUnitItem.ItemCode);
                    versionsOfItemsInSbo.Add(logUnitItem.ItemCode, itemVersions);
                  }

                  if (itemVersions.Contains(logUnitItem.BeasItemVersion, StringComparer.OrdinalIgnoreCase))
                  {
                    logUnitItem.BeasItemVersion = itemVersions.First(x => string.Equals(x, logUnitItem.BeasItemVersion, StringComparison.OrdinalIgnoreCase));
                  }
                  else
                  {
                    // Version is not valid.
                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.VersionIsNotValidForItem", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error, logUnitItem.ItemCode, logUnitItem.BeasItemVersion);
                    // Returning here leaves the transaction uncompleted, so receipts already added
                    // for earlier groups are rolled back. The finally block still restores the
                    // settings and events.
                    return;
                  }
                }

                // A unit may be received without a logistic unit id only when the item does not
                // create an SSCC on reception.
                logisticUnit.AllowReceptionWithoutLUID = !itemInfo.CreateSsccOnReception;
                if (itemInfo.IsCatchWeightItem)
                {
                  // For catch-weight items, the second-unit weight is computed from the piece
                  // quantity after the per-measure conversion above.
                  logUnitItem.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(logUnitItem.Quantity, itemInfo);
                  logUnitItem.Uom2 = itemInfo.Uom2;
                }
                if (itemInfo.HasSAPSerialNumber || itemInfo.HasSerialNumber)
                {
                  // Serial numbers linked to this line, using document type TORDENIA_ASND and the
                  // InternalKey as entry, are attached when any exist.
                  TordeniaSerialNumberLinkToDocumentProvider snProvider = new TordeniaSerialNumberLinkToDocumentProvider(dbConnection);
                  const string docType = "TORDENIA_ASND";
                  int docEntry = asnEntry;
                  TordeniaDictionary<string, SerialNumberDetails> selectedSNDetails = snProvider.GetSerialNumbersLinkedToDocument(docType, docEntry, null, null);
                  if (selectedSNDetails != null && selectedSNDetails.Keys.Count > 0)
                  {
                    logUnitItem.ListOfSerialNumbers = new Collection<string>(selectedSNDetails.Keys.ToList());
                  }
                }

                // Each unit carries exactly one item: it is added when the list is empty and
                // otherwise replaces the first entry.
                int itemCount = logisticUnit.ItemsOnLogisticUnit.Count;
                if (itemCount.Equals(0))
                {
                  logisticUnit.ItemsOnLogisticUnit.Add(logUnitItem);
                }
                else
                {
                  logisticUnit.ItemsOnLogisticUnit[0] = logUnitItem;
                }

                logisticUnits.Add(logisticUnit);
              }

              // Call the AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception
              if (logisticUnits.Count > 0)
              {
                ITordeniaPurchaseDeliveryNoteProvider prov = new TordeniaPurchaseDeliveryNoteProvider(dbConnection);
                // There is one receipt call per base entry, carrying all units from that entry's
                // lines. A group in which every row lacked GroupBy makes no call.
                shippingNoticeProvider.AddPurchaseDeliveryNoteListOfLogisticUnitsForASNReception(cardCode, folioNumber, warehouse, asnEntry, logisticUnits);
              }
            }

            // Closes every line that went into a unit, across all groups, inside the same
            // transaction as the receipts.
            shippingNoticeProvider.CloseASN(erroneousRowNumbers);
          }

          transactionScope.Complete();
        }

        // The warning lists the InternalKeys of skipped lines, separated by commas, for example
        // "12, 15".
        if (rowsInReceptionFlow.Count > 0)
        {
          // show a message that some rows should be processed in reception flow
          SboAddOn.GI.SetStatusBarMessageLocalized("Logex.AddOn.TordeniaOpenASNLinesForm.Messages.ShouldBeProcessedInReceptionFlow", SboStatusBarMessageTime.Long, SboStatusBarMessageType.Warning, String.Join(", ", rowsInReceptionFlow.ToArray()));
        }

        // Reloads the matrix so that it shows the state after the receipt.
        RefreshFormData();
        Parent.SetStatusBarMessageLocalized(@"Receiving Goods finished", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Success);
      }
      catch (Exception ex)
      {
        // A thread abort is rethrown. Any other error is logged and shown in the status bar, and
        // by then the transaction scope has been disposed without completing.
        if (!(ex is ThreadAbortException))
        {
          s_log.Error(ex.Message, ex);
          Parent.SetStatusBarMessage(ExceptionHelper.Format(ex, CultureInfo.InvariantCulture), SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
        }
        else
        {
          throw;
        }
      }
      finally
      {
        // Restores the saved connection-check setting and turns add-on events back on, whether the
        // receipt succeeded, returned early or threw.
        ConfigMgr.GI.DontCheckSAPUIConnection = originalStatus;
        Parent.EnabledEvents = true;
      }
    }

    /// <summary>
    /// Validates the sbo matrix object.
    /// </summary>
    /// <param name="sboObject">Sbo object.</param>
    /// <param name="pVal">Parameter valore.</param>
    /// <param name="bubbleEvent">Bubble event.</param>
    private void InternalSboMatrixObject_ValidateBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool bubbleEvent)
    {
      // By default the edit is let through; only the checks below can block it.
      bubbleEvent = true;
      // The flag makes nested calls, such as the one the FolioTo write below may raise, pass
      // without any checks.
      if (!m_isValidating)
      {
        m_isValidating = true;
        try
        {
          var cell = m_linesMTX.SboMatrix.GetCell<SboMatrixEditTextCell>(pVal.ColUID, pVal.Row);

          double quantity;
          // Only numeric quantities are judged here, and a negative one blocks the edit. Text that
          // does not parse falls through the remaining checks, none of which match this column, so
          // it is let through.
          if (pVal.ColUID == "Quantity" && double.TryParse(cell.Value, out quantity))
          {
            if (quantity < 0)
            {
              bubbleEvent = false;
              Parent.SetStatusBarMessageLocalized("Logex.AddOn.Messages.OpenASNLinesForm.QuantityShouldBeANonNegativeNumber", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
            else
            {
              bubbleEvent = true;
            }

            return;
          }

          string poiNumber;
          string errorMessage;
          // An empty POI number is accepted; a non-empty one must pass IsValidPoiNumber.
          if (pVal.ColUID == "POINumber")
          {
            poiNumber = cell.Value;
            if (!string.IsNullOrEmpty(poiNumber) && !ValidateSbo.IsValidPoiNumber(poiNumber, out errorMessage))
            {
              bubbleEvent = false;
              Parent.SetStatusBarMessageLocalized(errorMessage, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
              return;
            }
          }

          int folioTo, folioFrom;
          // A valid From value fills an empty To cell. For example, entering 100 while FolioTo is
          // blank sets FolioTo to 100, a range of one number.
          if (pVal.ColUID == "FolioFrom" && int.TryParse(cell.Value, out folioTo))
          {
            if (!ValidateSbo.IsValidFolioNumberFrom(folioTo, out errorMessage))
            {
              bubbleEvent = false;
              Parent.SetStatusBarMessageLocalized(errorMessage, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
            else
            {
              var folioToCell = m_linesMTX.SboMatrix.GetCell<SboMatrixEditTextCell>("FolioTo", pVal.Row);
              if (string.IsNullOrEmpty(folioToCell.Value))
              {
                using (new Freezer(this))
                {
                  folioToCell.Value = cell.Value;
                }
              }
            }

            return;
          }

          // The From value is read from the same row and is 0 when it does not parse; the call
          // then gets From and To in the same order SaveData uses.
          if (pVal.ColUID == "FolioTo" && int.TryParse(cell.Value, out folioFrom))
          {
            folioTo = 0;
            int.TryParse(m_linesMTX.SboMatrix.GetCell<SboMatrixEditTextCell>("FolioFrom", pVal.Row).Value, out folioTo);
            if (!ValidateSbo.IsValidFolioNumberTo(folioTo, folioFrom, out errorMessage))
            {
              bubbleEvent = false;
              Parent.SetStatusBarMessageLocalized(errorMessage, SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Error);
            }
          }
        }
        catch (Exception ex)
        {
          // Any failure while checking blocks the edit and is logged.
          s_log.Error(ex);
          bubbleEvent = false;
        }
        finally
        {
          // Cleared in finally so that an exception cannot leave later validations switched off.
          m_isValidating = false;
        }
      }
    }
    #region DataLoading

    /// <summary>
    /// Loads the form data.
    /// </summary>
    private void LoadFormData()
    {
      try
      {
        // Failures during start-up or after a delete are shown in the status bar instead of
        // propagating to the caller.
        RefreshFormData();
      }
      catch (Exception ex)
      {
        s_log.Error(ex.Message, ex);
        Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
      }
    }

    /// <summary>
    /// Refreshes the form data by executing the queries
    /// </summary>
    private void RefreshFormData()
    {
      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
        {
          // A blank or non-numeric group id is passed to the query as null. For example, "12"
          // gives 12 and "abc" gives null.
          string groupId = m_groupIdEDT.SboEditText.Value;
          int? grpId = null;
          int intgroupId;
          if (int.TryParse(groupId, out intgroupId))
          {
            grpId = intgroupId;
          }
          string query = SboCommands.GetQueryOpenASNLines(m_listOfSupportedObjectTypes, grpId, dbConnection.DbTool);

        using (ISboRecordset db = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
         {
          if (!db.EoF)
          {
            // The first table of the converted recordset becomes the source, and the matrix data
            // table is loaded from it.
            m_dataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, db).Tables[0];
            m_linesMTX.SboDataTable.SetDataSourceAndLoad(m_dataTable);
          }
          else
          {
            // Null here makes SetMatrixLinesByDataTable clear the matrix rows and makes
            // ReceiveGoods stop with a warning.
            m_dataTable = null;
          }

          using (new Freezer(this))
          {
            // Cells are rewritten column by column, with type conversion and baseline recording,
            // before the matrix is reloaded from its data table.
            SetMatrixLinesByDataTable();
            m_linesMTX.SboMatrix.LoadFromDataSourceEx(true);
          }
         }
        }

        transactionScope.Complete();
      }
    }

    /// <summary>
    /// Sets the matrix lines by the data table.
    /// </summary>
    private void SetMatrixLinesByDataTable()
    {
      // Baseline entries are overwritten per InternalKey as lines load; the dictionaries are not
      // cleared between refreshes.
      if (m_dataTable != null)
      {
        for (int i = 0; i < m_dataTable.Rows.Count; i++)
        {
          SetCellValueByDataTable("BaseType", i);
          SetCellValueByDataTable("BaseEntry", i);
          SetCellValueByDataTable("BaseLine", i);
          SetCellValueByDataTable("CardCode", i);
          SetCellValueByDataTable("CardName", i);
          SetCellValueByDataTable("GroupBy", i);
          SetCellValueByDataTable("InternalKey", i);
          SetCellValueByDataTable("ItemCode", i);
          SetCellValueByDataTable("ItemTransactionalInfoKey", i);
          SetCellValueByDataTable("LogisticCarrierCode", i);
          SetCellValueByDataTable("LogUnitIdentKey", i);
          SetCellValueByDataTable("MasterLogUnitIdentKey", i);
          SetCellValueByDataTable("MasterSSCC", i);
          SetCellValueByDataTable("Quantity", i);
          SetCellValueByDataTable("QuantityUom2", i);
          SetCellValueByDataTable("SerialNum", i);
          SetCellValueByDataTable("SSCC", i);
          SetCellValueByDataTable("StorLocCode", i);
          SetCellValueByDataTable("UF1", i);
          SetCellValueByDataTable("UF2", i);
          SetCellValueByDataTable("UF3", i);
          SetCellValueByDataTable("Uom", i);
          SetCellValueByDataTable("Uom2", i);
          // POINumber must come before FolioFrom and FolioTo, because the POI step creates the
          // folio baseline object that the other two fill in.
          SetCellValueByDataTable("POINumber", i);
          SetCellValueByDataTable("FolioFrom", i);
          SetCellValueByDataTable("FolioTo", i);
          SetCellValueByDataTable("BeasItemVersion", i);
          SetCellValueByDataTable("NumAtCard", i);
        }
      }
      else
      {
        m_linesMTX.SboDataTable.Rows.Clear();
      }
    }

    /// <summary>
    /// Sets the cell value by the data table.
    /// </summary>
    /// <param name="columnID">Column ID.</param>
    /// <param name="rowNumber">Row number.</param>
    private void SetCellValueByDataTable(string columnID, int rowNumber)
    {
      // Null and DBNull values are not written to the matrix data table.
      object columnValue = m_dataTable.Rows[rowNumber][columnID];
      if ((columnValue != null) && (columnValue != DBNull.Value))
      {
        // Decimal values are written as doubles, and the quantity baseline is taken from the
        // converted value; for example, 12.5m becomes 12.5.
        if (columnValue is decimal)
        {
          columnValue = Convert.ToDouble(columnValue);
          if (columnID == "Quantity")
          {
            int internalKey = Convert.ToInt32(m_dataTable.Rows[rowNumber]["InternalKey"]);
            m_originalQuantities[internalKey] = (double)columnValue;
          }
        }

        // The Beas baseline is stored as a string and only for non-null values, which is what the
        // ContainsKey test in SaveData relies on.
        if (StartUpValues.GetStartUpValuesForClient().IsBeasVersionSupportedByWMS && columnID == "BeasItemVersion")
        {
          int internalKey = Convert.ToInt32(m_dataTable.Rows[rowNumber]["InternalKey"]);
          columnValue = m_dataTable.Rows[rowNumber]["BeasItemVersion"].ToString();
          m_originalBeasVersions[internalKey] = columnValue.ToString();
        }

        m_linesMTX.SboDataTable.SetValue(GetColumnIDFromTableColumn(columnID), rowNumber, columnValue);
      }

      // Folio baselines are recorded outside the null check, so lines with null folio data still
      // get an entry.
      if (StartUpValues.GetStartUpValuesForClient().FolioNumbering)
      {
        if (columnID == "POINumber")
        {
          int internalKey = Convert.ToInt32(m_dataTable.Rows[rowNumber]["InternalKey"]);
          m_originalFolioNumbers[internalKey] = new FolioNumbering();
          // The POI number is recorded as the baseline in its string form. An empty value records
          // an empty string.
          if (columnValue is int)
          {
            columnValue = Convert.ToInt32(columnValue);
            m_originalFolioNumbers[internalKey].POINumber = ((int)columnValue).ToString();
          }
          else
          {
            m_originalFolioNumbers[internalKey].POINumber = Convert.ToString(columnValue, CultureInfo.InvariantCulture);
          }
        }
        else if (columnID == "FolioFrom")
        {
          int internalKey = Convert.ToInt32(m_dataTable.Rows[rowNumber]["InternalKey"]);
          if (columnValue is int)
          {
            columnValue = Convert.ToInt32(columnValue);
            m_originalFolioNumbers[internalKey].FolioNumberFrom = (int)columnValue;
          }
          else
          {
            // A null From value is recorded as 0, which SaveData compares against the value in the
            // cell.
            m_originalFolioNumbers[internalKey].FolioNumberFrom = (columnValue == null || columnValue == DBNull.Value) ? 0 : Convert.ToInt32(columnValue);
          }
        }

        if (columnID == "FolioTo")
        {
          int internalKey = Convert.ToInt32(m_dataTable.Rows[rowNumber]["InternalKey"]);
          if (columnValue is int)
          {
            columnValue = Convert.ToInt32(columnValue);
            m_originalFolioNumbers[internalKey].FolioNumberTo = (int)columnValue;
          }
          else
          {
            m_originalFolioNumbers[internalKey].FolioNumberTo = (columnValue == null || columnValue == DBNull.Value) ? 0 : Convert.ToInt32(columnValue);
          }
        }
      }
    }

    #endregion
    /// <summary>
    /// Gets the columnID from column string
    /// </summary>
    /// <param name="tableColumn">The table column</param>
    /// <returns>The columnId from column string</returns>
    private static string GetColumnIDFromTableColumn(string tableColumn)
    {
      // Names longer than ten characters are cut to their first ten. For example, "Quantity" stays
      // as it is, "MasterLogUnitIdentKey" becomes "MasterLogU" and "ItemTransactionalInfoKey"
      // becomes "ItemTransa", so two names sharing their first ten characters would map to the
      // same column.
      const int CharactersMaximumAllowed = 10;
      return tableColumn.Length <= CharactersMaximumAllowed ? tableColumn : tableColumn.Substring(0, CharactersMaximumAllowed);
    }

    /// <summary>
    /// Processes the XML.
    /// </summary>
    /// <param name="formXml">The form XML.</param>
    /// <returns>Processed form XML.</returns>
    public string ProcessFormXml(string formXml)
    {
      // The form XML is parsed, its title is localized from the add-on's resource store, and the
      // document is serialized back to a string for loading.
      var doc = new XmlDocument();
      doc.LoadXml(formXml);
      var indexLocalizer = new SboFormXmlLocalizer(doc, Parent.FormHelper.Localizer.ResourceStore);
      indexLocalizer.Localize(null, "Logex.AddOn.Forms.TordeniaOpenASNLinesForm.Title");
      // The writer is set to Unicode encoding and writes into a StringBuilder, whose text is
      // returned as the processed XML.
      var settings = new XmlWriterSettings { Encoding = Encoding.Unicode };
      var sb = new StringBuilder();
      using (var writer = XmlWriter.Create(sb, settings))
      {
        doc.Save(writer);
      }

      return sb.ToString();
    }
    #endregion
  }
}
