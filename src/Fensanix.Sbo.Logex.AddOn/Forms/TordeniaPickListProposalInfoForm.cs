using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.Diagnostics;
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using Fensanix.Foundation.SboGui.Controls.Grid;


namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  /// <summary>
  /// Represents a form for displaying automatic proposal.
  /// </summary>
  [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0066")]
  public class TordeniaPickListProposalInfoForm : SboForm
  {
    #region "Constants"

    /// <summary>
    /// The column index constants must match the order in which the columns are added in
    /// LoadFormData.
    /// </summary>
    private static class Definitions
    {
      #region "Ids"
      /// <summary>
      /// Ok Button
      /// </summary>
      public const String BTN_OK_ID = "1";
      /// <summary>
      /// Grid Results
      /// </summary>
      public const String GRID_ID = "TORDENIA_0001";
      /// <summary>
      /// Data table Results
      /// </summary>
      public const String DATA_TABLE_ID = "TORDENIA_0002";

      #endregion

      #region Sizes

      /// <summary>
      /// Class for sizes.
      /// </summary>
      public static class Sizes
      {
        /// <summary>
        /// Left static column distance.
        /// </summary>
        public const int LEFT_STATIC = 10;
        /// <summary>
        /// Left edit column distance.
        /// </summary>
        public const int LEFT_EDIT = 130;
        /// <summary>
        /// Right static column distance.
        /// </summary>
        public const int RIGHT_STATIC = 270;
        /// <summary>
        /// Right edit column distance.
        /// </summary>
        public const int RIGHT_EDIT = 375;
        /// <summary>
        /// With static column distance.
        /// </summary>
        public const int WITH_STATIC = 120;
        /// <summary>
        /// With edit column distance.
        /// </summary>
        public const int WITH_EDIT = 120;
      }
      #endregion

      #region Grid indexes and values and names

      /// <summary> Object type </summary>
      public const int GRID_COLUMN_INDEX_OBJECT_TYPE = 0;
      /// <summary> DocEntry </summary>
      public const int GRID_COLUMN_INDEX_DOC_ENTRY = 1;
      /// <summary> Linenum </summary>
      public const int GRID_COLUMN_INDEX_LINENUM = 2;
      /// <summary> Vis order </summary>
      public const int GRID_COLUMN_INDEX_VISORDER = 3;
      /// <summary> Item code </summary>
      public const int GRID_COLUMN_INDEX_ITEMCODE = 4;
      /// <summary> Open quantity </summary>
      public const int GRID_COLUMN_INDEX_OPENQUANTITY = 5;
      /// <summary> Quantity </summary>
      public const int GRID_COLUMN_INDEX_QUANTITY = 6;
      /// <summary> Reason </summary>
      public const int GRID_COLUMN_INDEX_REASON = 7;
      /// <summary> Object type value </summary>
      public const int GRID_COLUMN_INDEX_OBJECT_TYPE_VALUE = 8;

      /// <summary> Object type value </summary>
      public const string GRID_COLUMN_VALUE_OBJECT_TYPE = "V_08";

      /// <summary> Object type column name</summary>
      public const string GRID_COLUMN_NAME_OBJECT_TYPE = "V_01";
      /// <summary> DocEntry column name</summary>
      public const string GRID_COLUMN_NAME_DOC_ENTRY = "V_02";
      /// <summary> Linenum column name</summary>
      public const string GRID_COLUMN_NAME_LINENUM = "V_03";
      /// <summary> Vis order column name</summary>
      public const string GRID_COLUMN_NAME_VISORDER = "V_04";
      /// <summary> Reason column name</summary>
      public const string GRID_COLUMN_NAME_REASON = "V_05";
      /// <summary> Open quantity column name</summary>
      public const string GRID_COLUMN_NAME_OPENQUANTITY = "V_06";
      /// <summary> Quantity column name</summary>
      public const string GRID_COLUMN_NAME_QUANTITY = "V_07";
      /// <summary> Item code column name</summary>
      public const string GRID_COLUMN_NAME_ITEMCODE = "V_09";
      #endregion
    };
    #endregion

    #region "Variables"
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    #endregion

    #region "Components"

    private SboButton m_btnOk;

    private SboGrid m_grdResults;



    #endregion

    #region "Datatables"

    private SboDataTable m_tblResult;


    #endregion

    #region Properties
    /// <summary>
    /// List of document data
    /// </summary>
    public List<CheckProposalInfo> DocumentLines { get; set; }
    #endregion

    #region Constructor

    /// <summary>
    /// Completion proposal form constructor
    /// </summary>
    /// <param name="parent">LogEx add-on.</param>
    /// <param name="formUID">Type id of add-on form.</param>
    /// <param name="parentForm">Parent form.</param>
    public TordeniaPickListProposalInfoForm(SboAddOn parent, string formUID, SboForm parentForm)
        : base(parent, formUID, parentForm)
    { }

    /// <summary>
    /// Completion proposal form constructor
    /// </summary>
    /// <param name="parent">LogEx add-on.</param>
    /// <param name="parentForm">Parent form.</param>
    public TordeniaPickListProposalInfoForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
    { }

    #endregion

    #region "Methods"

    /// <summary>
    /// Overriden initialize of the form. Adding components to form.
    /// </summary>
    public override void Initialize()
    {
      base.Initialize();

      LocalizationKey = "Logex.AddOn.TordeniaPickListProposalInfoForm";
      Title = "Pick list proposal info";


      #region "Button"

      //Buttons

      // OK Button
      m_btnOk = Controls.Add<SboButton>(Definitions.BTN_OK_ID);
      m_btnOk.Size = new System.Drawing.Size(65, 19);
      // The button sits 10 px in from the right and bottom edges.
      m_btnOk.Location = new System.Drawing.Point(Width - (m_btnOk.Width + 10), Height - (m_btnOk.Height + 10));
      m_btnOk.LocalizationKey = "Logex.AddOn.TordeniaPickListProposalInfoForm.BtnOk";
      m_btnOk.Caption = "OK";
      DefButton = Definitions.BTN_OK_ID;
      #endregion
      #region "Grid"
      m_grdResults = Controls.Add<SboGrid>(Definitions.GRID_ID);
      // The grid must be added before this call, because LoadFormData binds the table to
      // m_grdResults.
      LoadFormData();
      #endregion

      #region "LocationSize"

      m_grdResults.Location = new System.Drawing.Point(10, 10);

      // The grid bottom stays 10 px above the button. With a height of 400, the button Y is 400 -
      // 29 = 371 and the grid height is 351, so the grid ends at 361.
      m_grdResults.Size = new System.Drawing.Size(Width - 10 - 10 /*edge*/, m_btnOk.Location.Y - 20);

      #endregion

      // The grid is disabled so its cells cannot be edited. The form only displays data.
      m_grdResults.Enabled = false;
      m_grdResults.LocalizationKey = "Logex.AddOn.TordeniaPickListProposalInfoForm.GridResults";
      m_grdResults.SelectionMode = SboGridSelectionMode.Single;
      m_grdResults.LinkPressed += m_grdResult_LinkPressed;
      // This reapplies the layout from ClientSize, replacing the Width/Height based placement
      // above.
      OnResize();
    }

    private void LoadFormData()
    {
      try
      {
        // The data table is created only when it is not already registered on the form.
        if (m_tblResult == null || !DataTables.Contains(m_tblResult))
        {
          m_tblResult = DataTables.Add(Definitions.DATA_TABLE_ID);
        }
        m_tblResult.Columns.Add("V_01", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_02", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_03", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_04", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_09", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_06", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_07", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_05", SboDataTableColumnType.AlphaNumeric);
        m_tblResult.Columns.Add("V_08", SboDataTableColumnType.AlphaNumeric);

        // All rows are allocated up front and then filled by position. DocumentLines must be set
        // before Initialize runs; if it is null, the exception is caught below and only a status
        // bar message appears.
        m_tblResult.Rows.Add(DocumentLines.Count);
        int index = 0;

        // Rows are written in this sorted order, by object type and then document entry, not in
        // list order.
        foreach (CheckProposalInfo line in DocumentLines.OrderBy(o => o.ObjectType).ThenBy(o => o.DocEntry))
        {
          // The displayed type name is looked up under the key "SboObjectType." plus the object
          // type.
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_OBJECT_TYPE, index, Parent.FormHelper.Localizer.ResourceStore.GetValue<string>("SboObjectType." + line.ObjectType));
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_DOC_ENTRY, index, line.DocEntry);
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_LINENUM, index, line.LineNum);
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_VISORDER, index, line.VisOrder);
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_ITEMCODE, index, line.ItemCode ?? "");
          // ReasonFreeText is passed as a resource key, so the grid shows the localized text for
          // that key. A null value is turned into an empty key.
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_REASON, index, Parent.FormHelper.Localizer.ResourceStore.GetValue<string>(line.ReasonInfo.ReasonFreeText ?? ""));
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_OPENQUANTITY, index, line.Quantity);
          m_tblResult.SetValue(Definitions.GRID_COLUMN_NAME_QUANTITY, index, line.QuantityOnProposal);
          // The raw object type is kept here because V_01 holds only localized display text, which
          // cannot drive the link.
          m_tblResult.SetValue(Definitions.GRID_COLUMN_VALUE_OBJECT_TYPE, index, line.ObjectType);          
          index++;
        }
        
      m_grdResults?.DataTable(m_tblResult);
      m_grdResults.DataTable(m_tblResult);

      // The raw type column exists only for the link lookup and is never shown.
      m_grdResults.Columns[Definitions.GRID_COLUMN_VALUE_OBJECT_TYPE].Visible = false;

      // This is only a default link type. m_grdResult_LinkPressed replaces it with the clicked
      // row's own object type.
      m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(Definitions.GRID_COLUMN_NAME_DOC_ENTRY).LinkedObjectType = SboBusinessObjectTypeHelper.BusinessObjectTypeAsString(SboBusinessObjectType.Order);

      }
      catch (Exception ex)
      {
        // Errors are logged and shown on the status bar. The form still opens with whatever rows
        // were loaded.
        s_log.Debug(ex.Message, ex);
        Parent.SetStatusBarMessage(ex.Message);
      }
    }

    /// <summary>
    /// Overriden OnResize to place components on the form.
    /// </summary>
    protected override void OnResize()
    {
      using (new Freezer(this))
      {
        base.OnResize();
        var clientSize = ClientSize;
        //  Buttons
        
        // OK Button
        m_btnOk.Location = new System.Drawing.Point(clientSize.Width - (m_btnOk.Width + 10), clientSize.Height - (m_btnOk.Height + 10));

        #region "Grid"

        m_grdResults.Location = new System.Drawing.Point(10, 10);

        m_grdResults.Size = new System.Drawing.Size(Width - 10 - 10 /*edge*/, m_btnOk.Location.Y - 20);
        #endregion

      }
    }


    private void m_grdResult_LinkPressed(object sender, SboLinkPressedEventArgs e)
    {
      // The linked object type is set per column, not per row, so it is overwritten on each click
      // before the link opens. That way each row opens its own document type.
      if(e.BeforeAction && e.ColumnID == Definitions.GRID_COLUMN_NAME_DOC_ENTRY)
      {
        // A grid row can differ from the data table row, so the clicked row is mapped back before
        // the table is read.
        int rowIndex = m_grdResults.GetDataTableRowIndex(e.Row);
        // Index 8 reaches the hidden V_08 column only because V_08 is the ninth column added in
        // LoadFormData. Reordering those Columns.Add calls silently shifts every
        // GRID_COLUMN_INDEX_* constant.
        string BusinessObject = m_tblResult.Rows[rowIndex][Definitions.GRID_COLUMN_INDEX_OBJECT_TYPE_VALUE].ToString();
        m_grdResults.Columns.GetColumn<SboGridEditTextColumn>(e.ColumnID).LinkedObjectType = BusinessObject;
      }
    }

    #endregion

  }


}
