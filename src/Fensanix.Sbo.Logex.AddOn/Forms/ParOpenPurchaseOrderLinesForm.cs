/*
 * Lets the user filter open purchase order lines by due date, supplier range and order number,
 * load them into a matrix, and find rows by scanning an item bar code. On OK it writes advance
 * shipping notice records for the selected rows and opens follow-up forms. Initialize wires the
 * nested control wrappers to user data sources and events. The filter click fills m_dataTable and
 * the matrix. The next-bar-code click uses the shared match fields to highlight rows and move the
 * selection between them. Focus and key handlers switch the default button between Filter and
 * Next.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Transactions;
using System.Xml;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Forms;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Galdebex;
using SAPbouiCOM;
using DataTable = System.Data.DataTable;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The Open Purchase Order Lines form Class
    /// </summary>    
    [SboForm(SboFormLoadType.XmlFile, "PAR_OPOL", SBOResourceFileName = "Fensanix.Sbo.Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.srf")]
    public class ParOpenPurchaseOrderLinesForm : SboForm, IFormXmlProcessor
    {
        /// <summary>
        /// Shared logger passed to every recordset and business-object call in this form and used
        /// to log errors caught while loading form data.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Controls

        private FormEditText m_supplierFromEDT;
        /// <summary>
        /// Each nested wrapper ties a form item ID to a user data source ID and, for the supplier
        /// and warehouse fields, a choose-from-list ID. The matching Init method then creates the
        /// data source under that ID and binds it.
        /// </summary>
        private class SupplierFromEDT : FormEditText
        {
            public SupplierFromEDT(SboForm form) : base(form, "EDT_SUPF", "DS_SUPF", "CFL_SUPF") { }
        }

        private FormEditText m_supplierToEDT;
        private class SupplierToEDT : FormEditText
        {
            public SupplierToEDT(SboForm form) : base(form, "EDT_SUPT", "DS_SUPT", "CFL_SUPT") { }
        }

        private FormEditText m_dueDateFromEDT;
        private class DueDateFromEDT : FormEditText
        {
            public DueDateFromEDT(SboForm form) : base(form, "EDT_DUEF", "DS_DUEF") { }
        }

        private FormEditText m_dueDateToEDT;
        private class DueDateToEDT : FormEditText
        {
            public DueDateToEDT(SboForm form) : base(form, "EDT_DUET", "DS_DUET") { }
        }

        private FormEditText m_warehouseEDT;
        private class WarehouseEDT : FormEditText
        {
            public WarehouseEDT(SboForm form) : base(form, "EDT_WH", "DS_WH", "CFL_WH") { }
        }

        private FormEditText m_storageLocationEDT;
        private class StorageLocationEDT : FormEditText
        {
            public StorageLocationEDT(SboForm form) : base(form, "EDT_SL", "DS_SL") { }
        }

        private FormEditText m_qualityStatusEDT;
        private class QualityStatusEDT : FormEditText
        {
            public QualityStatusEDT(SboForm form) : base(form, "EDT_QYS", "DS_QYS") { }
        }

        private FormEditText m_purchaseOrderNo;
        private class PurchaseOrderNoEDT : FormEditText
        {
            public PurchaseOrderNoEDT(SboForm form) : base(form, "EDT_POID", "DS_POID") { }
        }
        
        private FormEditText m_itemBarCode;
        private class ItemBarCodeEDT : FormEditText
        {
            public ItemBarCodeEDT(SboForm form) : base(form, "EDT_ITBC", "DS_ITBC") { }
        }        
        
        private FormButton m_filterBTN;
        private class FilterBTN : FormButton
        {
            public FilterBTN(SboForm form) : base(form, "BTNFILTR") { }
        }
        
        private FormButton m_nextBarCodeBTN ;
        private class NextBarCodeBTN : FormButton
        {
            public NextBarCodeBTN(SboForm form) : base(form, "BTNNEXT") { }
        }
        
        private FormButton m_okBTN;
        private class OkBTN : FormButton
        {
            /// <summary>
            /// Item ID "1" is the form's built-in confirm button, so m_okBTN_Click runs on it.
            /// Setting e.Cancel in that handler stops the click's default action and keeps the form
            /// open.
            /// </summary>
            public OkBTN(SboForm form) : base(form, "1") { }
        }

        private FormMatrix m_linesMTX;
        private class LinesMatrix : FormMatrix
        {
            /// <summary>
            /// The matrix is backed by the form data table "DT_OPOL", which is where SboDataTable
            /// reads and writes cell values by column ID and 0-based row.
            /// </summary>
            public LinesMatrix(SboForm form) : base(form, "MTX_OPOL", "DT_OPOL")
            { }
        }
        #endregion Controls

        #region Variables
        /// <summary>
        /// Bar code used for the last highlight pass. The next Next click compares the edit's value
        /// with it to decide between cycling through the existing matches and searching again.
        /// </summary>
        private string m_previousItemBarCode = "";
        /// <summary>
        /// Item code resolved from the scanned bar code, or an empty string when the lookup
        /// returned no row.
        /// </summary>
        private string m_matchedItemCode = "";
        /// <summary>
        /// Number of matrix rows whose ItemCode equals m_matchedItemCode. It picks the selection
        /// strategy in the Next handler.
        /// </summary>
        private int m_matchedLinesCount;
        /// <summary>
        /// 1-based matrix row of the first match, or -1 when no row matched.
        /// </summary>
        private int m_firstMatchedLine;
        /// <summary>
        /// 1-based matrix row of the last match, or -1 when no row matched. A selection at or past
        /// it wraps back to the first match.
        /// </summary>
        private int m_lastMatchedLine;
        /// <summary>
        /// Height of the RECT_SL rectangle, captured once in Initialize so that OnResize can put it
        /// back.
        /// </summary>
        private int m_rectHeight;
        /// <summary>
        /// Rows returned by the last filter query, or null when the query returned no rows. While
        /// it is null the OK click does nothing.
        /// </summary>
        private DataTable m_dataTable;

        private TordeniaOseCompanyInfo m_companyInfo;

        /// <summary>
        /// Matrix data-table column holding a per-row storage location. It is read when the
        /// warehouse header field is empty.
        /// </summary>
        private const string STORAGE_LOCATION_COLID = "StorLocCod";
        private const string ID_COLID = "V_-1";
        #endregion Variables

        #region Constructors
        
        public ParOpenPurchaseOrderLinesForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        { }
        #endregion Constructors

        #region Methods
       
        public override void Initialize()
        {
            // The base class must run first so the form's items exist before InitItems looks them
            // up by ID.
            base.Initialize();
            InitItems();
            LoadFormData();
            DisableMenu("1282");
            DisableMenu("1281");
            // Points the form settings at the lines matrix so that the settings apply to that
            // matrix.
            InternalSboFormObject.Settings.MatrixUID = m_linesMTX.ItemId;
            InternalSboFormObject.Settings.Enabled = true;
            // Read after the items are set up, so the stored height is the one from the loaded
            // form definition.
            m_rectHeight = Controls.Get<SboRectangle>("RECT_SL").Height;

            // The form opens in Add mode.
            FormMode = SboFormMode.Add;
        }

        protected override void OnResize()
        {
            // The height is reset before the base resize logic runs, so RECT_SL keeps its original
            // height whatever the new form size is.
            Controls.Get<SboRectangle>("RECT_SL").Height = m_rectHeight;
            base.OnResize();
        }

        #region Initialization
        private void InitItems()
        {
            Controls.Get<SboStaticText>("LBL_POID").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelPOnumber");
            Controls.Get<SboStaticText>("LBL_SUP").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelSupplier");
            Controls.Get<SboStaticText>("LBL_SUPF").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelFrom");
            Controls.Get<SboStaticText>("LBL_SUPT").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelTo");
            Controls.Get<SboStaticText>("LBL_DUE").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelDueDate");
            Controls.Get<SboStaticText>("LBL_DUEF").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelFrom");
            Controls.Get<SboStaticText>("LBL_DUET").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelTo");
            Controls.Get<SboStaticText>("LBL_WH").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelWarehouse");
            Controls.Get<SboStaticText>("LBL_ITBC").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelItemBarCode");
            Controls.Get<SboStaticText>("LBL_SL").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelStorageLocation");
            Controls.Get<SboStaticText>("LBL_QYS").Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.LabelQualityStatus");
            // The same choose-from-list collection is passed to each Init method that adds
            // conditions to a list.
            ChooseFromListCollection cfls = InternalSboFormObject.ChooseFromLists;

            InitSupplierFromEDT(cfls);
            InitSupplierToEDT(cfls);
            InitDueDateFromEDT();
            InitDueDateToEDT();
            InitWarehouseEDT(cfls);
            InitStorageLocationEDT();
            InitQualityStatusEDT();
            InitPurchaseOrderNoEDT();
            InitItemBarCodeEDT();
            InitFilterBTN();
            InitNextBarCodeBTN();
            // The matrix wrapper is created here, and the SetMatrixColumnHeaderText calls below
            // depend on m_linesMTX, so they must follow this call.
            InitLinesMatrixMTX();
            InitOkBTN();

            SetMatrixColumnHeaderText("DocEntry");
            SetMatrixColumnHeaderText("DocNum");
            SetMatrixColumnHeaderText("DocDate");
            SetMatrixColumnHeaderText("DocDueDate");
            SetMatrixColumnHeaderText("NumAtCard");
            SetMatrixColumnHeaderText("CardCode");
            SetMatrixColumnHeaderText("CardName");
            SetMatrixColumnHeaderText("ItemCode");
            SetMatrixColumnHeaderText("ItemName");
            SetMatrixColumnHeaderText("WhsCode");
            SetMatrixColumnHeaderText("LineNum");
            SetMatrixColumnHeaderText("VisOrder");
            SetMatrixColumnHeaderText("OpenQty");
            SetMatrixColumnHeaderText("Price");
            SetMatrixColumnHeaderText("Quantity");
            SetMatrixColumnHeaderText("LineTotal");
        }

        private void SetMatrixColumnHeaderText(string columnID)
        {
            // The resource key is a fixed prefix plus "Column" plus the column ID. For "DocNum"
            // the key ends in "ColumnDocNum".
            m_linesMTX.SboMatrix.Columns[columnID].Title = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.Column" + columnID);
        }

        private void InitOkBTN()
        {
            m_okBTN = new OkBTN(this);
            m_okBTN.SboButton.Click += m_okBTN_Click;
        }

        private void m_okBTN_Click(object sender, SboButtonEventArgs e)
        {
            // Until a filter has returned rows, the click simply returns and is not cancelled.
            if(m_dataTable == null)
            {
                return;
            }              
            // Pushes values edited in the matrix, such as a typed storage location, into the data
            // table before the rows are read below.
            m_linesMTX.SboMatrix.FlushToDataSource();
            
            // With a warehouse in the header, one header storage location applies to every ASN, so
            // it must be filled in.
            if(!string.IsNullOrEmpty(m_warehouseEDT.SboEditText.Value) && string.IsNullOrEmpty(m_storageLocationEDT.SboEditText.Value))
            {
                Parent.SetStatusBarMessage("No Storage Location selected", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.Cancel = true;
                return; 
            }
            
            // The quality status is required, and it is handed to the ASN lines form opened after
            // a successful run.
            if(string.IsNullOrEmpty(m_qualityStatusEDT.SboEditText.Value))
            {
                Parent.SetStatusBarMessage("No Quality Status selected", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                e.Cancel = true;
                return; 
            }                      
                
                
                // All ASN writes for this click share one transaction scope. Any return before
                // scope.Complete() leaves the scope incomplete, so its disposal rolls back the
                // work enlisted in it, including ASNs added for earlier rows.
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                    {
                        IList<TordeniaSelectReportForm.ReportParams> reportParams = new Collection<TordeniaSelectReportForm.ReportParams>();
                        var asnProv = new TordeniaAdvanceShippingNoticeProvider(dbConnection);
                        // One group ID is fetched per click and stamped on every ASN created from
                        // the selected rows.
                        var groupId = asnProv.GetNextGroupById();

                        int i = -1;
                        // GetNextSelectedRow yields a 1-based matrix row, and subtracting 1 gives
                        // the 0-based data-table index. A negative result ends the loop. With rows
                        // 2 and 5 selected, i becomes 1 and then 4.
                        while ((i = m_linesMTX.SboMatrix.GetNextSelectedRow(i + 1, BoOrderType.ot_RowOrder) - 1) >= 0)
                        {
                            // Without a header warehouse, each row must carry its own storage
                            // location. The message reports the row as i + 1, which is the 1-based
                            // matrix row.
                            if(string.IsNullOrEmpty((string)m_linesMTX.SboDataTable.GetValue(STORAGE_LOCATION_COLID, i)) && string.IsNullOrEmpty(m_warehouseEDT.SboEditText.Value))
                            {
                                Parent.SetStatusBarMessage("No Storage Location selected in line: " + (i+1), SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                e.Cancel = true;
                                return;
                            }
                            reportParams.Add(AddASN(asnProv, groupId, i)); 
                        }
                        // An empty list means no row was selected, so the click is cancelled
                        // instead of opening the follow-up forms.
                        if (reportParams.Count > 0)
                        {
                            // Opens the ASN lines form with the chosen quality status, followed by
                            // the report selection form that receives one parameter set per
                            // created ASN.
                            var openAsnForm = new TordeniaOpenASNLinesForm(Parent, SboApplicationHelper.GetUniqueID(), null, m_qualityStatusEDT.SboEditText.Value);
                            Parent.AddUserForm(openAsnForm);

                            var selectReportForm = new TordeniaSelectReportForm(Parent, null);
                            selectReportForm.ReportType = SelectReportType.PurchaseLUReports;
                            selectReportForm.ReportsParams = reportParams;
                            Parent.AddUserForm(selectReportForm);
                        }
                        else
                        {
                            Parent.SetStatusBarMessage("No Line selected", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                            e.Cancel = true;
                            return;
                        }
                        // The form is closed before scope.Complete() runs, while the connection is
                        // still open.
                        Close();
                    }
                    scope.Complete();
                }
        }

        private TordeniaSelectReportForm.ReportParams AddASN(TordeniaAdvanceShippingNoticeProvider asnProv, int groupId, int i)
        {
            // Creates one ASN for matrix row i, removes any earlier ASNs for the same base
            // document line, and returns the label report parameters for it.
            var reportParam = new TordeniaSelectReportForm.ReportParams();

            var prodASNBO = asnProv.GetNewBO();
            // Fills the new business object from the data-table row at the 0-based index i.
            SetASNLineBySelectedMatrixLines(groupId, i, prodASNBO);
                        
            var asnList = new List<TordeniaAdvanceShippingNotice>();
            // The lookup key is the source document entry and line, so a second run on the same
            // order line finds the ASNs created by the first.
            string where = "BaseEntry = " + prodASNBO.BaseEntry + " AND BaseLine = " + prodASNBO.BaseLine;
            asnProv.GetBOsByWhereClause(s_log, where, null, -1, false, asnList, false);
            if (asnList.Count > 0)
            {
                foreach (TordeniaAdvanceShippingNotice asn in asnList)
                {
                    // Each earlier ASN found for this line is removed before the new one is added,
                    // leaving one ASN per base line. A null BaseEntry is passed on as -1.
                    asnProv.RemoveASNForUser(asn.BaseType, asn.BaseEntry ?? -1, asn.BaseLine, null);
                }
            }

            reportParam.ItemCode = prodASNBO.ItemCode;
            reportParam.DocEntry = prodASNBO.BaseEntry;
            reportParam.LineNum = prodASNBO.BaseLine;
            reportParam.DocType = prodASNBO.BaseType;
            reportParam.CardCode = prodASNBO.CardCode;
            reportParam.Quantity = prodASNBO.InventoryQuantity;
            reportParam.LocationCode = prodASNBO.StorLocCode;
            // The copy count is the open quantity truncated to an int. An open quantity of 12.7
            // prints 12 copies, and 0.5 prints none.
            reportParam.NumberOfCopies = (int)prodASNBO.InventoryQuantity;

            // The new ASN is added after the old ones are removed, on the provider bound to the
            // transaction's connection.
            asnProv.AddBO(prodASNBO);

            return reportParam;
        }

        private void SetASNLineBySelectedMatrixLines(int groupId, int i, TordeniaAdvanceShippingNotice prodASNBO)
        {
            // Every value is read from the matrix data table at the 0-based index i, using the
            // column IDs that the filter query loaded.
            prodASNBO.BaseEntry = (int?) m_linesMTX.SboDataTable.GetValue("DocEntry", i);
            prodASNBO.BaseLine = (int)(m_linesMTX.SboDataTable.GetValue("LineNum", i));
            prodASNBO.BaseType = 22.ToString();
            prodASNBO.CardCode = (string)m_linesMTX.SboDataTable.GetValue("CardCode", i);
            prodASNBO.CardName = (string)m_linesMTX.SboDataTable.GetValue("CardName", i);
            prodASNBO.GroupBy = groupId;
            prodASNBO.ItemCode = (string)m_linesMTX.SboDataTable.GetValue("ItemCode", i);
            // The ASN quantity is the line's remaining open quantity, not the ordered Quantity
            // column.
            prodASNBO.InventoryQuantity = (double)m_linesMTX.SboDataTable.GetValue("OpenQty", i);
            // With no header warehouse, the row's own storage location column is used. Otherwise
            // the header storage location applies to every selected row.
            prodASNBO.StorLocCode = string.IsNullOrEmpty(m_warehouseEDT.SboEditText.Value) ? (string)m_linesMTX.SboDataTable.GetValue(STORAGE_LOCATION_COLID, i) :  m_storageLocationEDT.SboEditText.Value;
        }

        private void InitFilterBTN()
        {
            m_filterBTN = new FilterBTN(this);
            m_filterBTN.SboButton.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.BtnFilter");
            m_filterBTN.SboButton.Click += m_filterBTN_Click;
        }

        private void m_filterBTN_Click(object sender, SboButtonEventArgs e)
        {
            // Focus is moved to another edit and then back to the active control. This makes the
            // active field lose focus, so a value still being typed is committed and FocusLost
            // fires before the query reads the user data sources.
            SboControl activeSboControl = ActiveControl;
            if (activeSboControl == SboControl.ConvertItemToSboControl(m_purchaseOrderNo.SboEditText.InternalSboItemObject))
            {
                SetActiveControl(SboControl.ConvertItemToSboControl(m_dueDateFromEDT.SboEditText.InternalSboItemObject));
            }
            else
            {
                SetActiveControl(SboControl.ConvertItemToSboControl(m_purchaseOrderNo.SboEditText.InternalSboItemObject));
            }
            SetActiveControl(activeSboControl);
            
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {

                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    // Get data from Database
                    string query = Galdebex.SboCommands.GetQueryOpenPurchaseOrderLines(dbConnection.DbTool, UserDataSources[m_dueDateFromEDT.UserDataSourceId].Value, UserDataSources[m_dueDateToEDT.UserDataSourceId].Value, UserDataSources[m_supplierFromEDT.UserDataSourceId].Value, UserDataSources[m_supplierToEDT.UserDataSourceId].Value, UserDataSources[m_purchaseOrderNo.UserDataSourceId].Value, Parent.SboConnection.DbCultureInfo);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                    {
                        if (!recordSet.EoF)
                        {
                            // Only the first table of the converted data set is used, and it is
                            // kept as m_dataTable for later refills and the OK check.
                            m_dataTable = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordSet).Tables[0];
                            m_linesMTX.SboDataTable.SetDataSourceAndLoad(m_dataTable);
                            
                            var warehouses = new List<string>();
                            // Collects the distinct warehouse codes of the returned lines. Rows
                            // from WH1, WH1 and WH1 give one code, and WH1 and WH2 give two.
                            foreach (DataRow row in m_dataTable.Rows)
                            {
                                string warehouse = (string) row["WhsCode"];
                                if (!warehouses.Contains(warehouse))
                                {
                                    warehouses.Add(warehouse);
                                }
                            }
                            // When every line is in one warehouse, that warehouse fills the header
                            // and the per-row storage location column is locked, so the header
                            // storage location is used. With mixed warehouses the header is
                            // cleared and each row's storage location becomes editable.
                            if (warehouses.Count == 1)
                            {
                                m_warehouseEDT.SboEditText.Value = warehouses[0];
                                m_linesMTX.SboMatrix.InternalSboMatrixObject.Columns.Item(STORAGE_LOCATION_COLID).Editable = false;
                            }
                            else
                            {
                                m_warehouseEDT.SboEditText.Value = null;
                                m_linesMTX.SboMatrix.InternalSboMatrixObject.Columns.Item(STORAGE_LOCATION_COLID).Editable = true;
                            }
                            // A new result set invalidates the previous bar-code match, so the bar
                            // code, its stored copy and every highlight are reset.
                            m_itemBarCode.SboEditText.Value = "";
                            m_previousItemBarCode = "";
                            SetBackColorToDefaultForAllLines();
                            // After a filter, the default button becomes Next, ready for bar-code
                            // scanning.
                            DefButton = m_nextBarCodeBTN.SboButton.UniqueID;
                        }
                        else
                        {
                            // An empty result clears the stored table, so
                            // SetMatrixLinesByDataTable below clears the matrix rows and the OK
                            // click does nothing.
                            m_dataTable = null;
                        }
                        // Rewrites each row's cells from m_dataTable so that decimal values reach
                        // the matrix data table as doubles. The Freezer then suspends redraw while
                        // the matrix reloads from its data source.
                        SetMatrixLinesByDataTable();
                        using (new SboForm.Freezer(this))
                        {
                            m_linesMTX.SboMatrix.LoadFromDataSourceEx(true);
                        }
                    }
                }
                scope.Complete();
            }            
        }

        private void InitNextBarCodeBTN()
        {
            m_nextBarCodeBTN = new NextBarCodeBTN(this);
            m_nextBarCodeBTN.SboButton.Caption = LocalizerHelper.GetMessage(Parent.ScreenLocalizer, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.BtnNext");
            m_nextBarCodeBTN.SboButton.Click += m_nextBarCodeBTN_Click;
        }

        private void m_nextBarCodeBTN_Click(object sender, SboButtonEventArgs e)
        {
            // With no rows there is nothing to match or select.
            if (m_linesMTX.SboDataTable.Rows.Count == 0)
            {
                return;
            }

            // An empty bar code after a previous match clears the highlights and returns the
            // selection to row 1. With no previous match, nothing happens.
            if (string.IsNullOrEmpty(m_itemBarCode.SboEditText.Value))
            {
                if (!string.IsNullOrEmpty(m_previousItemBarCode))
                {
                    SetBackColorToDefaultForAllLines();
                    m_linesMTX.SboMatrix.SelectRow(1);
                    m_previousItemBarCode = "";
                    return;
                }
            }
            else if (m_previousItemBarCode == m_itemBarCode.SboEditText.Value)
            {
                // The currently selected row is compared with the matched row numbers to choose
                // the next match.
                int firstSelectedLine = m_linesMTX.SboMatrix.GetFirstSelectedMatrixRow() + 1;
                switch (m_matchedLinesCount)
                {
                    // No row matched the previous scan, so the selection stays as it is.
                    case 0:
                        break;

                    case 1:
                        m_linesMTX.SboMatrix.SelectRow(m_firstMatchedLine);
                        break;

                    case 2:
                        // With two matches the selection toggles. With matches at rows 3 and 7,
                        // row 3 selected moves to 7, and row 7 or a row outside 3..6 moves to 3.
                        m_linesMTX.SboMatrix.SelectRow(firstSelectedLine < m_firstMatchedLine || firstSelectedLine >= m_lastMatchedLine ? m_firstMatchedLine : m_lastMatchedLine);
                        break;

                    default:
                        // A selection before the first match or at or past the last one wraps to
                        // the first match.
                        if (firstSelectedLine < m_firstMatchedLine || firstSelectedLine >= m_lastMatchedLine)
                        {
                            m_linesMTX.SboMatrix.SelectRow(m_firstMatchedLine);
                        }
                        else
                        {
                            // Otherwise the loop walks forward from the row after the current
                            // selection to the next row with the matched item code. With matches
                            // at 2, 5 and 9, a selection on 5 moves to 9.
                            for (int r = (firstSelectedLine + 1); r <= m_linesMTX.SboMatrix.RowCount; r++)
                            {
                                if (m_matchedItemCode == m_linesMTX.SboDataTable.GetValue("ItemCode", r - 1).ToString())
                                {
                                    m_linesMTX.SboMatrix.SelectRow(r);
                                    break;
                                }
                            }
                        }
                        break;
                }

                if(m_matchedLinesCount == 1)
                {
                    m_linesMTX.SboMatrix.SelectRow(m_firstMatchedLine < 0 ? 1 : m_firstMatchedLine);
                }
                return;
            }
            else
            {
                // A new bar code is resolved to an item code through a database lookup. The first
                // column of the first returned row is used.
                using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    // Get data from Database
                    string query = Galdebex.SboCommands.GetQueryGetItemCodeOnCodeBar(dbConnection.DbTool, m_itemBarCode.SboEditText.Value, Parent.SboConnection.DbCultureInfo);
                    using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, dbConnection))
                    {
                        if (!recordSet.EoF)
                        {
                            m_matchedItemCode = recordSet.GetTypedValue<string>(0);
                        }
                        else
                        {
                            m_matchedItemCode = "";
                        }
                    }
                }
                
                // The match state is reset before the scan. A first match of -1 marks that no row
                // has matched yet.
                m_matchedLinesCount = 0;
                m_firstMatchedLine = -1;
                m_lastMatchedLine = -1;
                int rowCount = m_linesMTX.SboMatrix.RowCount;
                int columnCount = m_linesMTX.SboMatrix.Columns.Count;
                using (new SboForm.Freezer(this))
                {
                    // Matrix rows are 1-based and data-table rows 0-based, hence r - 1. Matching
                    // rows are painted orange and all other rows get the matrix's normal back
                    // color, so highlights from an earlier scan disappear.
                    for (int r = 1; r <= rowCount; r++)
                    {
                        bool isRowHighlighted = false;
                        if (m_matchedItemCode == m_linesMTX.SboDataTable.GetValue("ItemCode", r - 1).ToString())
                        {
                            if (m_firstMatchedLine < 0)
                            {
                                m_firstMatchedLine = r;
                            }
                            m_lastMatchedLine = r;
                            m_matchedLinesCount++;
                            isRowHighlighted = true;
                        }
                   
                        // Columns are recolored from index 1 up. Column index 0 keeps its color.
                        for (int c = 1; c < columnCount; c++)
                        {
                            m_linesMTX.SboMatrix.SetBackColorForCell(r, c, (isRowHighlighted ? Color.Orange : m_linesMTX.SboMatrix.BackColor));
                        }
                    }
                }

                // Selects the first match, or row 1 when nothing matched, then stores the bar code
                // so that the next click with the same value cycles through the matches.
                m_linesMTX.SboMatrix.SelectRow(m_firstMatchedLine < 0 ? 1 : m_firstMatchedLine);
                m_previousItemBarCode = m_itemBarCode.SboEditText.Value;
            }
        }

        private void SetBackColorToDefaultForAllLines()
        {
            int rowCount = m_linesMTX.SboMatrix.RowCount;
            int columnCount = m_linesMTX.SboMatrix.Columns.Count;
            // Redraw is suspended while every cell from column index 1 up is reset to the matrix
            // back color.
            using (new SboForm.Freezer(this))
            {
                for (int r = 1; r <= rowCount; r++)
                {
                    for (int c = 1; c < columnCount; c++)
                    {
                        m_linesMTX.SboMatrix.SetBackColorForCell(r, c, m_linesMTX.SboMatrix.BackColor);
                    }
                }
            }
        }
        
        private void SetMatrixLinesByDataTable()
        {
            // With a stored table, each listed column is copied row by row. Row r of the data
            // table maps to row r of the matrix data table.
            if (m_dataTable != null)
            {
                for (int r = 0; r < m_dataTable.Rows.Count; r++)
                {
                    SetCellValueByDataTable("DocEntry",r);
                    SetCellValueByDataTable("DocNum", r);
                    SetCellValueByDataTable("DocDate", r);
                    SetCellValueByDataTable("DocDueDate", r);
                    SetCellValueByDataTable("NumAtCard", r);
                    SetCellValueByDataTable("CardCode", r);
                    SetCellValueByDataTable("CardName", r);
                    SetCellValueByDataTable("ItemCode", r);
                    SetCellValueByDataTable("ItemName", r);
                    SetCellValueByDataTable("WhsCode", r);
                    SetCellValueByDataTable("LineNum", r);
                    SetCellValueByDataTable("VisOrder", r);
                    SetCellValueByDataTable("OpenQty", r);
                    SetCellValueByDataTable("Price", r);
                    SetCellValueByDataTable("Quantity", r);
                    SetCellValueByDataTable("LineTotal", r);
                }
            }
            else
            {
                // No query rows means no matrix rows. The matrix still has to be reloaded from its
                // data source to show the empty result.
                m_linesMTX.SboDataTable.Rows.Clear();
            }
        }

        private void SetCellValueByDataTable(string columnID,int rowNumber)
        {
            object matrixValue = m_dataTable.Rows[rowNumber][columnID];
            // Null and DBNull values are skipped, so those cells keep whatever the data table
            // already holds.
            if(matrixValue != null && matrixValue != DBNull.Value)
            {
                if (matrixValue.GetType() == typeof(decimal))
                {
                    // Decimal values from the converted recordset are written as double.
                    matrixValue = Convert.ToDouble(matrixValue);
                }
                // Column IDs in the matrix data table are at most 10 characters, as StorLocCod
                // shows. A longer ID is cut to its first 10 characters, while "DocDueDate" passes
                // unchanged.
                m_linesMTX.SboDataTable.SetValue(columnID.Length > 10 ? columnID.Substring(0, 10) : columnID, rowNumber, matrixValue);
            }
        }

        private void InitQualityStatusEDT()
        {
            m_qualityStatusEDT = new QualityStatusEDT(this);
            // The user data source is created before the edit is bound to it. Binding to an ID
            // that does not exist yet would fail.
            UserDataSources.Add(m_qualityStatusEDT.UserDataSourceId, 8);
            m_qualityStatusEDT.SboEditText.BindToUserDataSource(m_qualityStatusEDT.UserDataSourceId);
        }
        private void InitPurchaseOrderNoEDT()
        {
            m_purchaseOrderNo = new PurchaseOrderNoEDT(this);
            UserDataSources.Add(m_purchaseOrderNo.UserDataSourceId, 11);
            m_purchaseOrderNo.SboEditText.BindToUserDataSource(m_purchaseOrderNo.UserDataSourceId);
            // Leaving the order-number field makes Filter the default button again.
            m_purchaseOrderNo.SboEditText.FocusLost += SboEditText_FocusLost;
        }
        private void InitItemBarCodeEDT()
        {
            m_itemBarCode = new ItemBarCodeEDT(this);
            UserDataSources.Add(m_itemBarCode.UserDataSourceId, 254);
            m_itemBarCode.SboEditText.BindToUserDataSource(m_itemBarCode.UserDataSourceId);
            
                // On each key press in the bar-code field, the default button is reset.
                m_itemBarCode.SboEditText.KeyDown += SboEditText_KeyDown_BarCode;
        }

        private void SboEditText_KeyDown_BarCode(object sender, KeyDownEventArgs e)
        {
            // An empty bar code makes Filter the default button, and any text makes Next the
            // default, so the default action follows what the user is typing.
            DefButton = string.IsNullOrEmpty(m_itemBarCode.SboEditText.Value) ? m_filterBTN.SboButton.UniqueID : m_nextBarCodeBTN.SboButton.UniqueID;
        }

        private void InitStorageLocationEDT()
        {
            m_storageLocationEDT = new StorageLocationEDT(this);
            UserDataSources.Add(m_storageLocationEDT.UserDataSourceId, 50);
            m_storageLocationEDT.SboEditText.BindToUserDataSource(m_storageLocationEDT.UserDataSourceId);
        }

        private void InitWarehouseEDT(ChooseFromListCollection cfls)
        {
            m_warehouseEDT = new WarehouseEDT(this);
            UserDataSources.Add(m_warehouseEDT.UserDataSourceId, 8);
            // Conditions are added to the list before the edit is bound and linked to it through
            // the WhsCode alias.
            SetCFLWarehouseConditions(cfls, m_warehouseEDT.ChooseFromListId);
            m_warehouseEDT.SboEditText.BindToUserDataSource(m_warehouseEDT.UserDataSourceId);
            m_warehouseEDT.SboEditText.SetChooseFromList(m_warehouseEDT.ChooseFromListId, "WhsCode");
            // The selection handler writes the chosen warehouse code into the bound data source.
            m_warehouseEDT.SboEditText.ChooseFromList += m_warehouseEDT_ChooseFromList;
        }

        private void InitDueDateFromEDT()
        {
            m_dueDateFromEDT = new DueDateFromEDT(this);
            // The due-date sources are date-typed and feed the date range of the filter query.
            UserDataSources.Add(m_dueDateFromEDT.UserDataSourceId, SboUserDataSourceDataType.Date);
            m_dueDateFromEDT.SboEditText.BindToUserDataSource(m_dueDateFromEDT.UserDataSourceId);
            m_dueDateFromEDT.SboEditText.FocusLost += SboEditText_FocusLost;
        }

        private void InitDueDateToEDT()
        {
            m_dueDateToEDT = new DueDateToEDT(this);
            UserDataSources.Add(m_dueDateToEDT.UserDataSourceId, SboUserDataSourceDataType.Date);
            m_dueDateToEDT.SboEditText.BindToUserDataSource(m_dueDateToEDT.UserDataSourceId);
            m_dueDateToEDT.SboEditText.FocusLost += SboEditText_FocusLost;
        }

        private void InitSupplierFromEDT(ChooseFromListCollection cfls)
        {
            m_supplierFromEDT = new SupplierFromEDT(this);
            UserDataSources.Add(m_supplierFromEDT.UserDataSourceId, 15);
            // Restricts the supplier list before linking it to the edit. The CardCode alias
            // supplies the value written back on selection.
            SetCFLSupplierConditions(cfls, m_supplierFromEDT.ChooseFromListId);
            m_supplierFromEDT.SboEditText.BindToUserDataSource(m_supplierFromEDT.UserDataSourceId);
            m_supplierFromEDT.SboEditText.SetChooseFromList(m_supplierFromEDT.ChooseFromListId, "CardCode");
            m_supplierFromEDT.SboEditText.ChooseFromList += m_supplierFromEDT_ChooseFromList;
            m_supplierFromEDT.SboEditText.FocusLost += SboEditText_FocusLost;
        }

        private void InitSupplierToEDT(ChooseFromListCollection cfls)
        {
            m_supplierToEDT = new SupplierToEDT(this);
            UserDataSources.Add(m_supplierToEDT.UserDataSourceId, 15);
            SetCFLSupplierConditions(cfls, m_supplierToEDT.ChooseFromListId);
            m_supplierToEDT.SboEditText.BindToUserDataSource(m_supplierToEDT.UserDataSourceId);
            m_supplierToEDT.SboEditText.SetChooseFromList(m_supplierToEDT.ChooseFromListId, "CardCode");
            m_supplierToEDT.SboEditText.ChooseFromList += m_supplierToEDT_ChooseFromList;
            m_supplierToEDT.SboEditText.FocusLost += SboEditText_FocusLost;
        }
        
        private void SboEditText_FocusLost(object sender, ItemEventArgs e)
        {
                // Leaving any filter field makes Filter the default button, which undoes a Next
                // default left by a scan.
                DefButton = m_filterBTN.SboButton.UniqueID;
        }

        private void InitLinesMatrixMTX()
        {
            m_linesMTX = new LinesMatrix(this);
        }
        
        private void m_warehouseEDT_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            // The value is written only in the after-action pass, once the user has picked a row,
            // so the selected code lands in the bound user data source.
            if (!e.BeforeAction)
            {
                UserDataSources[m_warehouseEDT.UserDataSourceId].Value = e.SelectedCodeValue;
            }
        }

        #region SuplierChooseFormList
        private void m_supplierFromEDT_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Stores the picked supplier code as the lower bound of the supplier range passed
                // to the filter query.
                UserDataSources[m_supplierFromEDT.UserDataSourceId].Value = e.SelectedCodeValue;
            }
        }

        private void m_supplierToEDT_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                // Stores the picked supplier code as the upper bound of the supplier range.
                UserDataSources[m_supplierToEDT.UserDataSourceId].Value = e.SelectedCodeValue;
            }
        }

        private static void SetCFLSupplierConditions(ChooseFromListCollection cfls, string id)
        {
            // The condition is appended to the list's current conditions. SetConditions must be
            // called for the list to use the changed set. Only business partners whose CardType
            // equals "S" are offered.
            ChooseFromList cfl = cfls.Item(id);
            Conditions cons = cfl.GetConditions();
            Condition con = cons.Add();
            con.Alias = "CardType";
            con.Operation = BoConditionOperation.co_EQUAL;
            con.CondVal = "S";
            cfl.SetConditions(cons);
        }
        #endregion SuplierChooseFormList 

        private static void SetCFLWarehouseConditions(ChooseFromListCollection cfls, string id)
        {
            // Adds a condition of Inactive equal to "N" to the warehouse list's current
            // conditions, so only active warehouses are offered, and applies the changed set.
            ChooseFromList cfl = cfls.Item(id);
            Conditions cons = cfl.GetConditions();
            Condition con = cons.Add();
            con.Alias = "Inactive";
            con.Operation = BoConditionOperation.co_EQUAL;
            con.CondVal = "N";
            cfl.SetConditions(cons);
        }
        #endregion Initialization
        
        private bool LoadFormData()
        {
            bool formLoadResult = false;
            
                // Any exception is logged and shown on the status bar, so it does not leave
                // Initialize.
                try
                {
                    RefreshFormData();

                }
                catch (Exception ex)
                {
                    s_log.Error(ex.Message, ex);
                    Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
                }
            return formLoadResult;
        }

        private TordeniaOseCompanyInfo GetCompanyInfo()
        {
            // The company info is loaded on the first call and cached in m_companyInfo. Later
            // calls return the same object.
            if (m_companyInfo == null)
            {
                var companyProv = new TordeniaOseCompanyProvider(Parent.SboConnection);
                m_companyInfo = companyProv.GetCompanyInfo();
            }
            return m_companyInfo;
        }


        private void RefreshFormData()
        { }        
        
        /// <summary>
        /// Modifies the XML document of the form before the form is shown. Its result is used right after it is returned. 
        /// </summary>
        /// <param name="formXml">The XML document object representing the form to be modified.</param>
        /// <returns>The XML document representing the modified form.</returns>
        public string ProcessFormXml(string formXml)
        {
            // The form definition XML is parsed so that its text can be localized before the form
            // is created from it.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(formXml);

            SboFormXmlLocalizer formLocalizer = new SboFormXmlLocalizer(doc, Parent.FormHelper.Localizer.ResourceStore);
            // Localizes the form's texts, with the resource key given for the title.
            formLocalizer.Localize(null, "Logex.Galdebex.AddOnPlugin.Forms.ParOpenPurchaseOrderLinesForm.Title");

            XmlWriterSettings writerSettings = new XmlWriterSettings();
            // A StringBuilder holds UTF-16 text, so declaring Unicode encoding keeps the written
            // XML declaration consistent with the string returned.
            writerSettings.Encoding = Encoding.Unicode;
            StringBuilder newFormXml = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(newFormXml, writerSettings))
            {
                // Disposing the writer flushes all output into newFormXml before it is read.
                doc.Save(writer);
            }
            return newFormXml.ToString();
        }
        #endregion Methods
    }
}
