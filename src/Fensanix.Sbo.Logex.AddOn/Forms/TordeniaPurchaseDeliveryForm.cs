/*
 * Extends an existing form with two added buttons. One is a print button set beside the cancel
 * button, which opens a report-selection form for the current document entry. The other is a
 * serial-number button under the lines matrix, which opens a serial-number link form for the
 * selected line when that line's item carries serial numbers. After each data load, LoadData
 * enables the print button only when the OPDN header holds a document entry. It shows the
 * serial-number button only when a query finds lines with serial numbers. Initialize must create
 * the fields before OnResize can position them.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Sbo.Logex.AddOn.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "143")]
    public class TordeniaPurchaseDeliveryForm : SboForm
    {
        /// <summary>
        /// Logger handed to the recordset helper when LoadData runs its serial-number query.
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboButton m_cancelButton;
        private SboButton m_printPurchaseDeliveryDocument ;
        private SboButton m_btnSerialNumberDocument;
        private SboMatrix m_linesMatrix;

        /// <summary>
        /// Control IDs "1", "2" and "38" are fetched from the existing form with Controls.Get,
        /// while the two TORDENIA IDs are created with Controls.Add.
        /// </summary>
        private static class Definitions
        {
            public const string OK_BUTTON_ID = "1";
            public const string CANCEL_BUTTON_ID = "2";
            public const string PRINT_PURCHASE_DELIVERY_BUTTON_ID = "TORDENIA_00001";
            public const string SERIAL_NUMBER_BUTTON_ID = "TORDENIA_00002";
            public const int DOC_ENTRY_DATA_TABLE_INDEX = 0;
            public const int SPACING_BUTTONS = 5;
            public const string LINES_MATRIX_ID = "38";
        }

        public TordeniaPurchaseDeliveryForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            m_cancelButton = Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_linesMatrix = Controls.Get<SboMatrix>(Definitions.LINES_MATRIX_ID);
            // Starts disabled; LoadData enables it once a loaded record has a document entry.
            m_printPurchaseDeliveryDocument = Controls.Add<SboButton>(Definitions.PRINT_PURCHASE_DELIVERY_BUTTON_ID);
            m_printPurchaseDeliveryDocument.Left = 320;
            m_printPurchaseDeliveryDocument.Width = 130;
            m_printPurchaseDeliveryDocument.LocalizationKey = "Logex.AddOn.PurchaseGoodsReceiptForm.BtnPrintDeliveryDocument";
            m_printPurchaseDeliveryDocument.Caption = "Print delivery document";
            m_printPurchaseDeliveryDocument.Enabled = false;
            m_printPurchaseDeliveryDocument.Click += m_printPurchaseDeliveryDocumentButton_Click;

            // Starts hidden and sits flush under the matrix; LoadData makes it visible only when
            // the serial-number query returns a row.
            m_btnSerialNumberDocument = Controls.Add<SboButton>(Definitions.SERIAL_NUMBER_BUTTON_ID);
            m_btnSerialNumberDocument.Left = m_linesMatrix.Left;
            m_btnSerialNumberDocument.Top = m_linesMatrix.Top + m_linesMatrix.Height;
            m_btnSerialNumberDocument.Width = 130;
            m_btnSerialNumberDocument.LocalizationKey = "Logex.AddOn.SalesDeliveryForm.BtnSerialNumber";
            m_btnSerialNumberDocument.Caption = "Serial numbers";
            m_btnSerialNumberDocument.Visible = false;
            m_btnSerialNumberDocument.Click += m_serialNumberDocument_Click;

            // Called here because the new button fields are only now set, so the print button is
            // placed next to cancel right away rather than at the first real resize.
            OnResize();
        }

        /// <summary>
        /// Returns silently when the header entry is not an integer, no matrix row is selected or
        /// the line number does not parse; otherwise it looks up the item and opens the link form
        /// only for serial-numbered items.
        /// </summary>
        void m_serialNumberDocument_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                int docEntry;
                if (!int.TryParse(DBDataSources.Get("OPDN").GetValue(Definitions.DOC_ENTRY_DATA_TABLE_INDEX, 0), out docEntry))
                {
                    return;
                }

                // The selected matrix row index is used directly as the row index into the PDN1
                // data source.
                int rowIndex = m_linesMatrix.GetFirstSelectedMatrixRow();
                if (rowIndex < 0)
                {
                    return;
                }
                int lineNum;
                if (int.TryParse(DBDataSources.Get("PDN1").GetValue("LineNum", rowIndex), out lineNum))
                {
                    string itemCode = DBDataSources.Get("PDN1").GetValue("ItemCode", rowIndex);
                    string whsCode = DBDataSources.Get("PDN1").GetValue("WhsCode", rowIndex);
                    bool hasSerialNumber = false;
                    // The connection is opened inside a transaction scope that is completed right
                    // after the cached item lookup.
                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                        {
                            var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(connection);
                            var item = itemAllConnectionsProvider.GetCachedItemInfo(itemCode);
                            // Either flag is enough to treat the item as serial-numbered.
                            hasSerialNumber = item.HasSAPSerialNumber || item.HasSerialNumber;
                        }
                        scope.Complete();
                    }
                    if (hasSerialNumber)
                    {
                        // The new form gets a fresh unique ID and this form as its parent, and is
                        // edited with AllowChanges set.
                        var form = new TordeniaSerialNumberLinkToDocumentForm(Parent, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), this);
                        form.DocEntry = docEntry;
                        form.LineNum = lineNum;
                        form.ItemCode = itemCode;
                        form.SboWhsCode = whsCode;
                        form.BaseType = TordeniaSerialNumberFormBaseTypes.PurchaseDelivery;
                        form.AllowChanges = true;
                        Parent.AddUserForm(form);
                     
                    }
                }
            }
        }

        /// <summary>
        /// Opens the report-selection form keyed by the parsed document entry; does nothing if the
        /// entry does not parse.
        /// </summary>
        private void m_printPurchaseDeliveryDocumentButton_Click(object sender, SboButtonEventArgs e)
        {
            using (new Freezer(this))
            {
                int docEntry;
                if (!int.TryParse(DBDataSources.Get("OPDN").GetValue(Definitions.DOC_ENTRY_DATA_TABLE_INDEX, 0), out docEntry))
                {
                    return;
                }

                var form = new TordeniaSelectReportForm(Parent);
                form.ReportType = SelectReportType.PurchaseDeliveryNoteReports;
                form.Key = docEntry;
                Parent.AddUserForm(form);
            }
        }

        /// <summary>
        /// Sets button state from the header data; the print button depends only on the entry being
        /// non-empty, the serial button on the query result.
        /// </summary>
        private void LoadData()
        {
            if (string.IsNullOrEmpty(DBDataSources.Get("OPDN").GetValue(Definitions.DOC_ENTRY_DATA_TABLE_INDEX, 0)))
            {
                m_printPurchaseDeliveryDocument.Enabled = false;
                return;
            }

            // A non-empty but non-numeric entry still enables printing, while the query below is
            // then skipped and the serial button keeps its previous visibility.
            m_printPurchaseDeliveryDocument.Enabled = true;

            int docEntry;
            if (int.TryParse(DBDataSources.Get("OPDN").GetValue(Definitions.DOC_ENTRY_DATA_TABLE_INDEX, 0), out docEntry))
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                    {
                        var query = SboCommands.GetQueryGetSAPDocumentLinesWithSerialNumbers(docEntry, "OPDN", "PDN1", connection.DbCultureInfo, connection.DbTool);
                        using (var recordSet = SboRecordsetHelper.RunQuery(s_log, query, connection))
                        {
                            // Visible when the query returns at least one row.
                            m_btnSerialNumberDocument.Visible = !recordSet.EoF;
                        }
                    }
                    scope.Complete();
                }
            }
        }

        protected override void OnDataLoad(SboForm sboForm, FormDataEventArgs e)
        {
            base.OnDataLoad(sboForm, e);
            // Runs only after the action, when the data sources hold the loaded record.
            if (!e.BeforeAction)
            {
                LoadData();
            }
        }

        protected override void OnResize()
        {
            using (new Freezer(this))
            {
                base.OnResize();
                // Returns while Initialize has not yet added the print button, so the fields used
                // below are not touched while unset.
                if (m_printPurchaseDeliveryDocument == null)
                {
                    return;
                }
                // Left-to-right, with cancel at Left 100 and Width 65, the button goes to 100+65+5
                // = 170; right-to-left, with cancel at Left 300, it goes to 300-(130+5) = 165, to
                // the cancel button's left. The top always matches the cancel button.
                m_printPurchaseDeliveryDocument.Location = new System.Drawing.Point(m_cancelButton.Left + (RightToLeft() ? -(m_printPurchaseDeliveryDocument.Width + Definitions.SPACING_BUTTONS) : m_cancelButton.Width + Definitions.SPACING_BUTTONS), m_cancelButton.Top);
                // Keeps the serial-number button directly below the matrix when the matrix height
                // or position changes.
                m_btnSerialNumberDocument.Top = m_linesMatrix.Top + m_linesMatrix.Height;
            }
        }
    }
}
