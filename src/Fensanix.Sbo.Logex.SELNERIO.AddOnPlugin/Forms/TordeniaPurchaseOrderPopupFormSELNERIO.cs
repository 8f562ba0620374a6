/*
 * Shows the supplier purchase prices for one item in a popup and copies the chosen price row into
 * one line of the parent form's item matrix. Initialize prepares number formats, fetches the
 * controls and the parent line's cells for Row, and then calls LoadFormData. LoadFormData fills
 * the data table from a query, and RefreshFormData binds it to the matrix and colours rows whose
 * validity period does not include today. A double-click or the OK button passes the selected row
 * to GetDataAndSetToParentScreen, which writes to the parent only when the row's supplier equals
 * CardCode. ItemCode, CardCode and Row must be set before Initialize runs, because it loads data
 * and resolves the parent cells straight away.
 */
using System;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Globalization;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using System.Reflection;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    /// <summary>
    /// The form layout comes from the embedded .srf resource named here, under the given form type
    /// ID; every control and column ID in Definitions has to exist in that layout.
    /// </summary>
    [SboForm(SboFormLoadType.XmlFile, "TORDENIA_SELNERIO_1", SBOResourceFileName = @"Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms.Srf.TordeniaPurchaseOrderPopupFormSELNERIO.srf")]
    public class TordeniaPurchaseOrderPopupFormSELNERIO : SboForm
    {
        /// <summary>
        /// Each data table column ID here pairs with one matrix column ID below; RefreshFormData
        /// binds each pair, so adding a column means adding both IDs, a field, a Get call and a
        /// bind.
        /// </summary>
        private static class Definitions
        {
            public const String OK_BUTTON_ID = "1";
            public const String CANCEL_BUTTON_ID = "2";

            public const String PRICES_DATA_TABLE_ID = "TORDENIA_DT_01";

            public const String PRICES_DATA_TABLE_SUPPLIER_CODE_COLUMN_ID = "TORDENIA_DTC_1";
            public const String PRICES_DATA_TABLE_SUPPLIER_NAME_COLUMN_ID = "TORDENIA_DTC_2";
            public const String PRICES_DATA_TABLE_REFERENCE_COLUMN_ID = "TORDENIA_DTC_3";
            public const String PRICES_DATA_TABLE_PERIOD_FROM_COLUMN_ID = "TORDENIA_DTC_4";
            public const String PRICES_DATA_TABLE_PERIOD_UNTIL_COLUMN_ID = "TORDENIA_DTC_5";
            public const String PRICES_DATA_TABLE_QUANTITY_COLUMN_ID = "TORDENIA_DTC_6";
            public const String PRICES_DATA_TABLE_GROSS_PURCHASE_PRICE_COLUMN_ID = "TORDENIA_DTC_7";
            public const String PRICES_DATA_TABLE_DISCOUNT_PERCENTAGE_COLUMN_ID = "TORDENIA_DTC_8";
            public const String PRICES_DATA_TABLE_SURCHARGE_PERCENTAGE_COLUMN_ID = "TORDENIA_DTC_9";
            public const String PRICES_DATA_TABLE_NET_PURCHASE_PRICE_COLUMN_ID = "TORDENIA_DTC_10";
            public const String PRICES_DATA_TABLE_TRANSPORT_PERCENTAGE_COLUMN_ID = "TORDENIA_DTC_11";
            public const String PRICES_DATA_TABLE_EXTRA_COSTS_PERCENTAGE_COLUMN_ID = "TORDENIA_DTC_12";
            public const String PRICES_DATA_TABLE_PURCHASE_PRICE_LINE_COST_COLUMN_ID = "TORDENIA_DTC_13";
            public const String PRICES_DATA_TABLE_DEFAULT_COLUMN_ID = "TORDENIA_DTC_14";
            public const String PRICES_DATA_TABLE_CURRENCY_COLUMN_ID = "TORDENIA_DTC_15";

            public const String PRICES_MATRIX_ID = "TORDENIA_M_001";
            public const String PRICES_MATRIX_SUPPLIER_CODE_COLUMN_ID = "V_1";
            public const String PRICES_MATRIX_SUPPLIER_NAME_COLUMN_ID = "V_10";
            public const String PRICES_MATRIX_REFERENCE_COLUMN_ID = "V_9";
            public const String PRICES_MATRIX_PERIOD_FROM_COLUMN_ID = "V_8";
            public const String PRICES_MATRIX_PERIOD_UNTIL_COLUMN_ID = "V_7";
            public const String PRICES_MATRIX_QUANTITY_COLUMN_ID = "V_6";
            public const String PRICES_MATRIX_GROSS_PURCHASE_PRICE_COLUMN_ID = "V_5";
            public const String PRICES_MATRIX_DISCOUNT_PERCENTAGE_COLUMN_ID = "V_4";
            public const String PRICES_MATRIX_SURCHARGE_PERCENTAGE_COLUMN_ID = "V_14";
            public const String PRICES_MATRIX_NET_PURCHASE_PRICE_COLUMN_ID = "V_13";
            public const String PRICES_MATRIX_TRANSPORT_PERCENTAGE_COLUMN_ID = "V_12";
            public const String PRICES_MATRIX_EXTRA_COSTS_PERCENTAGE_COLUMN_ID = "V_2";
            public const String PRICES_MATRIX_PURCHASE_PRICE_LINE_COST_COLUMN_ID = "V_11";
            public const String PRICES_MATRIX_DEFAULT_COLUMN_ID = "V_0";
			public const String PRICES_MATRIX_CURRENCY_COLUMN_ID = "V_3";

            public const String ITEM_CODE_EDIT_TEXT_ID = "TORDENIA_E_001";
            public const String ITEM_NAME_EDIT_TEXT_ID = "TORDENIA_E_002";
            public const String ITEM_SELNERIO_PRICE_SETTING_ID = "TORDENIA_E_003";

            /// <summary>
            /// These positional indexes go to SetBackColorForCell, while the other lookups use
            /// unique IDs, so they must match where the period columns sit in the .srf layout.
            /// </summary>
            public const Int32 PRICES_MATRIX_PERIOD_FROM_COLUMN_INDEX = 4;
            public const Int32 PRICES_MATRIX_PERIOD_UNTIL_COLUMN_INDEX = 5;

            public const Int32 RIGHT_LOCATION_FOR_LABEL = 420;
            public const Int32 RIGHT_LOCATION_FOR_EDIT = 480;
            public const Int32 LABEL_HEIGHT = 14;
            public const Int32 EDIT_HEIGHT = 14;
            public const Int32 EDIT_WIDTH = 100;
            public const Int32 LABEL_WIDTH = 55;
        }
		/// <summary>
		/// One logger shared by all instances, named after this class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
        private SboButton m_okButton;
        private SboButton m_cancelButton;
        private SboDataTable m_supplierPricesDataTable;
        private SboMatrix m_supplierPricesMatrix;
        private SboMatrixEditTextColumn m_pricesMatrixSupplierCodeColumn;
        private SboMatrixEditTextColumn m_pricesMatrixSupplierNameColumn;
        private SboMatrixEditTextColumn m_pricesMatrixReferenceColumn;
        private SboMatrixEditTextColumn m_pricesMatrixPeriodFromColumn;
        private SboMatrixEditTextColumn m_pricesMatrixPeriodUntilColumn;
        private SboMatrixEditTextColumn m_pricesMatrixQuantityColumn;
        private SboMatrixEditTextColumn m_pricesMatrixGrossPurchasePriceColumn;
        private SboMatrixEditTextColumn m_pricesMatrixDiscountPercentageColumn;
        private SboMatrixEditTextColumn m_pricesMatrixSurchargePercentageColumn;
        private SboMatrixEditTextColumn m_pricesMatrixNetPurchasePriceColumn;
        private SboMatrixEditTextColumn m_pricesMatrixTransportPercentageColumn;
        private SboMatrixEditTextColumn m_pricesMatrixExtraCostsPercentageColumn;
        private SboMatrixEditTextColumn m_pricesMatrixPurchasePriceLineCostColumn;
        private SboMatrixEditTextColumn m_pricesMatrixDefaultColumn;
        private SboMatrixEditTextColumn m_pricesMatrixCurrencyColumn;

        private SboEditText m_itemCodeEditText;
        private SboEditText m_itemNameEditText;
        private SboEditText m_itemSELNERIOPriceSettingEditText;

        /// <summary>
        /// The item code, item name, supplier code and parent row are supplied by the caller
        /// through the public properties below.
        /// </summary>
        private string m_itemCode;
        private string m_itemName;
        private string m_cardCode;
        /// <summary>
        /// Row in the parent item matrix that receives the chosen prices; the parent cells are
        /// fetched for it once, in Initialize.
        /// </summary>
        private int m_row;

        /// <summary>
        /// Compared with each price row's currency to pick which parent line total cell gets the
        /// amount.
        /// </summary>
        private string m_localCurrency;

        /// <summary>
        /// Built in Initialize from 1 and 10 raised to the company's price decimals, for example
        /// 100 when prices have 2 decimals.
        /// </summary>
        private MulDiv m_priceQuantum;

        /// <summary>
        /// Culture for most values written to parent cells; Initialize makes it the same object as
        /// m_fmtProvDb.
        /// </summary>
        private CultureInfo m_fmtProvGui;
        /// <summary>
        /// Database culture, used to parse most numeric matrix cells in
        /// GetDataAndSetToParentScreen.
        /// </summary>
        private CultureInfo m_fmtProvDb;
        /// <summary>
        /// Copy of the add-on language with the company's decimal and thousands separators; used
        /// for gross prices and line totals in the parent matrix.
        /// </summary>
        private CultureInfo m_fmtProvForPricesInMatrix;

        /// <summary>
        /// Cells of the parent line identified by Row; GetDataAndSetToParentScreen writes the
        /// chosen price row into them.
        /// </summary>
        private SboMatrix m_parentItemMatrix;

        private SboEditText m_parentSupplierCode;
        private SboMatrixEditTextCell m_parentQuantityCell;
        private SboMatrixEditTextCell m_parentGrossPriceCell;
        private SboMatrixEditTextCell m_parentDiscountPercentageCell;
        private SboMatrixEditTextCell m_parentSurchargePercentageCell;
        private SboMatrixEditTextCell m_parentNetPriceCell;
        private SboMatrixEditTextCell m_parentLineTotalCell;
        private SboMatrixEditTextCell m_parentLineTotalForeignCurrencyCell;
        private SboMatrixEditTextCell m_parentPriceForPriceForThousandsCell;
        private SboMatrixEditTextCell m_parentTransportCostsCell;
        private SboMatrixEditTextCell m_parentExtraCostsCell;

        /// <summary>
        /// Filled lazily by GetCompanyInfo and kept for the life of the form.
        /// </summary>
        private TordeniaOseCompanyInfo m_companyInfo;

        /// <summary>
        /// Must be set before Initialize; when null, LoadFormData runs no query and the matrix
        /// stays empty.
        /// </summary>
        public String ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
 
        public String ItemName
        {
            get { return m_itemName; }
            set { m_itemName = value; }
        }

        /// <summary>
        /// Must be set before Initialize, since the parent cells are fetched for this row there;
        /// changing it afterwards has no effect on them.
        /// </summary>
        public Int32 Row
        {
            get { return m_row; }
            set { m_row = value; }
        }

        /// <summary>
        /// Passed to the price query and used as the only supplier whose row may be copied back to
        /// the parent.
        /// </summary>
        public String CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        /// <summary>
        /// The parent form is passed on so ParentForm can reach the parent's controls in
        /// Initialize.
        /// </summary>
        public TordeniaPurchaseOrderPopupFormSELNERIO(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            this.Title = "SELNERIO Bestelmogelijkheden";

            this.LocalizationKey = "Garratec.AddOn.TordeniaPurchaseOrderPopupForm.SELNERIO.OrderPosibilities";

			// With PriceDecimals of 3 this becomes MulDiv(1.0, 1000).
			m_priceQuantum = new MulDiv( 1.0, Math.Pow( 10, Parent.CompanyAdminInfo.PriceDecimals ) );

			// The connection is opened only to read its culture and is disposed right away.
			using ( var dbcon = this.Parent.GetOpenDbConnection(typeof( SboConnection ), false) )
			{
				m_fmtProvDb = dbcon.DbCultureInfo;
			}

            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            // This replaces the language clone from the line above, so values written with
            // m_fmtProvGui use the database culture.
            m_fmtProvGui = m_fmtProvDb;

            // The clone keeps Parent.Language unchanged when the separators are replaced; with ','
            // as decimal separator, 0.25 is written as "0,25".
            m_fmtProvForPricesInMatrix = (CultureInfo) Parent.Language.Clone();
		    m_fmtProvForPricesInMatrix.NumberFormat.NumberDecimalSeparator = Parent.CompanyAdminInfo.DecimalSeparator;
            m_fmtProvForPricesInMatrix.NumberFormat.NumberGroupSeparator = Parent.CompanyAdminInfo.ThousandsSeparator;

            //Get controls and add handlers

            m_itemCodeEditText = this.Controls.Get<SboEditText>(Definitions.ITEM_CODE_EDIT_TEXT_ID);
            m_itemNameEditText = this.Controls.Get<SboEditText>(Definitions.ITEM_NAME_EDIT_TEXT_ID);
            m_itemSELNERIOPriceSettingEditText = this.Controls.Get<SboEditText>( Definitions.ITEM_SELNERIO_PRICE_SETTING_ID );

            m_okButton = this.Controls.Get<SboButton>(Definitions.OK_BUTTON_ID);
            m_okButton.Click += new EventHandler<SboButtonEventArgs>(m_okButton_Click);
            // Makes OK the default button, so Enter goes through m_okButton_Click.
            this.DefButton = Definitions.OK_BUTTON_ID;

            m_cancelButton = this.Controls.Get<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Click += new EventHandler<SboButtonEventArgs>(m_cancelButton_Click);

            // Data table that LoadFormData fills and RefreshFormData binds to the matrix columns.
            m_supplierPricesDataTable = this.DataTables.Get(Definitions.PRICES_DATA_TABLE_ID);

            m_supplierPricesMatrix = this.Controls.Get<SboMatrix>(Definitions.PRICES_MATRIX_ID);
            m_supplierPricesMatrix.LinkPressed += m_itemsMatrix_LinkPressed;
            m_supplierPricesMatrix.LocalizationKey = "Garratec.AddOn.TordeniaPurchaseOrderPopupForm.SELNERIO.SupplierMatrix";
            // Single selection means GetNextSelectedMatrixRow in the OK handler returns at most
            // one row.
            m_supplierPricesMatrix.SelectionMode = SboMatrixSelectionMode.Single;
            m_supplierPricesMatrix.AffectsFormMode = true;

            m_supplierPricesMatrix.DoubleClick += m_supplierPricesMatrix_DoubleClick;

            m_pricesMatrixSupplierCodeColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_SUPPLIER_CODE_COLUMN_ID);
            m_pricesMatrixSupplierNameColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_SUPPLIER_NAME_COLUMN_ID);
            m_pricesMatrixReferenceColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_REFERENCE_COLUMN_ID);
            m_pricesMatrixPeriodFromColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_PERIOD_FROM_COLUMN_ID);
            m_pricesMatrixPeriodUntilColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_PERIOD_UNTIL_COLUMN_ID);
            m_pricesMatrixQuantityColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_QUANTITY_COLUMN_ID);
            m_pricesMatrixGrossPurchasePriceColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_GROSS_PURCHASE_PRICE_COLUMN_ID);
            m_pricesMatrixDiscountPercentageColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_DISCOUNT_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixSurchargePercentageColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_SURCHARGE_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixNetPurchasePriceColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_NET_PURCHASE_PRICE_COLUMN_ID);
            m_pricesMatrixTransportPercentageColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_TRANSPORT_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixExtraCostsPercentageColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_EXTRA_COSTS_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixPurchasePriceLineCostColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_PURCHASE_PRICE_LINE_COST_COLUMN_ID);
            m_pricesMatrixDefaultColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_DEFAULT_COLUMN_ID);
            m_pricesMatrixCurrencyColumn = m_supplierPricesMatrix.Columns.Get<SboMatrixEditTextColumn>(Definitions.PRICES_MATRIX_CURRENCY_COLUMN_ID);

            this.DisableMenu("1281");
            this.DisableMenu("1282");

            m_parentSupplierCode = this.ParentForm.Controls.Get<SboEditText>("4");

            m_parentItemMatrix = this.ParentForm.Controls.Get<SboMatrix>("38");
            // The cells are resolved once, for the current Row, and cached in fields for
            // GetDataAndSetToParentScreen.
            m_parentQuantityCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("11", Row);
            m_parentGrossPriceCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("14", Row);
            m_parentDiscountPercentageCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_SELNERIO_DISC", Row);
            m_parentSurchargePercentageCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_SELNERIO_ADDDISC", Row);
            m_parentNetPriceCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("17", Row);
            m_parentPriceForPriceForThousandsCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>( "U_TORDENIA_SELNERIO_PRTH" , Row );
            
            m_parentLineTotalCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("21", Row);
            m_parentLineTotalForeignCurrencyCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>( "23", Row);
            m_parentTransportCostsCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_SELNERIO_TRCO", Row);
            m_parentExtraCostsCell = m_parentItemMatrix.GetCell<SboMatrixEditTextCell>("U_TORDENIA_SELNERIO_EXCO", Row);

            // Read once so each selection only compares strings.
            m_localCurrency = Parent.CompanyAdminInfo.LocalCurrency;

            // Loading comes last because it needs the edit texts, data table and matrix columns
            // fetched above.
            LoadFormData();
        }

        private void m_itemsMatrix_LinkPressed(object sender, SboLinkPressedEventArgs e)
        {
        }

        /// <summary>
        /// A double-click copies the clicked row without pressing OK; the popup closes only when
        /// the copy succeeds, so a wrong-supplier row leaves it open with the error message.
        /// </summary>
        private void m_supplierPricesMatrix_DoubleClick(object sender, SboMatrixEventArgs e)
        {
            var row = e.Row;

            if (GetDataAndSetToParentScreen(row))
            {
                this.Close();
            }
        }

        /// <summary>
        /// OK uses the single selected row; -1 means nothing is selected.
        /// </summary>
        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            var selectedRow = m_supplierPricesMatrix.GetNextSelectedMatrixRow();

            if ( selectedRow != -1 )
            {
                if ( GetDataAndSetToParentScreen( selectedRow ) )
                {
                    this.Close();
                }
                else
                {
                    // Setting Cancel stops the click's default handling after a wrong-supplier
                    // row, so the user can choose again.
                    e.Cancel = true;
                }
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized( "Garratec.AddOn.Errors.SELNERIO.NoLineSelected",
                                                    SboStatusBarMessageTime.Medium,
                                                    SboStatusBarMessageType.Error );
                // Same cancel when no row is selected, after the localized error has been shown.
                e.Cancel = true;
            }

        }

        private void m_cancelButton_Click(object sender, SboButtonEventArgs e)
        {
           
        }

        /// <summary>
        /// Simulates a regular click on the cancel button item, so it goes through the same path as
        /// a user click.
        /// </summary>
        public void CancelForm()
        {
            m_cancelButton.InternalSboItemObject.Click(BoCellClickType.ct_Regular);
        }

        /// <summary>
        /// Builds one data table row per query record and then shows the table. Any exception,
        /// including one from the query or from binding, is logged and shown in the status bar
        /// instead of being thrown.
        /// </summary>
        private Boolean LoadFormData()
        {
            var ret = true;

            try
            {
                using (var conn = Parent.GetOpenDbConnection(typeof(SboConnection), false))
                {
                    // When ItemCode is null no query runs, but RefreshFormData still binds the
                    // empty table.
                    if (ItemCode != null)
                    {
                        // The query is built with the connection's culture, and the record fields
                        // read below must match its column names.
                        var cmd = SboCommands.GetSupplierPricesForItemCode(ItemCode, CardCode, conn.DbCultureInfo);

                        using (var rs = SboRecordsetHelper.RunQuery(s_log, cmd, conn))
                        {
                            while (!rs.EoF)
                            {
                                // The item header fields are written again for every record, so
                                // the last record's values are the ones that stay.
                                m_itemCodeEditText.Value = rs.GetTypedValue<String>("ItemCode");
                                m_itemNameEditText.Value = rs.GetTypedValue<String>("ItemName");
                                m_itemSELNERIOPriceSettingEditText.Value = rs.GetTypedValue<String>( "U_TORDENIA_SELNERIO_PRIC" );

                                // Rows.Add appends a row, so the new row's index is always Count -
                                // 1.
                                m_supplierPricesDataTable.Rows.Add();

                                var rowIndex = m_supplierPricesDataTable.Rows.Count - 1;

                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_SUPPLIER_CODE_COLUMN_ID] = rs.GetTypedValue<String>("CardCode");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_SUPPLIER_NAME_COLUMN_ID] = rs.GetTypedValue<String>("CardName");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_REFERENCE_COLUMN_ID] = rs.GetTypedValue<String>("U_TORDENIA_SELNERIO_ZPCAT");

                                m_pricesMatrixPeriodFromColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_PERIOD_FROM_COLUMN_ID);
                                // The dates are stored as DateTime; RefreshFormData reads them
                                // back as displayed cell text and converts them.
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_PERIOD_FROM_COLUMN_ID] = rs.GetTypedValue<DateTime>("ValidFrom");

                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_PERIOD_UNTIL_COLUMN_ID] = rs.GetTypedValue<DateTime>("ValidTo");
                                
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_QUANTITY_COLUMN_ID] = rs.GetTypedValue<Double>("QtyDiscQuantity");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_DISCOUNT_PERCENTAGE_COLUMN_ID] = rs.GetTypedValue<Double>("QtyDiscDiscount");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_GROSS_PURCHASE_PRICE_COLUMN_ID] = rs.GetTypedValue<Double>("GrossPurchasePrice");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_NET_PURCHASE_PRICE_COLUMN_ID] = rs.GetTypedValue<Double>( "NetPurchasePrice" );
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_SURCHARGE_PERCENTAGE_COLUMN_ID] = rs.GetTypedValue<Double>("QtyDiscCost");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_TRANSPORT_PERCENTAGE_COLUMN_ID] = rs.GetTypedValue<Double>( "Transport" );
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_EXTRA_COSTS_PERCENTAGE_COLUMN_ID] = rs.GetTypedValue<Double>("ExtraCosts");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_PURCHASE_PRICE_LINE_COST_COLUMN_ID] = rs.GetTypedValue<Double>( "LandedCost" );
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_DEFAULT_COLUMN_ID] = rs.GetTypedValue<String>("IsDefault");
                                m_supplierPricesDataTable.Rows[rowIndex][Definitions.PRICES_DATA_TABLE_CURRENCY_COLUMN_ID] = rs.GetTypedValue<String>("Currency");

                                // Without MoveNext the loop would never reach EoF.
                                rs.MoveNext();
                            }
                        }
                    }
                }

                // Runs after the connection is disposed but still inside the try, so binding
                // errors are reported the same way.
                RefreshFormData();
            }
            catch (Exception ex)
            {
                s_log.Error(ex.Message, ex);
                this.Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Medium,
                                                SboStatusBarMessageType.Error);
            }

            return ret;
        }

        /// <summary>
        /// Creates the provider and reads the company info on first call only; later calls return
        /// the cached m_companyInfo.
        /// </summary>
        private TordeniaOseCompanyInfo GetCompanyInfo()
        {
            if (m_companyInfo == null)
            {
                var tordeniaOseCompanyInfoProvider = new TordeniaOseCompanyProvider(this.Parent.SboConnection);
                m_companyInfo = tordeniaOseCompanyInfoProvider.GetCompanyInfo();
            }
            return m_companyInfo;
        }

        /// <summary>
        /// Binds every matrix column to its data table column, copies the table into the matrix
        /// with LoadFromDataSource, and then checks each row's validity period.
        /// </summary>
        private void RefreshFormData()
        {
            m_pricesMatrixSupplierCodeColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_SUPPLIER_CODE_COLUMN_ID);
            m_pricesMatrixSupplierNameColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_SUPPLIER_NAME_COLUMN_ID);
            m_pricesMatrixReferenceColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_REFERENCE_COLUMN_ID);
            m_pricesMatrixPeriodFromColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_PERIOD_FROM_COLUMN_ID);
            m_pricesMatrixPeriodUntilColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_PERIOD_UNTIL_COLUMN_ID);
            m_pricesMatrixQuantityColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_QUANTITY_COLUMN_ID);
            m_pricesMatrixGrossPurchasePriceColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_GROSS_PURCHASE_PRICE_COLUMN_ID);
            m_pricesMatrixDiscountPercentageColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_DISCOUNT_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixSurchargePercentageColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_SURCHARGE_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixNetPurchasePriceColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_NET_PURCHASE_PRICE_COLUMN_ID);
            m_pricesMatrixTransportPercentageColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_TRANSPORT_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixExtraCostsPercentageColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_EXTRA_COSTS_PERCENTAGE_COLUMN_ID);
            m_pricesMatrixPurchasePriceLineCostColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_PURCHASE_PRICE_LINE_COST_COLUMN_ID);
            m_pricesMatrixDefaultColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_DEFAULT_COLUMN_ID);
            m_pricesMatrixCurrencyColumn.BindDataTable(Definitions.PRICES_DATA_TABLE_ID, Definitions.PRICES_DATA_TABLE_CURRENCY_COLUMN_ID); 
            m_supplierPricesMatrix.LoadFromDataSource();

            // Matrix rows are 1-based, so the loop runs from 1 to RowCount inclusive.
            for ( var rowIndex = 1 ; rowIndex <= m_supplierPricesMatrix.RowCount ; rowIndex++ )
            {
                // The displayed cell value is turned into a date and then into the SBO date form
                // used in the comparison below.
                var fromDate = SboHelper.ConvertDateToSboDate( SboHelper.ConvertBoundEditTextValueToDate(
                                                             m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(
                                         m_pricesMatrixPeriodFromColumn.UniqueID, rowIndex ).Value ) );
                var toDate = SboHelper.ConvertDateToSboDate( SboHelper.ConvertBoundEditTextValueToDate(
                                                           m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(
                                         m_pricesMatrixPeriodUntilColumn.UniqueID, rowIndex ).Value ) );

                // A row whose period ends before now or starts after now gets both period cells
                // coloured red; rows still valid keep their colour.
                if ( DateTime.Now > toDate || DateTime.Now < fromDate )
                {
                    m_supplierPricesMatrix.SetBackColorForCell( rowIndex ,
                                                                Definitions.PRICES_MATRIX_PERIOD_FROM_COLUMN_INDEX ,
                                                                System.Drawing.Color.Red );
                    m_supplierPricesMatrix.SetBackColorForCell( rowIndex ,
                                                                Definitions.PRICES_MATRIX_PERIOD_UNTIL_COLUMN_INDEX ,
                                                                System.Drawing.Color.Red );

                }
            }
        }

        /// <summary>
        /// Reads the given matrix row and, when its supplier is CardCode, writes quantity, prices,
        /// percentages, costs and line total into the parent line. Returns false only for a
        /// different supplier; the callers then keep the popup open.
        /// </summary>
        private Boolean GetDataAndSetToParentScreen( Int32 row )
        {
            var ret = true;

            String selectedSupplier = m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixSupplierCodeColumn.UniqueID, row).Value;

            // Double.Parse throws on empty or malformed text, and this method does not catch it,
            // so the exception reaches the calling event handler.
            Double quantity = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixQuantityColumn.UniqueID, row).Value, m_fmtProvDb );
            Double grossPrice = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixGrossPurchasePriceColumn.UniqueID, row).Value, m_fmtProvDb );
            Double discountPercent = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixDiscountPercentageColumn.UniqueID, row).Value, m_fmtProvDb);
            Double surchargePercent = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixSurchargePercentageColumn.UniqueID, row).Value, m_fmtProvDb);
            // The net price is parsed with the invariant culture, which expects '.' as the decimal
            // separator.
            Double netPrice = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixNetPurchasePriceColumn.UniqueID, row).Value, CultureInfo.InvariantCulture);
            Double transportPrice = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixTransportPercentageColumn.UniqueID, row).Value, m_fmtProvDb);
            Double extraCostPrice = Double.Parse(m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>(m_pricesMatrixExtraCostsPercentageColumn.UniqueID, row).Value, m_fmtProvDb);

            var currency = m_supplierPricesMatrix.GetCell<SboMatrixEditTextCell>( m_pricesMatrixCurrencyColumn.UniqueID, row ).Value;

            // Only the supplier passed in CardCode may fill the parent line; any other supplier
            // gets the localized error and no cells change.
            if (selectedSupplier == CardCode)
            {
                // The parent form stays frozen while its cells are written and is released when
                // the block ends.
                using (new SboForm.Freezer(ParentForm))
                {
                    // The item's price setting decides how gross and net prices are scaled; values
                    // other than "1000" and "Stuk" leave the gross price cell untouched and the
                    // net price unscaled.
                    var priceSetting = m_itemSELNERIOPriceSettingEditText.Value;

                    // For "1000" the listed prices are per thousand units: with gross 250 and net
                    // 180, the Price/1000 cell gets 250, the gross cell gets 0.25 and the net
                    // price used below becomes 0.18.
                    if ( priceSetting == "1000" )
                    {
                            netPrice = netPrice / 1000;

                            // The Warn-level lines log the Price/1000 cell and the gross price in
                            // each culture, before and after the write.
                            s_log.WarnFormat("Price/1000 column value = {0}", m_parentPriceForPriceForThousandsCell.Value);

                            s_log.WarnFormat("Gross price value = {0}", grossPrice.ToString(m_fmtProvGui));

                            s_log.WarnFormat("Gross price value (Prices format) = {0}", grossPrice.ToString(m_fmtProvForPricesInMatrix));

                            s_log.WarnFormat("Gross price value (Parent language format) = {0}", grossPrice.ToString((CultureInfo)Parent.Language.Clone()));

                            // The Price/1000 cell gets the full gross price in the database
                            // culture, while the gross cell below gets a thousandth of it with the
                            // company separators.
                            m_parentPriceForPriceForThousandsCell.Value = grossPrice.ToString(m_fmtProvGui);

                            s_log.WarnFormat("Price/1000 column value after set = {0}", m_parentPriceForPriceForThousandsCell.Value);
                            
                            m_parentGrossPriceCell.Value = (grossPrice/1000).ToString( m_fmtProvForPricesInMatrix );
                     }
                     else if ( priceSetting == "Stuk" )
                     {
                            m_parentGrossPriceCell.Value = grossPrice.ToString( m_fmtProvForPricesInMatrix );
                     }
                    
                    
                    // Uses the net price after any scaling; 500 units at 0.18 give a line total of
                    // 90.
                    var lineTotal = ( quantity*netPrice );

                    // Quantity, percentages and costs are written with m_fmtProvGui, which is the
                    // database culture.
                    m_parentQuantityCell.Value = quantity.ToString(m_fmtProvGui);
                    m_parentDiscountPercentageCell.Value = discountPercent.ToString(m_fmtProvGui);
                    m_parentSurchargePercentageCell.Value = surchargePercent.ToString(m_fmtProvGui);
                    m_parentTransportCostsCell.Value = transportPrice.ToString(m_fmtProvGui);
                    m_parentExtraCostsCell.Value = extraCostPrice.ToString(m_fmtProvGui);

                    // Only one total cell is written: the local currency total when the row's
                    // currency is the company's local currency, otherwise the foreign currency
                    // total; the other cell keeps its value.
                    if (m_localCurrency == currency)
                        m_parentLineTotalCell.Value = lineTotal.ToString( m_fmtProvForPricesInMatrix );
                    else
                        m_parentLineTotalForeignCurrencyCell.Value = lineTotal.ToString( m_fmtProvForPricesInMatrix );

                    m_parentQuantityCell.Value = quantity.ToString(m_fmtProvGui);
                }
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Garratec.AddOn.Errors.SELNERIO.IncorrectSupplier",
                                                SboStatusBarMessageTime.Medium,
                                                SboStatusBarMessageType.Error);
                // A false result makes the OK handler cancel the click and keeps the double-click
                // path from closing the form.
                ret = false;
            }

            return ret;
        }
    }

}
