/*
 * Builds a form with four manual export buttons, each of which pushes one kind of data out through
 * a Tordenia provider and reports the outcome. Initialize creates two user data sources, an item
 * choose-from-list and all controls. It lays the buttons out in a column 30 pixels apart and
 * places an input field beside the item and sales delivery buttons. Each click handler opens a
 * connection from the shared connection manager and calls one provider export inside a using
 * block, so the connection is disposed before any UI is shown. A non-null interface monitor is
 * shown as a message box listing its status and lines, while a null one gives a localized status
 * bar message; the item filter and delivery date reach the handlers only through the text fields'
 * current values.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form is built in code by Initialize, so every control, data source and the client size
    /// must be set there.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0034", "TORDENIA_0036")]
    public class TordeniaManualInterfacingForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Item IDs used when adding controls, data sources and the choose-from-list; the binding
        /// calls refer back to the same constants, so changing a value here changes both sides
        /// together.
        /// </summary>
        private struct Defs
        {
            public const string BTN_EXPORT_PURCHASE_ORDERS = "TORDENIA_0001";
            public const string BTN_EXPORT_ITEMS = "TORDENIA_BTN002";
            public const string TXT_EXPORT_ITEMS = "TORDENIA_LBL002";
            public const string BTN_EXPORT_SALES_DELIVERIES = "TORDENIA_0003";
            public const string TXT_SALES_DELIVERY_DATE = "TORDENIA_0005";
            public const string BTN_EXPORT_CYCLECOUNT_REQUEST_FOR_WAL = "TORDENIA_0006";

            public const string ITEM_DS_ID = "TORDENIA_DS002";
            public const string ITEM_CFL_ID = "TORDENIA_L_002";
            public const string USER_DATA_SOURCE_DATE = "TORDENIA_DS003";
            public const string BTN_OK_ID = "1";
        }

        /// <summary>
        /// Backs the item code text field; the choose-from-list handler writes the picked code
        /// here.
        /// </summary>
        private SboUserDataSource m_itemDS;
        private SboButton m_btnExportPurchaseOrders;
        private SboButton m_btnExportItems;
        private SboEditText m_txtExportItems;
        private SboChooseFromList m_itemChooseFromList;
        private SboButton m_btnExportSalesDeliveryNotes;
        private SboEditText m_txtDate;
        private SboButton m_btnExportCycleCountRequestForWAL;
        private SboButton m_btnOk;

        /// <summary>
        /// Overload that takes an explicit form UID; both constructors leave all setup to
        /// Initialize.
        /// </summary>
        public TordeniaManualInterfacingForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // Empty.
        }

        public TordeniaManualInterfacingForm(SboAddOn parent, SboForm parentForm)
            : base(parent, parentForm)
        {
            // Empty.
        }

        public override void Initialize()
        {
            base.Initialize();

            // Must exist before m_txtExportItems is bound to it further down.
            this.m_itemDS = UserDataSources.Add(Defs.ITEM_DS_ID, 50);

            // The list offers Items business objects and must be registered before
            // SetChooseFromList refers to it by ID.
            this.m_itemChooseFromList = ChooseFromLists.Add(Defs.ITEM_CFL_ID, SboBusinessObjectType.Items, false);
            // Restricts the list to records whose InvntItem field equals "Y", so only those item
            // codes can be picked.
            this.m_itemChooseFromList.Conditions.Add("InvntItem", SboConditionOperation.Equal, "Y");

            this.FormMode = SboFormMode.Update;
            this.Title = "Manual interfacing";
            // XLIFF:CONTENT_BEGIN:Logex.AddOn.ManualInterfacing -> _Title_
            this.LocalizationKey = "Logex.AddOn.ManualInterfacing";
            // XLIFF:CONTENT_END:Logex.AddOn.ManualInterfacing

            var buttonTop = 20;

            // Each button takes the current buttonTop and then raises it by 30, so the four
            // buttons sit at tops 20, 50, 80 and 110, and buttonTop ends at 140, which the OK
            // button and the client size build on.
            this.m_btnExportPurchaseOrders = Controls.Add<SboButton>(Defs.BTN_EXPORT_PURCHASE_ORDERS);
            this.m_btnExportPurchaseOrders.Left = 20;
            this.m_btnExportPurchaseOrders.Top = buttonTop;
            buttonTop += 30;
            this.m_btnExportPurchaseOrders.Width = 150;
            this.m_btnExportPurchaseOrders.Height = 20;
            this.m_btnExportPurchaseOrders.Caption = "Export Purchase Orders";
            // XLIFF:CONTENT_BEGIN:Logex.AddOn.ManualInterfacing.BtnExportPurchaseOrders -> _Caption_
            this.m_btnExportPurchaseOrders.LocalizationKey = "Logex.AddOn.ManualInterfacing.BtnExportPurchaseOrders";
            // XLIFF:CONTENT_END:Logex.AddOn.ManualInterfacing.BtnExportPurchaseOrders
            this.m_btnExportPurchaseOrders.Click += this.m_btnExportPurchaseOrders_Click;

            this.m_btnExportItems = Controls.Add<SboButton>(Defs.BTN_EXPORT_ITEMS);
            this.m_btnExportItems.Left = 20;
            this.m_btnExportItems.Top = buttonTop;
            buttonTop += 30;
            this.m_btnExportItems.Width = 150;
            this.m_btnExportItems.Height = 20;
            this.m_btnExportItems.Caption = "Export item(s)";
            // XLIFF:CONTENT_BEGIN:Logex.AddOn.ManualInterfacing.BtnExportItems -> _Caption_
            this.m_btnExportItems.LocalizationKey = "Logex.AddOn.ManualInterfacing.BtnExportItems";
            // XLIFF:CONTENT_END:Logex.AddOn.ManualInterfacing.BtnExportItems
            this.m_btnExportItems.Click += this.m_btnExportItems_Click;

            // Optional item code filter read by the export items handler; a blank value exports
            // with no ItemCode parameter.
            this.m_txtExportItems = Controls.Add<SboEditText>(Defs.TXT_EXPORT_ITEMS);
            this.m_txtExportItems.AffectsFormMode = false;
            // Placed 10 pixels right of its button (20 + 150 + 10 = 180) and 2 pixels lower, so
            // the 16-high field sits centred on the 20-high button; its right edge at 330 fits
            // inside the 350-wide form.
            this.m_txtExportItems.Left = this.m_btnExportItems.Left + this.m_btnExportItems.Width + 10;
            this.m_txtExportItems.Top = this.m_btnExportItems.Top + 2;
            this.m_txtExportItems.Width = 150;
            this.m_txtExportItems.Height = 16;
            this.m_txtExportItems.BindToUserDataSource(Defs.ITEM_DS_ID);
            // Links the field to the choose-from-list so that a picked record supplies its
            // ItemCode column.
            this.m_txtExportItems.SetChooseFromList(Defs.ITEM_CFL_ID, "ItemCode");
            // The handler copies the chosen code into m_itemDS, which is what makes the value
            // appear in this field.
            this.m_txtExportItems.ChooseFromList += this.m_txtExportItems_ChooseFromList;

            this.m_btnExportSalesDeliveryNotes = Controls.Add<SboButton>(Defs.BTN_EXPORT_SALES_DELIVERIES);
            this.m_btnExportSalesDeliveryNotes.Left = 20;
            this.m_btnExportSalesDeliveryNotes.Top = buttonTop;
            buttonTop += 30;
            this.m_btnExportSalesDeliveryNotes.Width = 150;
            this.m_btnExportSalesDeliveryNotes.Height = 20;
            this.m_btnExportSalesDeliveryNotes.Caption = "Export sales deliveries";
            // XLIFF:CONTENT_BEGIN:Logex.AddOn.ManualInterfacing.BtnExportSalesDeliveryNotes -> _Caption_
            this.m_btnExportSalesDeliveryNotes.LocalizationKey = "Logex.AddOn.ManualInterfacing.BtnExportSalesDeliveryNotes";
            // XLIFF:CONTENT_END:Logex.AddOn.ManualInterfacing.BtnExportSalesDeliveryNotes
            this.m_btnExportSalesDeliveryNotes.Click += this.m_btnExportSalesDeliveryNotes_Click;

            this.m_btnExportCycleCountRequestForWAL = Controls.Add<SboButton>(Defs.BTN_EXPORT_CYCLECOUNT_REQUEST_FOR_WAL);
            this.m_btnExportCycleCountRequestForWAL.Left = 20;
            this.m_btnExportCycleCountRequestForWAL.Top = buttonTop;
            buttonTop += 30;
            this.m_btnExportCycleCountRequestForWAL.Width = 150;
            this.m_btnExportCycleCountRequestForWAL.Height = 20;
            this.m_btnExportCycleCountRequestForWAL.Caption = "Demande inventaire WA";
            // XLIFF:CONTENT_BEGIN:Logex.AddOn.ManualInterfacing.BtnExportCycleCountRequestForWal -> _Caption_
            this.m_btnExportCycleCountRequestForWAL.LocalizationKey = "Logex.AddOn.ManualInterfacing.BtnExportCycleCountRequestForWal";
            // XLIFF:CONTENT_END:Logex.AddOn.ManualInterfacing.BtnExportCycleCountRequestForWal
            this.m_btnExportCycleCountRequestForWAL.Click += this.m_btnExportCycleCountRequestForWAL_Click;

            // Date-typed data source backing the sales delivery date field; it has to exist before
            // the bind below.
            var dataSource = this.UserDataSources.Add(Defs.USER_DATA_SOURCE_DATE, SboUserDataSourceDataType.Date);

            this.m_txtDate = Controls.Add<SboEditText>(Defs.TXT_SALES_DELIVERY_DATE);
            this.m_txtDate.AffectsFormMode = false;
            this.m_txtDate.Left = this.m_btnExportSalesDeliveryNotes.Left + this.m_btnExportSalesDeliveryNotes.Width + 10;
            this.m_txtDate.Top = this.m_btnExportSalesDeliveryNotes.Top + 2;
            this.m_txtDate.Width = 150;
            this.m_txtDate.Height = 16;
            this.m_txtDate.BindToUserDataSource(Defs.USER_DATA_SOURCE_DATE);
            this.m_txtDate.Validate += m_txtDate_Validate;
            // Prefills today's date, converted first to the SBO date form and then to the string a
            // bound edit text expects.
            this.m_txtDate.Value = SboHelper.ConvertDateToBoundEditTextValue(DateTime.Now.ConvertDateToSboDate());

            // Added last, at top 140 + 30 = 170, below the four export buttons; no Click handler
            // is attached to it here.
            this.m_btnOk = Controls.Add<SboButton>(Defs.BTN_OK_ID);
            this.m_btnOk.Left = 40;
            this.m_btnOk.Top = buttonTop + 30;
            this.m_btnOk.Width = 80;
            this.m_btnOk.Height = 20;

            this.DefButton = Defs.BTN_OK_ID;
            // Height is buttonTop + 70 = 210, leaving 20 pixels under the OK button, whose bottom
            // is at 190; the width of 350 fits the input fields ending at 330.
            this.ClientSize = new Size(350, buttonTop + 70);
        }

        /// <summary>
        /// Ignores the before-action event; after the pick it writes the selected code into the
        /// data source the text field is bound to, so m_txtExportItems.Value returns it when the
        /// export button is clicked.
        /// </summary>
        private void m_txtExportItems_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (!e.BeforeAction)
            {
                this.m_itemDS.Value = e.SelectedCodeValue;
            }
        }

        /// <summary>
        /// Marks the date field's validation as successful in the before-action phase whenever the
        /// sender is an edit text, so this handler rejects no input; other senders and the
        /// after-action phase are left unchanged.
        /// </summary>
        private static void m_txtDate_Validate(object sender, ItemEventArgs e)
        {
            if (e.BeforeAction && sender is SboEditText)
            {
                e.ActionSucces = true;
            }
        }

        /// <summary>
        /// Exports purchase orders through a provider built on an SBO connection, passing null as
        /// the export argument.
        /// </summary>
        private void m_btnExportPurchaseOrders_Click(object sender, SboButtonEventArgs e)
        {
            TordeniaInterfaceMonitor interfaceMonitor;
            // The connection is disposed when the block ends, so only the returned monitor is used
            // afterwards.
            using (SboConnection sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                TordeniaPurchaseOrderProvider provider = new TordeniaPurchaseOrderProvider(sboConnection);
                interfaceMonitor = provider.ExportOrders(null);
            }

            // A null monitor means the provider returned nothing to report, and the user gets a
            // status bar notice instead of a dialog.
            if (interfaceMonitor != null)
            {
                // Message text is the localized ExportResult prefix, then the monitor's status,
                // then one "Message : ProcessType" row per monitor line, each on a new CRLF line;
                // a monitor with two lines yields three lines of text.
                StringBuilder sb = new StringBuilder();
                sb.Append(LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.ManualInterfacing.Message.ExportResult"));
                sb.Append(interfaceMonitor.InterfaceStatus);

                foreach (TordeniaInterfaceMonitorLine line in interfaceMonitor.Lines)
                {
                    sb.AppendFormat("\r\n{0} : {1}", line.Message, line.ProcessType);
                }

                SboApplicationHelper.ShowMessageBox(this.InternalSboApplicationObject, sb.ToString(), MessageBoxButtons.OK);
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ManualInterfacing.Message.NoOrdersExported", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
            }
        }

        /// <summary>
        /// Follows the same flow as the purchase order export, but uses a direct database
        /// connection and an optional item code filter.
        /// </summary>
        private void m_btnExportItems_Click(object sender, SboButtonEventArgs e)
        {
            // Left empty when the field is blank, so the provider then receives no ItemCode entry
            // at all rather than an empty code.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaDictionary<string, TordeniaParameterValue>(1);
            if (!String.IsNullOrEmpty(this.m_txtExportItems.Value))
            {
                parameters["ItemCode"] = new TordeniaParameterValue("ItemCode", "ItemCode", this.m_txtExportItems.Value);
            }

            TordeniaInterfaceMonitor interfaceMonitor;
            // Unlike the other handlers, this one hands its connection to the provider in the
            // export call rather than through the constructor.
            using (TordeniaDbConnection directConnection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection(false))
            {
                TordeniaItemProvider provider = new TordeniaItemProvider();
                interfaceMonitor = provider.ExportItemMasterData(null, parameters, directConnection);
            }

            if (interfaceMonitor != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.ManualInterfacing.Message.ExportResult"));
                sb.Append(interfaceMonitor.InterfaceStatus);

                foreach (TordeniaInterfaceMonitorLine line in interfaceMonitor.Lines)
                {
                    sb.AppendFormat("\r\n{0} : {1}", line.Message, line.ProcessType);
                }

                SboApplicationHelper.ShowMessageBox(this.InternalSboApplicationObject, sb.ToString(), MessageBoxButtons.OK);
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ManualInterfacing.Message.NoItemsExported", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
            }
        }

        /// <summary>
        /// Exports sales deliveries for the date in m_txtDate, converting the bound string back to
        /// a date at click time, so editing the field changes which date is sent.
        /// </summary>
        private void m_btnExportSalesDeliveryNotes_Click(object sender, SboButtonEventArgs e)
        {
            TordeniaInterfaceMonitor interfaceMonitor;
            using (var sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                TordeniaSalesDeliveryNoteProvider provider = new TordeniaSalesDeliveryNoteProvider(sboConnection);
                interfaceMonitor = provider.ExportAllOrders(null, this.m_txtDate.Value.ConvertBoundEditTextValueToDate());
            }

            if (interfaceMonitor != null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.ManualInterfacing.Message.ExportResult"));
                sb.Append(interfaceMonitor.InterfaceStatus);

                foreach (TordeniaInterfaceMonitorLine line in interfaceMonitor.Lines)
                {
                    sb.AppendFormat("\r\n{0} : {1}", line.Message, line.ProcessType);
                }

                SboApplicationHelper.ShowMessageBox(this.InternalSboApplicationObject, sb.ToString(), MessageBoxButtons.OK);
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ManualInterfacing.Message.NoSalesDeliveriesExported", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
            }
        }

        /// <summary>
        /// Exports cycle count requests through the warehouse automation provider, which receives
        /// the same SBO connection in its constructor and in the call, along with true as the first
        /// argument.
        /// </summary>
        private void m_btnExportCycleCountRequestForWAL_Click(object sender, SboButtonEventArgs e)
        {
            TordeniaInterfaceMonitor interfaceMonitor;
            using (var sboConnection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                var provider = new TordeniaOseWarehouseAutomationProvider(sboConnection);
                interfaceMonitor = provider.ExportCycleCountRequestForWALs(true, sboConnection);
            }

            if (interfaceMonitor != null)
            {
                var sb = new StringBuilder();
                sb.Append(LocalizerHelper.GetMessage(this.Parent.ScreenLocalizer, "Logex.AddOn.ManualInterfacing.Message.ExportResult"));
                sb.Append(interfaceMonitor.InterfaceStatus);

                foreach (TordeniaInterfaceMonitorLine line in interfaceMonitor.Lines)
                {
                    sb.AppendFormat("\r\n{0} : {1}", line.Message, line.ProcessType);
                }

                SboApplicationHelper.ShowMessageBox(this.InternalSboApplicationObject, 
                                                                sb.ToString(), 
                                                                MessageBoxButtons.OK);
            }
            else
            {
                this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.ManualInterfacing.Message.NoSalesDeliveriesExported", SboStatusBarMessageTime.Medium, SboStatusBarMessageType.None);
            }
        }
    }
}
