/*
 * Builds a form that collects scanned serial numbers for one product and passes them to a label
 * report form. Callers set the public properties before Initialize, and those values decide the
 * layout, whether the product code can be edited, and which path Print takes. Each scan is decoded
 * by the barcode controller in the serial field's Validate handler, checked against the rows
 * already in the form's data table, and appended; the single-column matrix is then reloaded from
 * that table. The focus handlers return the cursor to the serial field after each scan. Print
 * reads the table back and opens the report form, and when a production order number is set it
 * also saves the serial numbers inside a transaction.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Transactions;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Garritix.Data.Generators.BarcodeController;
using Fensanix.Sbo.Logex.Garritix.Data.Providers;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "65214", "GARRITIX_003")]
    public class GarritixPrintProductLabelsForm : SboForm
    {
        /// <summary>
        /// Used only to record failures when a scanned barcode cannot be decoded.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item UIDs for the form's controls, plus the constants used to place them. Initialize
        /// lays out one row per label and edit pair, stepping down the form by NEXT_CONTROL_HEIGHT.
        /// </summary>
        private static class Definitions
        {
            public const string DOC_NUMBER_STATIC_TEXT_ID = "TORDENIA_2001";
            public const string DOC_NUMBER_EDIT_TEXT_ID = "TORDENIA_2002";
            public const string PRODUCED_QTY_STATIC_TEXT_ID = "TORDENIA_2003";
            public const string PRODUCED_QTY_EDIT_TEXT_ID = "TORDENIA_2004";
            public const string PRODUCT_CODE_STATIC_TEXT_ID = "TORDENIA_2005";
            public const string PRODUCT_CODE_EDIT_TEXT_ID = "TORDENIA_2006";
            public const string PRODUCT_DESC_STATIC_TEXT_ID = "TORDENIA_2007";
            public const string PRODUCT_DESC_EDIT_TEXT_ID = "TORDENIA_2008";
            public const string SERIAL_NUMBER_STATIC_TEXT_ID = "TORDENIA_2009";
            public const string SERIAL_NUMBER_EDIT_TEXT_ID = "TORDENIA_2010";
            public const string SERIAL_NUMBERS_DATA_TABLE_ID = "TORDENIA_2012";
            /// <summary>
            /// The Validate handler reads this column through the literal "SerialNumber", so
            /// renaming it here alone would break the duplicate check.
            /// </summary>
            public const string SERIAL_NUMBERS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID = "SerialNumber";
            public const string SERIAL_NUMBERS_MATRIX_ID = "TORDENIA_2013";
            public const string SERIAL_NUMBERS_MATRIX_SERIAL_NUMBER_COLUMN_ID = "TORDENIA_2014";
            public const string PRINT_BUTTON_ID = "TORDENIA_2011";
            public const string CANCEL_BUTTON_ID = "2";
            public const string ITEM_CODE_CHOOSE_FROM_LIST_ID = "TORDENIA_1030";
            /// <summary>
            /// Vertical step between control rows. Edit and static controls are 25 - 11 = 14 pixels
            /// high.
            /// </summary>
            public const int NEXT_CONTROL_HEIGHT = 25;
            public const int LEFT_STATIC = 5;
            /// <summary>
            /// Works out to 5 + 100 + 5 = 110, so each edit starts 5 pixels right of its 100-pixel
            /// label. C# constants may refer to STATIC_WIDTH even though it is declared after this
            /// one.
            /// </summary>
            public const int LEFT_EDIT = LEFT_STATIC + STATIC_WIDTH + 5;
            public const int STATIC_WIDTH = 100;
            public const int HEIGHT_MATRIX = 300;
            public const int WIDTH_MATRIX = 330;
            public const int WIDTH_DOCNUMEDIT = 265;
            public const string ITEMS_USER_DATA_SOURCE_ID = "TORDENIA_2022";
            public const string ITEM_LINKED_BUTTON_ID = "TORDENIA_2023";
        }

        /// <summary>
        /// Initialize reads this value. When it and m_producedQty both have values, the form shows
        /// the doc number and quantity rows. This value alone locks the product code field and
        /// makes Print save the serial numbers against the order.
        /// </summary>
        private int? m_productionOrderDocNumber;
        private int? m_productionOrderDocEntry;
        /// <summary>
        /// Shown read-only in the quantity row, and only when a production order number is also
        /// set.
        /// </summary>
        private double? m_producedQty;
        /// <summary>
        /// When set before Initialize, it fills the product code field and the description lookup.
        /// On the manual path, Print overwrites it with whatever the product code field holds.
        /// </summary>
        private string m_itemCode;
        private string m_itemDesc;
        private int m_luid;
        /// <summary>
        /// Passed with the production order number when Print saves the serial numbers.
        /// </summary>
        private int m_linenum;

        private SboStaticText m_docNumberStaticText;
        private SboEditText m_docNumberEditText;
        private SboStaticText m_producedQtyStaticText;
        private SboEditText m_producedQtyEditText;
        private SboStaticText m_ProductCodeStaticText;
        private SboEditText m_productCodeEditText;
        private SboEditText m_productDescEditText;
        private SboLinkedButton m_productLinkedButton;
        private SboUserDataSource m_productUserDataSource;
        private SboChooseFromList m_productChooseFromList;
        private SboStaticText m_serialNumberStaticText;
        private SboEditText m_serialNumberEditText;
        private SboDataTable m_serialNumbersDataTable;
        private SboMatrix m_serialNumbersMatrix;
        private SboMatrixEditTextColumn m_serialNumbersMatrixSerialNumberColumn;
        private SboButton m_printButton;
        private SboButton m_cancelButton;
        private GarritixBarcodeController m_barcodeController;
        /// <summary>
        /// Rebuilt from the data table on every Print click. It is then copied into a new list for
        /// the report form and handed to the save call.
        /// </summary>
        private Collection<string> m_serialNumbers = new Collection<string>();
        /// <summary>
        /// Holds the serial number most recently decoded by the Validate handler, the value that is
        /// checked for duplicates and appended.
        /// </summary>
        private string m_serialNumber;
        /// <summary>
        /// Set while the serial Validate handler runs, so that a nested call returns at once. A
        /// finally block resets it even if the handler throws.
        /// </summary>
        private bool isstarted;
        /// <summary>
        /// Set after each scan is handled. OnGotFocus and focuslost read it to move the cursor back
        /// to the serial field.
        /// </summary>
        private bool m_mustPutFocusOnSerialNumberField;

        public GarritixPrintProductLabelsForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
        {
        }

        public GarritixPrintProductLabelsForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
        {
        }

        public int? ProductionOrderDocNumber
        {
            get { return m_productionOrderDocNumber; }
            set { m_productionOrderDocNumber = value; }
        }

        public int? ProductionOrderDocEntry
        {
            get { return m_productionOrderDocEntry; }
            set { m_productionOrderDocEntry = value; }
        }

        public double? ProducedQty
        {
            get { return m_producedQty; }
            set { m_producedQty = value; }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        public string ItemDesc
        {
            get { return m_itemDesc; }
            set { m_itemDesc = value; }
        }

        public int Luid
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        public int Linenum
        {
            get { return m_linenum; }
            set { m_linenum = value; }
        }

        /// <summary>
        /// Builds every control, which is why the public properties must be set before this runs:
        /// it reads the doc number, quantity and item code just once. Controls take their positions
        /// from a running top coordinate, so the rows that appear decide where the later rows land.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            Title = "Print product labels";
            Size = new Size(400, 480);
            Location = new Point(400, 100);

            LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm";

            var formSize = ClientSize;
            m_barcodeController = new GarritixBarcodeController();

            // Starts at 25 - 20 = 5. With both production order rows shown, the doc number sits at
            // 5, the quantity at 30, the product code at 55, the serial field at 80 and the matrix
            // at 105. Without them, the product code sits at 5, the serial field at 30 and the
            // matrix at 55.
            int controlTopCoordinate = Definitions.NEXT_CONTROL_HEIGHT - 20;

            if (m_producedQty.HasValue && m_productionOrderDocNumber.HasValue)
            {
                m_docNumberEditText = Controls.Add<SboEditText>(Definitions.DOC_NUMBER_EDIT_TEXT_ID);
                m_docNumberEditText.Location = new Point(Definitions.LEFT_EDIT, controlTopCoordinate);
                m_docNumberEditText.Size = new Size(Definitions.WIDTH_DOCNUMEDIT, Definitions.NEXT_CONTROL_HEIGHT - 11);
                m_docNumberEditText.LinkTo = Definitions.DOC_NUMBER_STATIC_TEXT_ID;
                m_docNumberEditText.Enabled = false;
                m_docNumberEditText.Value = m_productionOrderDocNumber.ToString();

                m_docNumberStaticText = Controls.Add<SboStaticText>(Definitions.DOC_NUMBER_STATIC_TEXT_ID);
                m_docNumberStaticText.Location = new Point(Definitions.LEFT_STATIC, controlTopCoordinate);
                m_docNumberStaticText.Size = new Size(Definitions.STATIC_WIDTH, Definitions.NEXT_CONTROL_HEIGHT - 11);
                m_docNumberStaticText.LinkTo = Definitions.DOC_NUMBER_EDIT_TEXT_ID;
                m_docNumberStaticText.Caption = "Doc No.";
                m_docNumberStaticText.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.LblDocNumber";

                controlTopCoordinate += Definitions.NEXT_CONTROL_HEIGHT;
            }

            // This repeats the condition above, so the quantity row appears exactly when the doc
            // number row does.
            if (m_producedQty.HasValue && m_productionOrderDocNumber.HasValue)
            {
                m_producedQtyEditText = Controls.Add<SboEditText>(Definitions.PRODUCED_QTY_EDIT_TEXT_ID);
                m_producedQtyEditText.Location = new Point(Definitions.LEFT_EDIT, controlTopCoordinate);
                m_producedQtyEditText.Size = new Size(Definitions.WIDTH_DOCNUMEDIT, Definitions.NEXT_CONTROL_HEIGHT - 11);
                m_producedQtyEditText.LinkTo = Definitions.PRODUCED_QTY_STATIC_TEXT_ID;
                m_producedQtyEditText.Enabled = false;
                m_producedQtyEditText.Value = m_producedQty.ToString();

                m_producedQtyStaticText = Controls.Add<SboStaticText>(Definitions.PRODUCED_QTY_STATIC_TEXT_ID);
                m_producedQtyStaticText.Location = new Point(Definitions.LEFT_STATIC, controlTopCoordinate);
                m_producedQtyStaticText.Size = new Size(Definitions.STATIC_WIDTH, Definitions.NEXT_CONTROL_HEIGHT - 11);
                m_producedQtyStaticText.LinkTo = Definitions.PRODUCED_QTY_EDIT_TEXT_ID;
                m_producedQtyStaticText.Caption = "Produced qty.";
                m_producedQtyStaticText.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.LblProducedQty";

                controlTopCoordinate += Definitions.NEXT_CONTROL_HEIGHT;
            }

            // The product code edit is 100 wide, leaving room for the description box to its
            // right. Its Validate handler clears the description when the bound user data source
            // is empty.
            m_productCodeEditText = Controls.Add<SboEditText>(Definitions.PRODUCT_CODE_EDIT_TEXT_ID);
            m_productCodeEditText.Location = new Point(Definitions.LEFT_EDIT, controlTopCoordinate);
            m_productCodeEditText.Size = new Size(Definitions.STATIC_WIDTH, Definitions.NEXT_CONTROL_HEIGHT - 11);
            m_productCodeEditText.AffectsFormMode = false;
            m_productCodeEditText.Enabled = true;
            m_productCodeEditText.Validate += m_txtProductCode_Validate;

            // The product code edit is bound to this 50-character user data source. The
            // ChooseFromList handler writes the chosen code here rather than into the edit's
            // Value.
            m_productUserDataSource = UserDataSources.Add(Definitions.ITEMS_USER_DATA_SOURCE_ID, 50);
            m_productChooseFromList = ChooseFromLists.Add(Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID,
                SboBusinessObjectType.Items, false);

            m_productCodeEditText.BindToUserDataSource(Definitions.ITEMS_USER_DATA_SOURCE_ID);
            // Links the item choose-from-list to the edit, using "ItemCode" as the field the
            // selection returns.
            m_productCodeEditText.SetChooseFromList(Definitions.ITEM_CODE_CHOOSE_FROM_LIST_ID,
                "ItemCode");
            m_productCodeEditText.ChooseFromList += m_txtProductCode_ChooseFromList;

            m_ProductCodeStaticText = Controls.Add<SboStaticText>(Definitions.PRODUCT_CODE_STATIC_TEXT_ID);
            m_ProductCodeStaticText.Location = new Point(Definitions.LEFT_STATIC, controlTopCoordinate);
            m_ProductCodeStaticText.Size = new Size(Definitions.STATIC_WIDTH, Definitions.NEXT_CONTROL_HEIGHT - 11);
            m_ProductCodeStaticText.LinkTo = Definitions.PRODUCT_CODE_EDIT_TEXT_ID;
            m_ProductCodeStaticText.Caption = "Product code";
            m_ProductCodeStaticText.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.LblProductCode";

            m_productLinkedButton = Controls.Add<SboLinkedButton>(Definitions.ITEM_LINKED_BUTTON_ID);
            // Lands at x = 5 + 100 - 10 = 95, one pixel lower than the row. This puts the 9x9
            // button at the right end of the label, just before the edit at 110.
            m_productLinkedButton.Location = new Point(Definitions.LEFT_STATIC + Definitions.STATIC_WIDTH - 10,
                controlTopCoordinate + 1);
            m_productLinkedButton.LinkedBusinessObject = SboBusinessObjectType.Items;
            m_productLinkedButton.LinkTo = Definitions.PRODUCT_CODE_EDIT_TEXT_ID;
            m_productLinkedButton.Size = new Size(9, 9);

            m_productDescEditText = Controls.Add<SboEditText>(Definitions.PRODUCT_DESC_EDIT_TEXT_ID);
            // Placed at 110 + 100 + 5 = 215, right after the product code edit, and 160 wide. It
            // is disabled and filled only by code.
            m_productDescEditText.Location = new Point(Definitions.LEFT_EDIT + Definitions.STATIC_WIDTH + 5,
                controlTopCoordinate);
            m_productDescEditText.Size = new Size(Definitions.STATIC_WIDTH + 60, Definitions.NEXT_CONTROL_HEIGHT - 11);
            m_productDescEditText.AffectsFormMode = false;
            m_productDescEditText.Enabled = false;

            controlTopCoordinate += Definitions.NEXT_CONTROL_HEIGHT;

            // The serial field drives the whole scan cycle. Enter moves focus away (KeyDown),
            // Validate decodes and stores the scan, and FocusLost pulls the cursor back while the
            // focus flag is set.
            m_serialNumberEditText = Controls.Add<SboEditText>(Definitions.SERIAL_NUMBER_EDIT_TEXT_ID);
            m_serialNumberEditText.Location = new Point(Definitions.LEFT_EDIT, controlTopCoordinate);
            m_serialNumberEditText.Size = new Size(Definitions.WIDTH_DOCNUMEDIT, Definitions.NEXT_CONTROL_HEIGHT - 11);
            m_serialNumberEditText.Validate += m_serialNumberEditText_Validate;
            m_serialNumberEditText.LinkTo = Definitions.SERIAL_NUMBER_STATIC_TEXT_ID;
            m_serialNumberEditText.FocusLost += focuslost;
            m_serialNumberEditText.KeyDown += m_serialNumberEditText_KeyDown;

            m_serialNumberStaticText = Controls.Add<SboStaticText>(Definitions.SERIAL_NUMBER_STATIC_TEXT_ID);
            m_serialNumberStaticText.Location = new Point(Definitions.LEFT_STATIC, controlTopCoordinate);
            m_serialNumberStaticText.Size = new Size(Definitions.STATIC_WIDTH, Definitions.NEXT_CONTROL_HEIGHT - 11);
            m_serialNumberStaticText.LinkTo = Definitions.SERIAL_NUMBER_EDIT_TEXT_ID;
            m_serialNumberStaticText.Caption = "Serial number";
            m_serialNumberStaticText.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.LblSerialNumber";

            controlTopCoordinate += Definitions.NEXT_CONTROL_HEIGHT;

            m_printButton = Controls.Add<SboButton>(Definitions.PRINT_BUTTON_ID);
            // Both buttons are placed 30 pixels above the bottom of the client area, so they track
            // the form size set above rather than the running top coordinate.
            m_printButton.Location = new Point(10, formSize.Height - 30);
            m_printButton.Size = new Size(65, 20);
            m_printButton.Caption = "Print";
            m_printButton.Click += m_printButton_Click;
            m_printButton.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.BtnPrint";

            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new Point(80, formSize.Height - 30);
            m_cancelButton.Size = new Size(65, 20);
            m_cancelButton.Caption = "Cancel";
            m_cancelButton.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.BtnCancel";

            // This data table is the only store of scanned serial numbers. The matrix just shows
            // it, and Print and delete read and change the table directly.
            m_serialNumbersDataTable = DataTables.Add(Definitions.SERIAL_NUMBERS_DATA_TABLE_ID);
            m_serialNumbersMatrix = Controls.Add<SboMatrix>(Definitions.SERIAL_NUMBERS_MATRIX_ID);
            m_serialNumbersMatrix.Location = new Point(Definitions.LEFT_STATIC, controlTopCoordinate);
            m_serialNumbersMatrix.Size = new Size(Definitions.WIDTH_MATRIX, Definitions.HEIGHT_MATRIX);
            m_serialNumbersMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_serialNumbersMatrix.LocalizationKey = "Logex.AddOn.GarritixPrintProductLabelsForm.MatrixSerialNumbers";
            m_serialNumbersMatrix.AffectsFormMode = true;

            m_serialNumbersMatrixSerialNumberColumn = m_serialNumbersMatrix.Columns.Add<SboMatrixEditTextColumn>(
                Definitions.SERIAL_NUMBERS_MATRIX_SERIAL_NUMBER_COLUMN_ID);
            m_serialNumbersMatrixSerialNumberColumn.Title = "Serial Number";
            m_serialNumbersMatrixSerialNumberColumn.Width = Definitions.WIDTH_MATRIX;
            // The matrix cannot be edited. Rows are only added by scanning and removed through the
            // delete menu.
            m_serialNumbersMatrixSerialNumberColumn.Editable = false;

            m_serialNumbersDataTable.Columns.Add(
                Definitions.SERIAL_NUMBERS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID,
                SboDataTableColumnType.Text);

            // With a production order, the product is fixed by the caller. Without one, the user
            // picks it, and the matrix grows by 50 pixels to use the space left empty by the two
            // missing rows.
            if (m_productionOrderDocNumber.HasValue)
            {
                m_productCodeEditText.Enabled = false;
            }
            else
            {
                m_productCodeEditText.Enabled = true;
                m_serialNumbersMatrix.Height += 50;
            }

            // Fills the description from cached item info, read over a direct connection that is
            // opened only for this lookup and disposed right after.
            if(!string.IsNullOrEmpty(m_itemCode))
            {
                m_productCodeEditText.Value = m_itemCode;
                TordeniaItemInfo itemInfo = new TordeniaItemInfo();
                using (TordeniaDbConnection itemConnection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
                {
                    itemInfo = new TordeniaItemAllConnectionsProvider(itemConnection).GetCachedItemInfo(m_itemCode);
                }
                m_productDescEditText.Value = itemInfo.Description;
            }

            // Enables the menu that OnAllMenuEvents handles, so the user can remove the selected
            // serial number row.
            EnableMenu("1293");
            SetActiveControl(m_serialNumberEditText);
        }

        /// <summary>
        /// Swallows Enter in the serial field. If the field has text, it sends the key string
        /// "^{TAB}" through the add-on, and an empty field just keeps focus. The key is cancelled
        /// in both cases.
        /// </summary>
        private void m_serialNumberEditText_KeyDown(object sender, KeyDownEventArgs e)
        {
            if (e.Key == '\r')
            {
                if (!string.IsNullOrEmpty(m_serialNumberEditText.Value))
                {
                    Parent.SendKeys("^{TAB}");
                }

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Acts only after the selection and only when a code came back. The code goes into the
        /// user data source bound to the product code field, and the name goes into the description
        /// box.
        /// </summary>
        private void m_txtProductCode_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction && !string.IsNullOrEmpty(e.SelectedCodeValue))
            {
                m_productUserDataSource.Value = e.SelectedCodeValue;
                m_productDescEditText.Value = e.SelectedNameValue;
            }
        }

        /// <summary>
        /// After validation, an empty product code also clears the description, so the two fields
        /// never show a stale pairing.
        /// </summary>
        private void m_txtProductCode_Validate(object sender, ItemEventArgs e)
        {
            if (!e.BeforeAction && string.IsNullOrEmpty(m_productUserDataSource.Value))
            {
                m_productDescEditText.Value = "";
            }
        }

        /// <summary>
        /// Redirects focus to the serial field once, when some other item gains focus after a scan,
        /// and clears the flag so later focus changes go where the user puts them.
        /// </summary>
        protected override void OnGotFocus(string itemUID, bool beforeAction)
        {
            base.OnGotFocus(itemUID, beforeAction);

            if (m_mustPutFocusOnSerialNumberField && itemUID != Definitions.SERIAL_NUMBER_EDIT_TEXT_ID)
            {
                m_mustPutFocusOnSerialNumberField = false;
                SetActiveControl(m_serialNumberEditText);
            }
        }

        /// <summary>
        /// Pulls focus back to the serial field whenever it is lost while the flag is set. It does
        /// not clear the flag; OnGotFocus does.
        /// </summary>
        private void focuslost(object sender, ItemEventArgs e)
        {
            if (m_mustPutFocusOnSerialNumberField)
            {
                SetActiveControl(m_serialNumberEditText);
            }
        }

        /// <summary>
        /// Handles one scan after validation of a non-empty value. The scan is decoded into a
        /// serial number, rejected if that number is already in the table, and otherwise appended
        /// as a new row. The field is then cleared and the focus flag set so the next scan can
        /// begin.
        /// </summary>
        private void m_serialNumberEditText_Validate(object sender, ItemEventArgs e)
        {
            // Must be not empty
            if (!e.BeforeAction && !string.IsNullOrEmpty(m_serialNumberEditText.Value))
            {
                if (isstarted) return;

                try
                {
                    isstarted = true;
                    if (m_barcodeController != null)
                    {
                        BarcodeContainer barcodeContainer = new BarcodeContainer();

                        // If decoding throws, the error is logged and shown on the status bar, and
                        // the container created above is kept. A row is added only when that
                        // container's SerialNumber is non-empty.
                        try
                        {
                           barcodeContainer = m_barcodeController.GetSerialNumber(m_serialNumberEditText.Value, null);
                        }
                        catch (Exception ex)
                        {
                            s_log.Error("Incorrect barcode: Barcode GetSerialNumber() ", ex);
                            Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.GarritixPrintProductLabelsForm.MSG_IncorrectBarcode",
                                                    SboStatusBarMessageTime.Medium,
                                                    SboStatusBarMessageType.Error);
                        }

                        if(!string.IsNullOrEmpty(barcodeContainer.SerialNumber))
                        {
                            m_serialNumber = barcodeContainer.SerialNumber;

                            bool serialnumberExists = false;
                            // Linear search over the table by value. For example, scanning a
                            // number already in row 2 shows the duplicate message, empties the
                            // field and returns. The finally block still resets the reentry flag.
                            for (int i = 0; i < m_serialNumbersDataTable.Rows.Count; i++)
                            {
                                if (Convert.ToString(m_serialNumbersDataTable.Rows[i]["SerialNumber"]) == m_serialNumber)
                                {
                                    serialnumberExists = true;
                                    Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.GarritixPrintProductLabelsForm.MSG_SerialNumberIsAlreadyAdded",
                                                    SboStatusBarMessageTime.Medium,
                                                    SboStatusBarMessageType.Error);
                                    if (!string.IsNullOrEmpty(m_serialNumberEditText.Value))
                                    {
                                        m_serialNumberEditText.Value = "";
                                    }
                                    m_mustPutFocusOnSerialNumberField = true;
                                    return;
                                }
                            }

                            if (!serialnumberExists)
                            {
                                // The new row's index is Count - 1. With three rows already
                                // present, Add makes the count 4, and the value goes into row 3.
                                m_serialNumbersDataTable.Rows.Add();
                                m_serialNumbersDataTable.SetValue("SerialNumber", m_serialNumbersDataTable.Rows.Count - 1, m_serialNumber);

                                // Binds the column to the table again and reloads the matrix, so
                                // the new row appears. RefreshFormData does the same after a
                                // delete.
                                m_serialNumbersMatrixSerialNumberColumn.BindDataTable(
                                    Definitions.SERIAL_NUMBERS_DATA_TABLE_ID,
                                    Definitions.SERIAL_NUMBERS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID);
                                m_serialNumbersMatrix.LoadFromDataSource();
                                Parent.SetStatusBarMessageLocalized("Logex.AddOn.GarritixPrintProductLabelsForm.MSG_AddedNewSerialNumber",
                                                    SboStatusBarMessageTime.Medium,
                                                    SboStatusBarMessageType.Success);                        
                            }
                        }
                    }

                    // Runs for every handled scan except duplicates, including decode failures and
                    // empty results, so a bad scan is cleared as well.
                    if (!string.IsNullOrEmpty(m_serialNumberEditText.Value))
                    {
                        m_serialNumberEditText.Value = "";
                    }
                    m_mustPutFocusOnSerialNumberField = true;
                }
                finally
                {
                    isstarted = false;
                }
            }
        }

        /// <summary>
        /// Reads every serial number from the table's first column, one per matrix row, then
        /// branches. Without a production order, it needs a product code and opens the item label
        /// report for it. With one, it opens the report tied to the order entry and then saves the
        /// numbers against the order number, line and item code.
        /// </summary>
        private void m_printButton_Click(object sender, SboButtonEventArgs e)
        {
            m_serialNumbers = new Collection<string>();
            for (int rowIdx = 0; rowIdx < m_serialNumbersMatrix.RowCount; rowIdx++)
            {
                m_serialNumbers.Add(m_serialNumbersDataTable.GetValue(0, rowIdx).ToString());
            }

            // On the manual path, the product code field is the source of the item. An empty field
            // stops with a warning, and no report form is opened.
            if (!m_productionOrderDocNumber.HasValue)
            {
                if (!string.IsNullOrEmpty(m_productCodeEditText.Value))
                {
                    m_itemCode = m_productCodeEditText.Value;

                    var frm = new TordeniaSelectReportForm(Parent, null);
                    frm.ReportType = SelectReportType.ItemLabel;
                    frm.SerialNumbers = new System.Collections.Generic.List<string>(m_serialNumbers);
                    frm.SetItemInfo(m_itemCode, null, null, null, null, null, null, null);
                    Parent.AddUserForm(frm);
                }
                else
                {
                    Parent.SetStatusBarMessageLocalized(
                        "Logex.AddOn.Errors.GarritixPrintProductLabelsForm.MSG_SelectAnItemFirst",
                        SboStatusBarMessageTime.Medium, SboStatusBarMessageType.Warning);
                }
            }
            else
            {
                // The report form is opened before the save below runs, so it is already shown
                // even if saving the serial numbers fails.
                var frm = new TordeniaSelectReportForm(Parent, null);
                frm.ReportType = SelectReportType.ItemLabel;
                frm.SerialNumbers = new System.Collections.Generic.List<string>(m_serialNumbers);
                frm.SetItemInfo(m_itemCode, null, null, null, null, null, null, "202", ProductionOrderDocEntry, null, null, null);

                Parent.AddUserForm(frm);

                // The save runs inside a TransactionScope. Complete is reached only if the
                // provider call returns without throwing; otherwise disposing the scope rolls the
                // work back. The cast cannot fail here, because this branch runs only when the
                // order number has a value.
                using (TransactionScope tx = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                    {
                        TordeniaGarritixGeneralProvider garritixGeneralProvider = new TordeniaGarritixGeneralProvider(sboConnection);
                        garritixGeneralProvider.AddUpdateSerialNumbersUDO((int)ProductionOrderDocNumber, Linenum, ItemCode, m_serialNumbers);
                    }
                    tx.Complete();
                }
            }
        }

        /// <summary>
        /// Before the menu action runs, and only when a matrix row is selected, this removes that
        /// row's data table row. The matrix is then reloaded so both stay in step.
        /// </summary>
        protected override void OnAllMenuEvents(MenuEventArgs e)
        {
            base.OnAllMenuEvents(e);

            //Delete
            if (e.MenuUID == "1293" && e.BeforeAction && m_serialNumbersMatrix.GetFirstSelectedMatrixRow() != -1)
            {
                m_serialNumbersDataTable.Rows[m_serialNumbersMatrix.GetFirstSelectedMatrixRow()].Remove();
                RefreshFormData();
            }
        }

        /// <summary>
        /// The matrix shows only what was last loaded, so this binding and reload must follow any
        /// change to the data table.
        /// </summary>
        private void RefreshFormData()
        {
            m_serialNumbersMatrixSerialNumberColumn.BindDataTable(Definitions.SERIAL_NUMBERS_DATA_TABLE_ID,
                                    Definitions.SERIAL_NUMBERS_DATA_TABLE_SERIAL_NUMBER_COLUMN_ID);
            m_serialNumbersMatrix.LoadFromDataSource();
        }
    }
}
