/*
 * Shows two lists of sales documents, headers above and lines below, in a form loaded from an XML
 * resource; both buttons only close it. The caller hands in both lists as System.Data tables
 * through SalesHeaders and SalesLines. Initialize binds the form's data tables to whatever tables
 * the fields hold at that moment, so the setters only take effect before Initialize runs.
 * LoadFormData then rewrites each ObjType value in place from a numeric code to a BoObjectTypes
 * name and fills the matrices. Before a DocEntry link opens, the LinkPressed handlers read that
 * name to pick the order or invoice object.
 */
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0047", SBOResourceFileName = "Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaSalesNoProposalsMadeForm.srf")]
    public partial class TordeniaSalesNoProposalsMadeForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboButton m_btnOk;
        private SboButton m_btnCancel;

        /// <summary>
        /// Table handed in by the caller, or an empty one from the constructor; DT_SAHE is bound to
        /// it and LoadFormData changes its ObjType values in place, so the caller's own table
        /// changes too.
        /// </summary>
        private System.Data.DataTable m_salesHeaders;
        private SboStaticText m_lblInfoSalesHeaders;
        private SboDataTable m_dtSalesHeaders;
        private SboMatrix m_matrixSalesHeaders;
        private SboMatrixLinkedButtonColumn m_matrixSalesHeaderDocEntryColumn;
        private SboMatrixComboBoxColumn m_matrixSalesHeaderObjTypeColumn;
        private SboDataTableColumn m_dtSalesHeaderDocEntryColumn;
        private SboDataTableColumn m_dtSalesHeaderDocNumColumn;
        private SboDataTableColumn m_dtSalesHeaderObjTypeColumn;
        private SboDataTableColumn m_dtSalesHeaderCardNameColumn;

        /// <summary>
        /// Same role as m_salesHeaders for the lines list, bound to DT_SALI; its ObjType values are
        /// also rewritten in place.
        /// </summary>
        private System.Data.DataTable m_salesLines;
        private SboStaticText m_lblInfoSalesLines;
        private SboDataTable m_dtSalesLines;
        private SboMatrix m_matrixSalesLines;
        private SboMatrixLinkedButtonColumn m_matrixSalesLinesDocEntryColumn;
        private SboMatrixComboBoxColumn m_matrixSalesLinesObjTypeColumn;
        private SboMatrixLinkedButtonColumn m_matrixSalesLinesItemCodeColumn;
        private SboDataTableColumn m_dtSalesLinesDocEntryColumn;
        private SboDataTableColumn m_dtSalesLinesDocNumColumn;
        private SboDataTableColumn m_dtSalesLinesLineNrColumn;
        private SboDataTableColumn m_dtSalesLinesObjTypeColumn;
        private SboDataTableColumn m_dtSalesLinesCardNameColumn;
        private SboDataTableColumn m_dtSalesLinesItemCodeColumn;
        private SboDataTableColumn m_dtSalesLinesQuantityLineColumn;
        private SboDataTableColumn m_dtSalesLinesLockedQuantityColumn;

        /// <summary>
        /// Item, column and data-table UIDs of the form's SRF resource; each value must match an
        /// item in that file, or Controls.Get and Columns.Get cannot find it.
        /// </summary>
        public static class Definitions
        {
            public const string BTN_OK = "1";
            public const string BTN_CANCEL = "2";

            public const string STATIC_TEXT_INFO_SALES_HEADERS = "TORDENIA_0001";
            public const string MATRIX_SALES_HEADERS = "TORDENIA_0002";

            public const string STATIC_TEXT_INFO_SALES_LINES = "TORDENIA_0003";
            public const string MATRIX_SALES_LINES = "TORDENIA_0004";

            /// <summary>
            /// Header matrix column UIDs; DOC_ENTRY is the link column the header LinkPressed
            /// handler checks for.
            /// </summary>
            public const string COLUMN_SALES_HEADER_DOC_ENTRY = "V_0";
            public const string COLUMN_SALES_HEADER_DOC_NUM = "V_1";
            public const string COLUMN_SALES_HEADER_OBJECT_TYPE = "V_2";
            public const string COLUMN_SALES_HEADER_CARD_NAME = "V_8";

            /// <summary>
            /// Lines matrix column UIDs, numbered down from V_7 so they do not follow the header
            /// matrix's numbering; V_2 here is the item code column, not the object type column as
            /// in the headers.
            /// </summary>
            public const string COLUMN_SALES_LINES_DOC_ENTRY = "V_7";
            public const string COLUMN_SALES_LINES_DOC_NUM = "V_6";
            public const string COLUMN_SALES_LINES_LINE_NR = "V_5";
            public const string COLUMN_SALES_LINES_OBJECT_TYPE = "V_4";
            public const string COLUMN_SALES_LINES_CARD_NAME = "V_3";
            public const string COLUMN_SALES_LINES_ITEM_CODE = "V_2";
            public const string COLUMN_SALES_LINES_QUANTITY_ON_LINE = "V_1";
            public const string COLUMN_SALES_LINES_LOCKED_QUANTITY = "V_0";

            public const string DATA_TABLE_SALES_HEADERS = "DT_SAHE";
            public const string DATA_TABLE_SALES_LINES = "DT_SALI";

            /// <summary>
            /// Data-table column UIDs; Initialize binds each one to a column name of the caller's
            /// table.
            /// </summary>
            public const string DT_COL_SAHE_DOC_ENTRY = "DTC_HDE";
            public const string DT_COL_SAHE_DOC_NUM = "DTC_HDN";
            public const string DT_COL_SAHE_OBJECT_TYPE = "DTC_HOT";
            public const string DT_COL_SAHE_CARD_NAME = "DTC_HCN";

            public const string DT_COL_SALI_DOC_ENTRY = "DTC_LDE";
            public const string DT_COL_SALI_DOC_NUM = "DTC_LDN";
            public const string DT_COL_SALI_LINE_NR = "DTC_LNR";
            public const string DT_COL_SALI_OBJECT_TYPE = "DTC_LOT";
            public const string DT_COL_SALI_CARD_NAME = "DTC_LCN";
            public const string DT_COL_SALI_ITEM_CODE = "DTC_LIC";
            public const string DT_COL_SALI_QUANTITY_ON_LINE = "DTC_LQY";
            public const string DT_COL_SALI_LOCKED_QUANTITY = "DTC_LLQ";
        }

        /// <summary>
        /// Set Grid as DataTable
        /// </summary>
        public System.Data.DataTable SalesHeaders
        {
            // There is no getter. Assigning after Initialize changes only the field, because the
            // data table keeps the table it was bound to.
            set { m_salesHeaders = value; }
        }

        public System.Data.DataTable SalesLines
        {
            set { m_salesLines = value; }
        }

        /// <summary>
        /// Both constructors start with empty tables, so Initialize can bind and load even if the
        /// caller never sets them: the header matrix loads no rows and the lines load is skipped.
        /// </summary>
        public TordeniaSalesNoProposalsMadeForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            m_salesHeaders = new System.Data.DataTable();
            m_salesLines = new System.Data.DataTable();
        }

        public TordeniaSalesNoProposalsMadeForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
            m_salesHeaders = new System.Data.DataTable();
            m_salesLines = new System.Data.DataTable();
        }

        /// <summary>
        /// The order matters: the data tables get their source tables and column bindings before
        /// LoadFormData fills the matrices, and OnResize runs last, when every control field is
        /// set. Any exception stops setup where it happened; it is logged and shown on the status
        /// bar, and the form stays open.
        /// </summary>
        public override void Initialize()
        {
            try
            {
                InternalSboFormObject.Settings.Enabled = true;
                base.Initialize();

                FormMode = SboFormMode.OK;

                m_lblInfoSalesHeaders = Controls.Get<SboStaticText>(Definitions.STATIC_TEXT_INFO_SALES_HEADERS);
                m_lblInfoSalesHeaders.AffectsFormMode = false;
                m_lblInfoSalesHeaders.LocalizationKey = "Logex.Addon.TordeniaSalesNoProposalsMadeForm.LblInfoSalesHeaders";

                m_matrixSalesHeaders = Controls.Get<SboMatrix>(Definitions.MATRIX_SALES_HEADERS);
                m_matrixSalesHeaders.LocalizationKey = "Logex.AddOn.TordeniaSalesNoProposalsMadeForm.MatrixSalesHeaders";
                // One handler covers the whole matrix; it filters on the column itself.
                m_matrixSalesHeaders.LinkPressed += new EventHandler<SboLinkPressedEventArgs>(m_salesHeadersDocEntry_LinkPressed);
                
                m_dtSalesHeaders = DataTables.Get(Definitions.DATA_TABLE_SALES_HEADERS);
                // The data table's source is the field's current table, so SalesHeaders must
                // already be set at this point.
                m_dtSalesHeaders.DataSource = m_salesHeaders;
                m_dtSalesLines = DataTables.Get(Definitions.DATA_TABLE_SALES_LINES);
                m_dtSalesLines.DataSource = m_salesLines;

                m_dtSalesHeaderDocEntryColumn = m_dtSalesHeaders.Columns.Get(Definitions.DT_COL_SAHE_DOC_ENTRY);
                // The Bind names are column names of the caller's table, so the header table must
                // have DocEntry, DocNum, ObjType and CardName columns.
                m_dtSalesHeaderDocEntryColumn.Bind("DocEntry");
                m_dtSalesHeaderDocNumColumn = m_dtSalesHeaders.Columns.Get(Definitions.DT_COL_SAHE_DOC_NUM);
                m_dtSalesHeaderDocNumColumn.Bind("DocNum");
                m_dtSalesHeaderObjTypeColumn = m_dtSalesHeaders.Columns.Get(Definitions.DT_COL_SAHE_OBJECT_TYPE);
                m_dtSalesHeaderObjTypeColumn.Bind("ObjType");
                m_dtSalesHeaderCardNameColumn = m_dtSalesHeaders.Columns.Get(Definitions.DT_COL_SAHE_CARD_NAME);
                m_dtSalesHeaderCardNameColumn.Bind("CardName");

                m_matrixSalesHeaderDocEntryColumn = m_matrixSalesHeaders.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_SALES_HEADER_DOC_ENTRY);
                m_matrixSalesHeaderObjTypeColumn = m_matrixSalesHeaders.Columns.Get<SboMatrixComboBoxColumn>(Definitions.COLUMN_SALES_HEADER_OBJECT_TYPE);
                // The combo keys are BoObjectTypes names, the same strings SetObjectTypeNames
                // writes into ObjType, and each description comes from a localization key such as
                // "SboObjectType.oOrders". Only orders and invoices get an entry.
                m_matrixSalesHeaderObjTypeColumn.ValidValues.AddLocalizedDescription(SAPbobsCOM.BoObjectTypes.oOrders.ToString(), string.Format("SboObjectType.{0}", SAPbobsCOM.BoObjectTypes.oOrders), Parent.ScreenLocalizer);
                m_matrixSalesHeaderObjTypeColumn.ValidValues.AddLocalizedDescription(SAPbobsCOM.BoObjectTypes.oInvoices.ToString(), string.Format("SboObjectType.{0}", SAPbobsCOM.BoObjectTypes.oInvoices), Parent.ScreenLocalizer);
                m_matrixSalesHeaderObjTypeColumn.DisplayValidValueDescription = true;

                m_lblInfoSalesLines = Controls.Get<SboStaticText>(Definitions.STATIC_TEXT_INFO_SALES_LINES);
                m_lblInfoSalesLines.AffectsFormMode = false;
                m_lblInfoSalesLines.LocalizationKey = "Logex.Addon.TordeniaSalesNoProposalsMadeForm.LblInfoSalesLines";

                m_matrixSalesLines = Controls.Get <SboMatrix>(Definitions.MATRIX_SALES_LINES);
                m_matrixSalesLines.LocalizationKey = "Logex.AddOn.TordeniaSalesNoProposalsMadeForm.MatrixSalesLines";
                m_matrixSalesLines.LinkPressed += new EventHandler<SboLinkPressedEventArgs>(m_salesLinesDocEntry_LinkPressed);

                // The lines table also needs LineNum, ItemCode, Quantity and LockedQuantity
                // columns besides the header columns.
                m_dtSalesLinesDocEntryColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_DOC_ENTRY);
                m_dtSalesLinesDocEntryColumn.Bind("DocEntry");
                m_dtSalesLinesDocNumColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_DOC_NUM);
                m_dtSalesLinesDocNumColumn.Bind("DocNum");
                m_dtSalesLinesLineNrColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_LINE_NR);
                m_dtSalesLinesLineNrColumn.Bind("LineNum");
                m_dtSalesLinesObjTypeColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_OBJECT_TYPE);
                m_dtSalesLinesObjTypeColumn.Bind("ObjType");
                m_dtSalesLinesCardNameColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_CARD_NAME);
                m_dtSalesLinesCardNameColumn.Bind("CardName");
                m_dtSalesLinesItemCodeColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_ITEM_CODE);
                m_dtSalesLinesItemCodeColumn.Bind("ItemCode");
                m_dtSalesLinesQuantityLineColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_QUANTITY_ON_LINE);
                m_dtSalesLinesQuantityLineColumn.Bind("Quantity");
                m_dtSalesLinesLockedQuantityColumn = m_dtSalesLines.Columns.Get(Definitions.DT_COL_SALI_LOCKED_QUANTITY);
                m_dtSalesLinesLockedQuantityColumn.Bind("LockedQuantity");

                m_matrixSalesLinesDocEntryColumn = m_matrixSalesLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_SALES_LINES_DOC_ENTRY);
                m_matrixSalesLinesObjTypeColumn = m_matrixSalesLines.Columns.Get<SboMatrixComboBoxColumn>(Definitions.COLUMN_SALES_LINES_OBJECT_TYPE);
                m_matrixSalesLinesObjTypeColumn.ValidValues.AddLocalizedDescription(SAPbobsCOM.BoObjectTypes.oOrders.ToString(), string.Format("SboObjectType.{0}", SAPbobsCOM.BoObjectTypes.oOrders), Parent.ScreenLocalizer);
                m_matrixSalesLinesObjTypeColumn.ValidValues.AddLocalizedDescription(SAPbobsCOM.BoObjectTypes.oInvoices.ToString(), string.Format("SboObjectType.{0}", SAPbobsCOM.BoObjectTypes.oInvoices), Parent.ScreenLocalizer);
                m_matrixSalesLinesObjTypeColumn.DisplayValidValueDescription = true;

                m_matrixSalesLinesItemCodeColumn = m_matrixSalesLines.Columns.Get<SboMatrixLinkedButtonColumn>(Definitions.COLUMN_SALES_LINES_ITEM_CODE);
                // The item code link always opens the item master, while the DocEntry links pick
                // their object per row when pressed.
                m_matrixSalesLinesItemCodeColumn.LinkedBusinessObject = SboBusinessObjectType.Items;

                m_btnOk = Controls.Get<SboButton>(Definitions.BTN_OK);
                m_btnOk.LocalizationKey = "Logex.AddOn.TordeniaSalesNoProposalsMadeForm.BtnOk";
                m_btnOk.Click += new EventHandler<SboButtonEventArgs>(m_btnOk_Click);

                // The cancel button is fetched after both matrices and labels, so OnResize can
                // treat a non-null m_btnCancel as a sign that every control it moves is set.
                m_btnCancel = Controls.Get<SboButton>(Definitions.BTN_CANCEL);
                m_btnCancel.LocalizationKey = "Logex.AddOn.TordeniaSalesNoProposalsMadeForm.BtnCancel";
                m_btnCancel.Click += new EventHandler<SboButtonEventArgs>(m_btnCancel_Click);

                DisableMenu("1290");
                DisableMenu("1289");
                DisableMenu("1288");
                DisableMenu("1291");
                DisableMenu("1293");

                // LoadFormData catches and reports its own errors, so a bad ObjType value does not
                // stop OnResize from running.
                LoadFormData();

                OnResize();
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Stacks header label, header matrix, lines label, lines matrix and buttons inside the
        /// client area, with the two matrices sharing the free height. Example: client 600x400,
        /// buttons 20 high, header label at y 5 and 15 high: header matrix at y 25, free height
        /// 400-25-20-5 = 350, header matrix 590x175, lines label at y 200, lines matrix at y 225
        /// and 175-(10+15) = 150 high. That puts its bottom at 375, where the buttons start.
        /// </summary>
        protected override void OnResize()
        {
            using (new SboForm.Freezer(this))
            {
                base.OnResize();

                var size = this.ClientSize;

                // OnResize can run before Initialize has fetched the controls; until then nothing
                // is moved.
                if (m_btnCancel == null)
                {
                    return;
                }

                m_btnOk.Location = new Point(5, ClientSize.Height - 5 - m_btnOk.Size.Height);
                m_btnCancel.Location = new Point(m_btnOk.Location.X + m_btnOk.Size.Width + 5, ClientSize.Height - 5 - m_btnCancel.Size.Height);

                m_matrixSalesHeaders.Location = new Point(5, m_lblInfoSalesHeaders.Size.Height + m_lblInfoSalesHeaders.Location.Y + 5);
                int matrixHeighSalesHeader = size.Height - m_matrixSalesHeaders.Location.Y - m_btnOk.Size.Height - 5;
                m_matrixSalesHeaders.Size = new System.Drawing.Size(size.Width - 10, matrixHeighSalesHeader / 2);

                int labelRowSpacingSalesHeader = 10;

                m_lblInfoSalesLines.Location = new Point(5, m_matrixSalesHeaders.Size.Height + m_matrixSalesHeaders.Location.Y);

                // The spacing uses the header label's height for the lines label as well.
                m_matrixSalesLines.Location = new Point(5, (m_matrixSalesHeaders.Size.Height + m_matrixSalesHeaders.Location.Y +
                                               m_lblInfoSalesHeaders.Size.Height + labelRowSpacingSalesHeader));
                m_matrixSalesLines.Size = new System.Drawing.Size(size.Width - 10, matrixHeighSalesHeader / 2 - (labelRowSpacingSalesHeader + m_lblInfoSalesHeaders.Size.Height));

                // The last column takes the width the other columns leave, less 40, and never less
                // than 100. Example: matrix width 590 with other columns summing to 400 gives 150;
                // a sum of 480 gives 50, so 100 is used.
                int totalWidthHead = 0;
                for (int i = 0; i < m_matrixSalesHeaders.Columns.Count - 1; i++)
                {
                    totalWidthHead += m_matrixSalesHeaders.Columns[i].Width;
                }
                m_matrixSalesHeaders.Columns[m_matrixSalesHeaders.Columns.Count - 1].Width = Math.Max(100, m_matrixSalesHeaders.Size.Width - totalWidthHead - 40);

                int totalWidth = 0;
                for (int i = 0; i < m_matrixSalesLines.Columns.Count - 1; i++)
                {
                    totalWidth += m_matrixSalesLines.Columns[i].Width;
                }
                m_matrixSalesLines.Columns[m_matrixSalesLines.Columns.Count - 1].Width = Math.Max(100, m_matrixSalesLines.Size.Width - totalWidth - 40);
            }
        }

        /// <summary>
        /// The document number opens the order or the invoice, as the row's object type says.
        /// </summary>
        private void m_salesHeadersDocEntry_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_SALES_HEADER_DOC_ENTRY)
            {
                m_matrixSalesHeaderDocEntryColumn.LinkedBusinessObject = GetLinkedBusinessObject(m_salesHeaders, e.Row);
            }
        }

        /// <summary>
        /// Works like the header handler, but for the lines matrix and its own table and DocEntry
        /// column.
        /// </summary>
        private void m_salesLinesDocEntry_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
            // Setting the linked object in the before-action pass means the link opens with the
            // object type of the pressed row.
            if (e.BeforeAction && e.ColumnID == Definitions.COLUMN_SALES_LINES_DOC_ENTRY)
            {
                m_matrixSalesLinesDocEntryColumn.LinkedBusinessObject = GetLinkedBusinessObject(m_salesLines, e.Row);
            }
        }

        /// <summary>
        /// Matrix rows count from 1 in the order of the table rows; ObjType holds the BoObjectTypes
        /// name of the document.
        /// </summary>
        private static SboBusinessObjectType GetLinkedBusinessObject(System.Data.DataTable table, int row)
        {
            // "oInvoices" gives Invoice; every other value, including "oOrders" or a code with no
            // BoObjectTypes name, gives Order.
            return Convert.ToString(table.Rows[row - 1]["ObjType"]) == SAPbobsCOM.BoObjectTypes.oInvoices.ToString()
                ? SboBusinessObjectType.Invoice
                : SboBusinessObjectType.Order;
        }

        /// <summary>
        /// Both buttons close the form and do nothing else; nothing is saved.
        /// </summary>
        private void m_btnOk_Click(object sender, SboButtonEventArgs e)
        {
            Close();
        }

        private void m_btnCancel_Click(object sender, SboButtonEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The queries hand the document's object type code (ObjType "17", "13"); the type columns and the links take
        /// its BoObjectTypes name ("oOrders", "oInvoices").
        /// </summary>
        private static void SetObjectTypeNames(System.Data.DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                // Each value must be a numeric code: text such as "oOrders" makes Convert.ToInt32
                // throw, so running this twice on the same table fails. A number with no matching
                // enum member stays as its digits and matches no combo value.
                row["ObjType"] = ((SAPbobsCOM.BoObjectTypes)Convert.ToInt32(row["ObjType"])).ToString();
            }
        }

        /// <summary>
        /// Converts ObjType in both tables first, so the combo keys and the link lookup find names.
        /// The header matrix is always reloaded, while the lines matrix is loaded only when the
        /// lines table has rows. A failure is logged and shown on the status bar, and the matrices
        /// keep whatever was loaded before it.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                SetObjectTypeNames(m_salesHeaders);
                SetObjectTypeNames(m_salesLines);

                // Headers
                m_dtSalesHeaders.SetDataSourceAndLoad(m_salesHeaders);
                // The matrix is cleared and then filled from the data table just loaded.
                m_matrixSalesHeaders.Clear();
                m_matrixSalesHeaders.LoadFromDataSource();

                if (m_salesLines.Rows.Count > 0)
                {
                    //Lines
                    m_dtSalesLines.SetDataSourceAndLoad(m_salesLines);
                    m_matrixSalesLines.Clear();
                    m_matrixSalesLines.LoadFromDataSource();
                }
            }
            catch (Exception ex)
            {
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }
    }
}
