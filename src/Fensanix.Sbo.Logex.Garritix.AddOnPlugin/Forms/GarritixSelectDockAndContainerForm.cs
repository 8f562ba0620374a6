/*
 * Shows a small dialog where the user picks a receiving dock and a container of the current
 * shipment, then receives that container as one goods receipt document. Initialize builds the
 * controls and fills both combo boxes through FillComboBoxes, which reads the shipment number from
 * the Ds data source, so Ds must be assigned before Initialize runs. The OK button starts
 * ReceiveContainer on a worker task. It checks each container line against the open lines of the
 * reserve invoice held in Ds, builds a DocumentInfo through GetNewLine, adds the document and its
 * serial links in one transaction scope, and can then create put-away orders in a second scope.
 * Pallet replacements collected in oldAndNewSSCC are shown afterwards in GarritixShowSSCCsForm.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Garritix.Data;
using Fensanix.Sbo.Logex.Garritix.Data.Providers;
using SAPbouiCOM;
using SboCommands = Fensanix.Sbo.Logex.Garritix.Data.SboCommands;

namespace Fensanix.Sbo.Logex.Garritix.AddOnPlugin.Forms
{
    /// <summary>
    /// Registers the form under type "GARRITIX_0002" with its layout built in code, so Initialize
    /// has to create every item itself.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "GARRITIX_0002")]
    public class GarritixSelectDockAndContainerForm : SboForm
    {
        /// <summary>
        /// Item and user data source UIDs shared by Initialize and the LinkTo pairings, so each
        /// label and combo box can refer to the other by ID.
        /// </summary>
        private static class Definitions
        {
            public const string DOCK_COMBOBOX_ID = "TORDENIA_2101";
            public const string DOCK_STATIC_TEXT_ID = "TORDENIA_2102";

            public const string DOCK_USER_DATA_SOURCE_ID = "TORDENIA_2103";

            public const string CONTAINER_COMBOBOX_ID = "TORDENIA_2104";
            public const string CONTAINER_STATIC_TEXT_ID = "TORDENIA_2105";

            public const string CONTAINER_USER_DATA_SOURCE_ID = "TORDENIA_2106";

            public const string CONTAINER_EDIT_TEXT_ID = "TORDENIA_2107";

            public const string OK_BUTTON_ID = "TORDENIA_0001";
            /// <summary>
            /// Because the cancel button takes this UID, the platform's built-in behaviour for item
            /// "2" closes the form, and no Click handler is attached to it below.
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2"; // standard SAP B1 code

            /// <summary>
            /// Column offsets and widths in form units for a two-column layout of labels and
            /// inputs.
            /// </summary>
            public static class Sizes
            {
                public const int LEFT_STATIC = 10;
                public const int LEFT_EDIT = 130;
                public const int RIGHT_STATIC = 270;
                public const int RIGHT_EDIT = 375;

                public const int WIDTH_STATIC = 120;
                public const int WIDTH_EDIT = 220;
            }
        }

        /// <summary>
        /// One logger for the whole class, keyed to the declaring type and shared by every
        /// instance.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );

        SboComboBox m_dockComboBox;
        SboComboBox m_containerComboBox;
        SboStaticText m_dockStaticText;
        SboStaticText m_containerStaticText;
        SboButton m_okButton;
        SboButton m_cancelButton;

        /// <summary>
        /// Filled from the selected combo values at the start of each receive and stamped on the
        /// new document as U_ContNo.
        /// </summary>
        string containerNumber;
        /// <summary>
        /// Dock code used as the line storage location, the warehouse lookup key and the put-away
        /// target.
        /// </summary>
        string receiveDock;
        /// <summary>
        /// Set in FillComboBoxes from NumAtCard and reused later to query container lines and to
        /// stamp U_ShipNo, so it depends on FillComboBoxes having run first.
        /// </summary>
        string shipmentNumber;

        #region constants
        /// <summary>
        /// Column names of oldAndNewSSCC. They are public so the form that displays the table can
        /// address the same columns.
        /// </summary>
        public const string NEWSSCCCOLUMN = "NewSSCC";
        public const string OLDSSCCCOLUMN = "OldSSCC";
        public const string LUID = "Luid";
        /// <summary>
        /// Column of the container line query. A value of 2 or more, together with the split
        /// setting, makes GetNewLine put the line on a newly generated pallet.
        /// </summary>
        private const string USED_SSCC_COLUMN = "UsedSSCC";
        #endregion

        /// <summary>
        /// Parent document data source. Row 0 supplies NumAtCard, DocEntry and CardCode, and it
        /// must be set before Initialize because FillComboBoxes reads it there.
        /// </summary>
        private SboDBDataSource ds;
        /// <summary>
        /// Gets or sets forms DBDataSource
        /// </summary>
        public SboDBDataSource Ds
        {
            get { return ds; }
            set { ds = value; }
        }
        
        /// <summary>
        /// Collects one row per replaced mixed pallet: the new SSCC, the old SSCC and the logistic
        /// unit id. It is cleared at the start of each receive and handed to the display form
        /// afterwards.
        /// </summary>
        private System.Data.DataTable oldAndNewSSCC = new System.Data.DataTable();
        
        /// <summary>
        /// All setup happens in Initialize, so Ds can be assigned between construction and
        /// initialization.
        /// </summary>
        public GarritixSelectDockAndContainerForm( SboAddOn parent, string formUID, SboForm parentForm )
            : base( parent, formUID, parentForm )
        {
        }

        // Initialize the layout of the gui
        public override void Initialize()
        {
            // The base form object must exist first, because the mode, size and items below are
            // all set on it.
            base.Initialize();

            ((IForm)InternalSboFormObject).SupportedModes = (int)BoFormMode.fm_UPDATE_MODE;

            // Title and captions below act as defaults, with this key as the prefix under which
            // localized texts are looked up.
            this.LocalizationKey = "Logex.AddOn.GarritixSelectDockAndContainerForm";
            Title = "Select dock and container";

            // Sized for two input rows at y 10 and 25 plus the button row at y 55.
            Size = new Size( 390, 115 );

            // Each combo box stores its selected value in its own 20-character user data source,
            // and SelectedValue later reads it back.
            UserDataSources.Add( Definitions.DOCK_USER_DATA_SOURCE_ID, 20 );
            UserDataSources.Add( Definitions.CONTAINER_USER_DATA_SOURCE_ID, 20 );

            // Dock label in the left column, at x 10 with a width of 120.
            m_dockStaticText = Controls.Add<SboStaticText>(Definitions.DOCK_STATIC_TEXT_ID);
            m_dockStaticText.Location = new Point(10, 10);
            m_dockStaticText.Size = new Size( 120, 14 );
            // Linking the label to the combo box ties the two items together on the form.
            m_dockStaticText.LinkTo = Definitions.DOCK_COMBOBOX_ID;
            m_dockStaticText.Caption = "Dock";
            m_dockStaticText.LocalizationKey = "Logex.AddOn.GarritixSelectDockAndContainerForm.LblDock";

            // Dock combo in the right column. Its values are dock codes and the descriptions are
            // dock names.
            m_dockComboBox = Controls.Add<SboComboBox>(Definitions.DOCK_COMBOBOX_ID);
            m_dockComboBox.Location = new Point(130, 10);
            m_dockComboBox.Size = new Size( 220, 14 );
            m_dockComboBox.LinkTo = Definitions.DOCK_STATIC_TEXT_ID;
            m_dockComboBox.BindToUserDataSource(Definitions.DOCK_USER_DATA_SOURCE_ID);
            // The description is shown to the user, while SelectedValue still returns the code
            // that ReceiveContainer passes on.
            m_dockComboBox.DisplayValidValueDescription = true;

            // Container combo on the second row. It is filled with the containers of the current
            // shipment.
            m_containerComboBox = Controls.Add<SboComboBox>(Definitions.CONTAINER_COMBOBOX_ID);
            m_containerComboBox.Location = new Point( 130, 25 );
            m_containerComboBox.Size = new Size( 220, 14 );
            m_containerComboBox.LinkTo = Definitions.CONTAINER_STATIC_TEXT_ID;
            m_containerComboBox.BindToUserDataSource( Definitions.CONTAINER_USER_DATA_SOURCE_ID );
            m_containerComboBox.DisplayValidValueDescription = true;


            // The container label reuses the m_dockStaticText field. The dock label created
            // earlier stays on the form because it was already added to Controls.
            m_dockStaticText = Controls.Add<SboStaticText>(Definitions.CONTAINER_STATIC_TEXT_ID);
            m_dockStaticText.Location = new Point( 10, 25 );
            m_dockStaticText.Size = new Size( 120, 14 );
            m_dockStaticText.LinkTo = Definitions.CONTAINER_COMBOBOX_ID;
            m_dockStaticText.Caption = "Container";
            m_dockStaticText.LocalizationKey = "Logex.AddOn.GarritixSelectDockAndContainerForm.LblContainerCode";

            // Buttons
            m_okButton = Controls.Add<SboButton>(Definitions.OK_BUTTON_ID);
            // OK and Cancel sit side by side on the bottom row, 65 units wide with a 5-unit gap.
            m_okButton.Location = new Point( 10, 55 );
            m_okButton.Size = new Size( 65, 19 );
            m_okButton.Caption = "OK";
            // The only wired event. It starts the whole receiving process.
            m_okButton.Click += m_okButton_Click;
            m_okButton.LocalizationKey = "Logex.AddOn.GarritixSelectDockAndContainerForm.BtnOk";

            // Cancel gets no handler, since the platform handles UID "2".
            m_cancelButton = Controls.Add<SboButton>(Definitions.CANCEL_BUTTON_ID);
            m_cancelButton.Location = new Point( 80, 55 );
            m_cancelButton.Size = new Size(65, 19);
            m_cancelButton.Caption = "Cancel";
            m_cancelButton.LocalizationKey = "Logex.AddOn.GarritixSelectDockAndContainerForm.BtnCancel";

            // Needs both combo boxes created and Ds set, because it reads NumAtCard and queries
            // the database.
            FillComboBoxes();

            // Column order must match the object array added in GetNewLine: new SSCC, old SSCC,
            // then logistic unit id.
            oldAndNewSSCC.Columns.Add(NEWSSCCCOLUMN);
            oldAndNewSSCC.Columns.Add(OLDSSCCCOLUMN);
            oldAndNewSSCC.Columns.Add(LUID);
        }

        /// <summary>
        /// Reloads both lists from the database. Each list is cleared first, so calling it again
        /// replaces the entries instead of appending to them.
        /// </summary>
        private void FillComboBoxes()
        {
            // Dock
            m_dockComboBox.ValidValues.Clear();
            // Each query opens its own connection and disposes it, together with the recordset,
            // when its using block ends.
            using (var conn = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            using (var docks = new TordeniaGarritixGeneralProvider(conn).GetAllDocks())
            {
                // Walks the dock recordset to the end, adding each Code with its Name as the
                // description.
                while (!docks.EoF)
                {
                    m_dockComboBox.ValidValues.Add(docks.Code, docks.Name);
                    docks.MoveNext();
                }
            }

            // Row 0 of Ds is the header. Convert.ToString turns a null value into an empty string,
            // which is then passed as the shipment filter.
            shipmentNumber = Convert.ToString(this.ds.GetValue("NumAtCard", 0));
            m_containerComboBox.ValidValues.Clear();

            // A second connection is opened for the container query, restricted to this shipment.
            using (var conn = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
            using (var containers = new TordeniaGarritixGeneralProvider(conn).GetAllContainers(shipmentNumber, true))
            {
                while (!containers.EoF)
                {
                    // Container codes have no separate name, so the code is also the description.
                    m_containerComboBox.ValidValues.Add(containers.ContainerCode, containers.ContainerCode);
                    containers.MoveNext();
                }
            }
        }

        private void m_containerEditText_Validate(object sender, ItemEventArgs e)
        {
        }

        private void m_containerEditText_KeyDown(object sender, KeyDownEventArgs e)
        {
        }

        /// <summary>
        /// Runs the receive on a thread-pool task so the UI event returns at once. The task is not
        /// awaited, so ReceiveContainer must handle its own exceptions, which its outer catch does.
        /// </summary>
        private void m_okButton_Click(object sender, SboButtonEventArgs e)
        {
            Task.Run(() => { ReceiveContainer(); });
        }

        /// <summary>
        /// Drives the full receive. It reads configuration, then checks reserve invoice lines (step
        /// 1) and collects container lines (step 2) into bo. It adds the goods receipt and serial
        /// links in one scope (step 3) and optionally creates put-away orders (step 4). The inner
        /// try logs and rethrows, and the outer catch reports the message in the status bar.
        /// </summary>
        private void ReceiveContainer()
        {
            try
            {
                Parent?.SetStatusBarMessage("Receiving Container started");
                // Clears rows from a previous failed attempt, so the display form shows only
                // pallets from this run.
                oldAndNewSSCC.Rows.Clear();

                // Selected values are read once here. The rest of the run uses the fields, not the
                // controls.
                containerNumber = m_containerComboBox.SelectedValue;
                receiveDock = m_dockComboBox.SelectedValue;

                // Reassigned for every serial-managed line in the loop below.
                TordeniaDictionary<string, SerialNumberDetails> listOfSerialNumbers = null;
                // Distinct item codes of the container, used to load item info into the provider
                // cache in one call.
                var itemCodesCached = new Collection<string>();
                int? logisticUnitId;
                var newSSCCs = new TordeniaDictionary<string, string>();
                var oldSSCCs = new Collection<string>();
                bool containerReceptionSplitMixedPallets, createPutAwayOrdersForContainerReception;

                // Both settings are read on the default connection before any transaction starts,
                // and they stay fixed for the rest of this receive.
                using (var conn = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    var garritixGeneralProvider = new TordeniaGarritixGeneralProvider(conn);
                    containerReceptionSplitMixedPallets = garritixGeneralProvider.Config_ContainerReceptionSplitMixedPallets();
                    createPutAwayOrdersForContainerReception = garritixGeneralProvider.Config_CreatePutAwayOrdersForContainerReception();
                }

                // Failures from here are logged as goods receipt errors, then rethrown to the
                // outer handler for the status message.
                try
                {
                    // Header plus lines of the goods receipt to be created. GetNewLine appends to
                    // its DocumentLines.
                    var bo = new DocumentInfo();

                    // If either dock or container is empty, only a warning is shown and the form
                    // stays open.
                    if (!String.IsNullOrEmpty(containerNumber) && !String.IsNullOrEmpty(receiveDock))
                    {
                        // The parent document's DocEntry becomes BaseEntry on every generated
                        // line.
                        int reserveInvoiceDocEntry = Convert.ToInt32(ds.GetValue("DocEntry", 0));
                        string cardCode = Convert.ToString(ds.GetValue("CardCode", 0));

                        // Create AP Delivery
                        TordeniaItemInfo itemInfo = null;

                        TordeniaDictionary<string, double> availableQuantities = new TordeniaDictionary<string, double>();
                        TordeniaDictionary<string, int> availableLineNum = new TordeniaDictionary<string, int>();

                        int newPurchaseDeliveryNoteId;
                        // Document creation and serial link records share this scope. Complete is
                        // reached only after every step inside succeeds.
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (var conn = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                            {
                                var serialNumberProv = new TordeniaSerialNumberProvider(conn);
                                var allItemProv = new TordeniaItemAllConnectionsProvider(conn);
                                var serialNumberLinkToDocumentProv = new TordeniaSerialNumberLinkToDocumentProvider(conn);
                                var oseProv = new TordeniaOseProvider(conn);
                                var logUnitProv = new TordeniaLogisticUnitIDProvider(conn);
                                var ssccProv = new TordeniaSSCCProvider(conn);
                                // Looked up once by dock code. It supplies the warehouse code set
                                // on each line and the internal warehouse code used when serials
                                // are created.
                                var whsInfo = oseProv.GetTordeniaWarehouseInfo(receiveDock);
                                var purchProv = new TordeniaPurchaseDeliveryNoteProvider(conn);

                                var sql = SboCommands.GetQueryGetReserveInvoiceLines( reserveInvoiceDocEntry );
                            
                                using (ISboRecordset reserveInvoiceLines = SboRecordsetHelper.RunQuery( s_log, sql, conn ))
                                {
                                    // Total row count, used only for the "n/total" progress text.
                                    int maxCnt = reserveInvoiceLines.RecordCount;
                                    int cnt = 0;
                                    while ( !reserveInvoiceLines.EoF )
                                    {
                                        // The pre-increment makes the counter 1-based, so the
                                        // first row shows as 1 out of the total.
                                        Parent?.SetStatusBarMessage( $"Receiving Container - Step 1 - Collecting data from A/P Reserve Invoice lines - {++cnt}/{maxCnt}" );

                                        int baseEntry = reserveInvoiceLines.GetTypedValue<int>( "BaseEntry" );
                                        int baseLine = reserveInvoiceLines.GetTypedValue<int>( "BaseLine" );
                                        int lineNum = reserveInvoiceLines.GetTypedValue<int>( "LineNum" );
                                        // Open quantity of the invoice line. Container lines are
                                        // later checked against it.
                                        double openQty = reserveInvoiceLines.GetTypedValue<double>( "OpenQty" );

                                        string key = baseEntry.ToString() + "|" + baseLine.ToString();

                                        if ( !availableQuantities.ContainsKey( key ) )
                                        {
                                            availableQuantities.Add( key, openQty );
                                        }

                                        if ( !availableLineNum.ContainsKey( key ) )
                                        {
                                            availableLineNum.Add( key, lineNum );
                                        }

                                        reserveInvoiceLines.MoveNext();
                                    }
                                }

                                // Fetches the lines of the chosen container within the current
                                // shipment, formatted with the connection's culture.
                                sql = SboCommands.GetQueryGetContainerLines( containerNumber, shipmentNumber, conn.DbCultureInfo );

                                using (ISboRecordset containerLinesRS = SboRecordsetHelper.RunQuery( s_log, sql, conn ))
                                {
                                    // First pass: collects the distinct item codes so item info
                                    // can be loaded in one batch before the per-line lookups.
                                    while ( !containerLinesRS.EoF )
                                    {
                                        string itemCode = containerLinesRS.GetTypedValue<string>("U_ItemCode");
                                        if ( !itemCodesCached.Contains( itemCode ) )
                                        {
                                            itemCodesCached.Add( itemCode );
                                        }

                                        containerLinesRS.MoveNext();
                                    }

                                    // Fills the provider's cache so GetCachedItemInfo below can
                                    // serve each line.
                                    allItemProv.GetCachedItemInfoInDictionary( itemCodesCached );

                                    // Rewinds the same recordset for the second pass, which builds
                                    // the document lines.
                                    containerLinesRS.MoveFirst();

                                    // The goods receipt goes to the same business partner as the
                                    // reserve invoice.
                                    bo.CardCode = cardCode;

                                    int maxCnt = containerLinesRS.RecordCount;
                                    int cnt = 0;
                                    while ( !containerLinesRS.EoF )
                                    {
                                        Parent?.SetStatusBarMessage( $"Receiving Container - Step 2 - Collecting Data from Container lines - {++cnt}/{maxCnt}");

                                        int docEntry = containerLinesRS.GetTypedValue<int>( "DocEntry" );
                                        int lineId = containerLinesRS.GetTypedValue<int>( "LineId" );
                                        string itemCode = containerLinesRS.GetTypedValue<string>( "U_ItemCode" );
                                        double quantity = containerLinesRS.GetTypedValue<double>( "U_Quantity" );
                                        string label = containerLinesRS.GetTypedValue<string>( "U_HU" );
                                        double? HUQty = containerLinesRS.GetTypedValue<double?>( "U_HUQty" );
                                        double unitprice = containerLinesRS.GetTypedValue<double>( "U_UnitPri" );
                                        string currency = containerLinesRS.GetTypedValue<string>( "U_Currency" );
                                        int purchDeliveryDocEntry = containerLinesRS.GetTypedValue<int>( "PoDocEntry" );
                                        int purchDeliveryLine = containerLinesRS.GetTypedValue<int>( "U_PoLine" );
                                        int usedSSCC = containerLinesRS.GetTypedValue<int>( USED_SSCC_COLUMN );

                                        // A handling unit quantity overrides the line quantity.
                                        // For example, U_Quantity 50 with U_HUQty 20 receives 20.
                                        if ( HUQty != null )
                                        {
                                            quantity = (double)HUQty;
                                        }

                                        // Built the same way as the keys in step 1, so a container
                                        // line matches the invoice line that refers to the same
                                        // purchase order line.
                                        string key = purchDeliveryDocEntry.ToString() + "|" + purchDeliveryLine.ToString();

                                        // A container line without a matching invoice line aborts
                                        // the whole receipt before anything is added.
                                        if ( !availableQuantities.TryGetValue( key, out var lineAvailableQuantity ) || !availableLineNum.TryGetValue( key, out var lineAvailableLineNum ) )
                                        {
                                            throw new Exception( $"The reserve invoice does not contain purchase order line - DocEntry: {purchDeliveryDocEntry}, Line: {purchDeliveryLine}");
                                        }

                                        // For example, an open quantity of 100 against a needed
                                        // 120 throws and reports both numbers.
                                        if ( lineAvailableQuantity < quantity )
                                        {
                                            throw new Exception( $"The reserve invoice does not contain sufficient quantity of purchase order line - DocEntry: {purchDeliveryDocEntry}, Line: {purchDeliveryLine}, Needed quantity: {quantity}, Found quantity: {lineAvailableQuantity}" );
                                        }

                                        itemInfo = allItemProv.GetCachedItemInfo( itemCode );


                                        // Appends a new line to bo and chooses its logistic unit.
                                        // Passing true lets a split pallet be recorded in
                                        // oldAndNewSSCC.
                                        DocumentLineInfo line = GetNewLine( true, newSSCCs, oldSSCCs, containerReceptionSplitMixedPallets, bo, reserveInvoiceDocEntry, logUnitProv, ssccProv, whsInfo, label, itemCode, quantity,
                                                                  usedSSCC, lineAvailableLineNum, allItemProv, cardCode, itemInfo, out logisticUnitId ); 

                                        // The first batch number goes on the line just created.
                                        // Every further batch adds another line with the same
                                        // item, quantity and pallet logic, passing false so no
                                        // second SSCC row is recorded. For example, batches A, B
                                        // and C produce three lines.
                                        if ( itemInfo.HasBatchnumber )
                                        {
                                            //Handle batch
                                            sql = SboCommands.GetQueryGetBatchNumbers( docEntry, lineId, conn.DbCultureInfo );

                                            using (var batchNumbersRS = SboRecordsetHelper.RunQuery( s_log, sql, conn ))
                                            {
                                                while ( !batchNumbersRS.EoF )
                                                {
                                                    var batchNumber = batchNumbersRS.GetTypedValue<string>( "U_BatchNo" );
                                                    line.BatchNumber1 = batchNumber;
                                                    batchNumbersRS.MoveNext();

                                                    if ( !batchNumbersRS.EoF )
                                                    {
                                                        line = GetNewLine( false, newSSCCs, oldSSCCs, containerReceptionSplitMixedPallets, bo, reserveInvoiceDocEntry, logUnitProv, ssccProv, whsInfo, label, itemCode, quantity,
                                                                                  usedSSCC, lineAvailableLineNum, allItemProv, cardCode, itemInfo, out logisticUnitId ); 
                                                    }
                                                }
                                            }
                                        }

                                        // Serials are attached only for items whose serials are
                                        // managed on every transaction. Other items skip this
                                        // block.
                                        if ( itemInfo.HasSAPSerialNumber && itemInfo.ManageMethod == SboItemManageMethod.OnEveryTransaction )
                                        {
                                            //Handle serials
                                            var serialList = new Collection<string>();
                                            line.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();

                                            sql = SboCommands.GetQueryGetSerialNumbers( docEntry, lineId, conn.DbCultureInfo );

                                            using (var serialRS = SboRecordsetHelper.RunQuery( s_log, sql, conn ))
                                            {
                                                while ( !serialRS.EoF )
                                                {
                                                    var serialNumber = serialRS.GetTypedValue<string>( "U_SerialNo" );
                                                    serialList.Add( serialNumber );
                                                    serialRS.MoveNext();
                                                }
                                            }

                                            // Gets or creates the serial keys for these serial
                                            // codes in the dock's internal warehouse, using the
                                            // logistic unit id of the last line generated for this
                                            // container line.
                                            listOfSerialNumbers = serialNumberProv.GetCreateSerialNumberKeyList(
                                                itemCode,
                                                serialList,
                                                null,
                                                true,
                                                true,
                                                logisticUnitId,
                                                whsInfo.TordeniaWarehouseCode,
                                                null );

                                            // If no list comes back, the line keeps the empty
                                            // dictionary created above.
                                            if(listOfSerialNumbers != null)
                                            {
                                                var count = 0.0;
                                                var processed = new Collection<string>();
                                                line.ListOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();

                                                // Assigns serials in key order until the count
                                                // reaches the line's InventoryQuantity. For example,
                                                // 8 serials against a quantity of 5 assigns the
                                                // first 5. The check comes after the add, so at
                                                // least one serial is assigned.
                                                foreach (var serialCode in listOfSerialNumbers.Keys)
                                                {
                                                    processed.Add(serialCode);
                                                    line.ListOfSerialNumbers.Add(serialCode, listOfSerialNumbers[serialCode]);
                                                    count++;

                                                    if (count >= line.InventoryQuantity)
                                                    {
                                                        break;
                                                    }
                                                }

                                                // Assigned keys are removed only after the loop,
                                                // because removing them while enumerating the
                                                // dictionary would throw.
                                                foreach (var serialCode in processed)
                                                {
                                                    listOfSerialNumbers.Remove(serialCode);
                                                }
                                            }
                                        }

                                        containerLinesRS.MoveNext();
                                    }

                                    // Create Purchase Delivery
                                    var purchaseDeliveryNote = purchProv.GetNewBO();
                                    try
                                    {
                                        Parent?.SetStatusBarMessage( "Receiving Container - Step 3 - Creating Goods Receipt PO - Please wait...");

                                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumbersAssigned;
                                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> qualityInspectionAssigned;
                                        // Reads from the cache filled in step 2, so no further
                                        // item queries are needed here.
                                        TordeniaDictionary<string, TordeniaItemInfo> itemInfoDict = allItemProv.GetCachedItemInfoInDictionary(itemCodesCached);
                                        // Copies bo into the business object. The serial numbers
                                        // assigned per base line come back through
                                        // serialNumbersAssigned.
                                        DocumentInfoHelper.ConvertDocumentInfoToNewBO(bo, purchaseDeliveryNote, purchProv,
                                            itemInfoDict, out serialNumbersAssigned, out qualityInspectionAssigned);


                                        // Links the receipt to the shipment and container it came
                                        // from.
                                        purchaseDeliveryNote["U_ShipNo"] = shipmentNumber;
                                        purchaseDeliveryNote["U_ContNo"] = containerNumber;

                                        // The add result is converted to the new document's
                                        // integer key, which the serial links and the put-away
                                        // step use.
                                        newPurchaseDeliveryNoteId = Convert.ToInt32(purchProv.AddBO(purchaseDeliveryNote));

                                        // Writes one link record per assigned serial and base
                                        // line, and collects each serial code once into
                                        // serialCodes.
                                        if (serialNumbersAssigned != null && serialNumbersAssigned.Count > 0)
                                        {
                                            var serialCodes = new Collection<string>();
                                            foreach (var baseLine in serialNumbersAssigned.Keys)
                                            {
                                                foreach (var serNum in serialNumbersAssigned[baseLine].Keys)
                                                {
                                                    using (var serialNumberLinkToDocument =
                                                        serialNumberLinkToDocumentProv.GetNewBO())
                                                    {
                                                        serialNumberLinkToDocument.BaseEntry = newPurchaseDeliveryNoteId;
                                                        serialNumberLinkToDocument.BaseLine = baseLine;
                                                        // Same type code as the DocumentRef below, so links
                                                        // and notification point at the same new document.
                                                        serialNumberLinkToDocument.BaseType = "20";
                                                        serialNumberLinkToDocument.SerialKey =
                                                            serialNumbersAssigned[baseLine][serNum].TordeniaInternalKey;
                                                        serialNumberLinkToDocumentProv.AddBO(serialNumberLinkToDocument);

                                                        if (!serialCodes.Contains(serNum))
                                                        {
                                                            serialCodes.Add(serNum);
                                                        }
                                                    }
                                                }
                                            }

                                            {
                                                var serialDocument =
                                                    new DocumentRef("20", newPurchaseDeliveryNoteId);
                                                // Reports every distinct serial code against the new
                                                // document in a single call.
                                                serialNumberProv.SerialNumbersAdded(serialCodes, serialDocument);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (purchaseDeliveryNote != null)
                                            purchaseDeliveryNote.Dispose();
                                    }
                                }
                            }

                            // Reached only when the receipt and all serial links were added
                            // without an exception.
                            scope.Complete();
                        }

                        // Runs in its own scope after the receipt scope has completed. A failure
                        // here shows an error and leaves the form open, while the goods receipt
                        // from step 3 stays in place.
                        if ( createPutAwayOrdersForContainerReception )
                        {
                            //Create PutAway Orders For Container Reception
                            Parent?.SetStatusBarMessage( "Receiving Container - Step 4 - Create PutAway Orders" );
                            using (var scope2 = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                using (var conn = Fensanix.Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                                {
                                    // Creates put-away orders for the new receipt, targeting the
                                    // dock chosen for this receive.
                                    ExecuteGeneratePutAwayOrder( conn, newPurchaseDeliveryNoteId, receiveDock );
                                }
                                scope2.Complete();
                            }
                        }

                        // Success is reported before any SSCC display, and only after both scopes
                        // have finished.
                        Parent.SetStatusBarMessageLocalized( "Logex.AddOn.Errors.MSG_GoodsReceiptPOAdded", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Success );
                        // The SSCC form opens only when at least one mixed pallet was split during
                        // this run.
                        if ( oldAndNewSSCC != null && oldAndNewSSCC.Rows != null && oldAndNewSSCC.Rows.Count > 0 )
                        {
                            var showNewSSCCsForm = new GarritixShowSSCCsForm( this.Parent, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), this );
                            showNewSSCCsForm.OldAndNewSSCCs = oldAndNewSSCC;
                            this.Parent.AddUserForm( showNewSSCCsForm );
                        }
                        // Closing here is skipped on any exception, so the user can correct the
                        // selection and press OK again.
                        Close(); // close form
                    }
                    else
                    {
                        Parent.SetStatusBarMessageLocalized( "Logex.AddOn.Errors.MSG_NoDockOrContainerSelected", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Warning );
                    }
                }
                catch ( Exception exp )
                {
                    // Logged here with context and again by the outer handler after the rethrow.
                    s_log.Error( "Error when creating goods receipt.", exp );
                    throw;
                }
            }
            catch ( Exception exp )
            {
                // A thread abort is not logged or shown. Every other error goes to the log and the
                // status bar.
                if ( !( exp is ThreadAbortException ) )
                {
                    s_log.Error( exp );
                    Parent?.SetStatusBarMessage( exp.Message, SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error );
                }
            }
        }

        /// <summary>
        /// Creates one document line, adds it to bo, fills item, quantity, location, quality
        /// status, warehouse and reserve invoice references, then picks its logistic unit. Normally
        /// the line's own SSCC is used, and the unit is created if missing. If usedSSCC is 2 or
        /// more and splitting is enabled, a new SSCC is generated per item and old pallet, and
        /// newSSCCs caches it so later lines of the same pair reuse it.
        /// </summary>
        private DocumentLineInfo GetNewLine( bool firstGeneratedLine, Dictionary<string, string> newSSCCs, Collection<string> oldSSCCs, bool containerReceptionSplitMixedPallets, DocumentInfo bo, int reserveInvoiceDocEntry, TordeniaLogisticUnitIDProvider logUnitProv, TordeniaSSCCProvider ssccProv, TordeniaOseWarehouseInfo whsInfo, string SSCC, string itemCode, double quantity, int usedSSCC, int reserveInvoiceLineNumber, TordeniaItemAllConnectionsProvider itemProv, string cardCode, TordeniaItemInfo itemInfo, out int? logisticUnitId )
        {
            var line = new DocumentLineInfo();
            // The line is added first and filled afterwards. Callers keep the returned reference
            // to set batches and serials on it.
            bo.DocumentLines.Add( line );

            // Basix detail
            line.ItemCode = itemCode;
            // One unit per UoM, so Quantity is taken as the inventory count.
            line.QuantityPerUom = 1;
            line.Quantity = quantity;
            line.StorageLocationCode = receiveDock;
            // itemInfo is passed by ref, but it is this method's own parameter, so any replacement
            // stays local to this call.
            line.QualityStatusCode = itemProv.GetQualityStatusCodeReception(itemCode, null, cardCode, ref itemInfo);

            //Az OSE tábla alapján meghatározzuk a raktárkódot
            line.WarehouseCode = whsInfo.SboWarehouseCode;

            // Every line points back to the reserve invoice line found for its purchase order
            // line.
            line.BaseType = SboLinkDocumentType.PurchaseInvoice;
            line.BaseEntry = reserveInvoiceDocEntry;
            line.BaseLine = reserveInvoiceLineNumber;

            // A sorhoz tartozó raklap lesz létezőből, vagy újból generált...?
            if ( usedSSCC < 2 || !containerReceptionSplitMixedPallets )
            {
                // Raklap létező raklapból
                logisticUnitId = logUnitProv.GetLUIDBySSCC( SSCC );

                // A pallet whose SSCC is unknown, or whose lookup returns zero or less, gets a new
                // logistic unit id registered for that same SSCC.
                if ( logisticUnitId == null || logisticUnitId <= 0 )
                {
                    logisticUnitId = logUnitProv.NewLogisticUnitID( SSCC );
                }
            }
            else
            {
                // Új raklapok generálása, ahol eddig vegyes raklapok voltak
                string newSSCC = null;

                // The cache key is item code plus old SSCC. For example, items A and B on pallet X
                // give "A|X" and "B|X", so each item of a mixed pallet gets its own new pallet.
                if ( !newSSCCs.Keys.Contains( itemCode + "|" + SSCC ) )
                {
                    // Registers a freshly generated SSCC together with the old one, then reads
                    // back the SSCC actually stored for that id.
                    logisticUnitId = logUnitProv.NewLogisticUnitID( ssccProv.GetNewSSCC(), SSCC );
                    newSSCC = logUnitProv.GetSSCCByLUID( (int)logisticUnitId );
                    newSSCCs.Add( itemCode + "|" + SSCC, newSSCC );
                }
                else
                {
                    // Later lines of the same item and old pallet reuse the pallet created for the
                    // first one.
                    logisticUnitId = logUnitProv.GetLUIDBySSCC( newSSCCs[itemCode + "|" + SSCC] );
                }

                // Only the first line of a container line records a row. Batch follow-up lines
                // pass false. If the pair was already cached, newSSCC is still null here.
                if ( firstGeneratedLine )
                {
                    oldSSCCs.Add( SSCC );
                    // Values follow the column order set in Initialize: new SSCC, old SSCC, then
                    // logistic unit id.
                    oldAndNewSSCC.Rows.Add( new object[] { newSSCC, SSCC, logisticUnitId } );
                }
            }

            line.LogisticUnitIdentKey = logisticUnitId;
            return line;
        }

        /// <summary>
        /// Generates put-away orders for the goods receipt docEntry with the default priority
        /// sequence, targeting receiveDock. It always returns null, and the caller ignores the
        /// result.
        /// </summary>
        private static object ExecuteGeneratePutAwayOrder(TordeniaDbConnection conn, int docEntry, string receiveDock)
        {
            var moveOrderProvider = new TordeniaMoveOrderProvider(conn);
            var priorityProvider = new TordeniaPriorityProvider(conn);

            #region Create PutAwayOrders

            moveOrderProvider.GeneratePutAwayOrder(
                docEntry,
                priorityProvider.GetDefaultPriority().Sequence,
                null,
                true,
                receiveDock);

            #endregion

            return null;
        }
    }
}
