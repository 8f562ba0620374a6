/*
 * Builds a read-only SAP Business One window, in code, that lists sales invoice headers for the
 * entries placed in DocEntries. Initialize sets the window's properties and creates a data table.
 * It then describes a matrix bound to that table and an OK button as XML item actions, localizes
 * them and loads them in one batch. Only after that batch can the matrix control be fetched and
 * filled by LoadFormData, which queries the headers, fills the table and pushes it into the
 * matrix. Failures in LoadFormData are logged and shown on the status bar rather than thrown.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using System.Drawing;
using System.Reflection;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// The form type given here is the same string written as FormType into the XML update action
    /// in Initialize, so both must change together.
    /// </summary>
    [SboFormAttribute(SboFormLoadType.GuiByCode, "TORDENIA_0031")]
    public class TordeniaGeneratedReserveInvoicesForm : SboForm
    {
        /// <summary>
        /// IDs shared by the XML description and the runtime lookups; the matrix column Uids run
        /// from "0" to "6", and the row-number column "V_-1" is declared inline instead.
        /// </summary>
        private static class Defs
        {
            //data tables
            public const string RESERVE_INVOICES_DT_ID = "DT_RES_INV";

            //buttons
            public const string OK_BUTTON_ID = "1";

            //grids
            public const string RESERVE_INVOICES_GRID_ID = "TORDENIA_02";

            //grid columns
            public const string RESERVE_INVOICES_GRID_DOCENTRY_COL_ID = "0";
            public const string RESERVE_INVOICES_GRID_DOCNUM_COL_ID = "1";
            public const string RESERVE_INVOICES_GRID_DATE_COL_ID = "2";
            public const string RESERVE_INVOICES_GRID_CARDCODE_COL_ID = "3";
            public const string RESERVE_INVOICES_GRID_CARDNAME_COL_ID = "4";
            public const string RESERVE_INVOICES_GRID_SHIPTOADDRESS_COL_ID = "5";
            public const string RESERVE_INVOICES_GRID_DOCTOTAL_COL_ID = "6";
        }   
        
        /// <summary>
        /// Resolves to this class, because the static initializer runs inside it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created in Initialize and filled by LoadFormData; the matrix columns reach it through
        /// its ID, not through this reference.
        /// </summary>
        private SboDataTable m_reserveInvoicesDataTable;

        /// <summary>
        /// Stays null until Initialize has loaded the XML batch, so a LoadFormData call made
        /// earlier fails inside its try block and only shows a status bar error.
        /// </summary>
        private SboMatrix m_reserveInvoicesMatrix;

        /// <summary>
        /// Passed unchanged to the header query builder, and read when Initialize ends by calling
        /// LoadFormData.
        /// </summary>
        public IList<int> DocEntries { get; set; }

        public TordeniaGeneratedReserveInvoicesForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            this.DocEntries = null;
        }        

        public override void Initialize()
        {
            base.Initialize();

            this.AutoManaged = false;

            this.Title = "Generated Reserve Invoices";
            this.Size = new Size(500, 300);
            this.Location = new Point(400, 100);
            this.LocalizationKey = "Logex.AddOn.GeneratedReserveInvoicesForm";
            // Read after Size is set so that item geometry follows the client area; with a client
            // area of 480 by 260, the matrix would be 465 wide and 175 high and the button top
            // would be 225.
            Size formSize = ClientSize;

            // The names given here are the ones each matrix column's DataBind refers to, so
            // renaming one means renaming the matching alias below.
            m_reserveInvoicesDataTable = this.DataTables.Add(Defs.RESERVE_INVOICES_DT_ID);
            m_reserveInvoicesDataTable.Columns.Add("DocEntry", SboDataTableColumnType.Integer).Bind("DocEntry");
            m_reserveInvoicesDataTable.Columns.Add("DocNum", SboDataTableColumnType.Integer).Bind("DocNum");
            m_reserveInvoicesDataTable.Columns.Add("DocDate", SboDataTableColumnType.Date).Bind("DocDate");
            m_reserveInvoicesDataTable.Columns.Add("CardCode", SboDataTableColumnType.Text).Bind("CardCode");
            m_reserveInvoicesDataTable.Columns.Add("CardName", SboDataTableColumnType.Text).Bind("CardName");
            m_reserveInvoicesDataTable.Columns.Add("Address2", SboDataTableColumnType.Text).Bind("Address2");
            m_reserveInvoicesDataTable.Columns.Add("DocTotal", SboDataTableColumnType.Price).Bind("DocTotal");
 
            // Root of the XML tree; the nested constructors below attach each action, item and
            // column to it, and nothing reaches the client until WriteUTF16Xml serializes it.
            SboXmlApplication xmlApplication = new SboXmlApplication();
            // The outer action updates the already open form identified by UniqueID, while the
            // inner item action adds items to it.
            SboXmlFormItemAction xmlFormItemAction = new SboXmlFormItemAction(new SboXmlForm(new SboXmlFormAction(xmlApplication)) { Action = { Type = "update" }, FormType = "TORDENIA_0031", Uid = this.UniqueID });
            xmlFormItemAction.Type = "add";
            //ADDING MATRIX START
            SboXmlFormItem item = new SboXmlFormItem(xmlFormItemAction);

            item.Type = (int)BoFormItemTypes.it_MATRIX;
            item.Uid = Defs.RESERVE_INVOICES_GRID_ID;
            item.Left = 10;
            item.Top = 40;
            item.Width = formSize.Width - 15;
            item.Height = formSize.Height - 85;

            SboXmlFormMatrixSpecific specific = new SboXmlFormMatrixSpecific();
            item.Specific = specific;
            SboXmlMatrixColumnAction columnAction = new SboXmlMatrixColumnAction(item, "add");
            // Row-number column, unbound and read-only; like the other columns it joins
            // columnAction through its constructor, so its variable is not used again.
            SboXmlMatrixColumn cIndex = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = "V_-1",
                Editable = 0
            };

            // As a linked button tied to the sales invoice object, this column shows the DocEntry
            // as a link to the invoice.
            SboXmlMatrixColumn cDocEntry = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_LINKED_BUTTON,
                Uid = Defs.RESERVE_INVOICES_GRID_DOCENTRY_COL_ID,
                Title = "",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "DocEntry"),
                Width = 15,
                Editable = 0,
                ExtendedObject = new SboXmlFormExtendedObject(SboObjectType.SalesInvoice, SboObjectType.SalesInvoice)
            };

            SboXmlMatrixColumn cDocNum = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_DOCNUM_COL_ID,
                Title = "DocNum",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "DocNum"),
                Width = 50,
                Editable = 0
            };

            // Binds to the data table's DocDate, the date the header query returns.
            SboXmlMatrixColumn cDate = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_DATE_COL_ID,
                Title = "DocDueDate",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "DocDate"),
                Width = 70,
                Editable = 0
            };

            SboXmlMatrixColumn cCardCode = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_CARDCODE_COL_ID,
                Title = "CardCode",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "CardCode"),
                Width = 80,
                Editable = 0
            };

            SboXmlMatrixColumn cCardName = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_CARDNAME_COL_ID,
                Title = "CardName",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "CardName"),
                Width = 200,
                Editable = 0
            };

            SboXmlMatrixColumn cShipToAddress = new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_SHIPTOADDRESS_COL_ID,
                Title = "ShipToAddress",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "Address2"),
                Width = 400,
                Editable = 0
            };

            SboXmlMatrixColumn cDocTotal= new SboXmlMatrixColumn(columnAction)
            {
                Type = (int)BoFormItemTypes.it_EDIT,
                Uid = Defs.RESERVE_INVOICES_GRID_DOCTOTAL_COL_ID,
                Title = "DocTotal",
                DataBind = new SboXmlDataBind(true, Defs.RESERVE_INVOICES_DT_ID, "DocTotal"),
                Width = 70,
                Editable = 0
            };

            // Localization is applied to the XML item before the batch is loaded, so translated
            // titles are part of what the client receives.
            item.LocalizationKey = "Logex.AddOn.GeneratedReserveInvoicesForm.SalesInvoicesMatrix";

            Parent.ScreenLocalizer.LocalizeObject(item);
            //ADDING MATRIX END
            //ADDING OK BUTTON START
            item = new SboXmlFormItem(xmlFormItemAction);

            item.Type = (int)BoFormItemTypes.it_BUTTON;
            item.Uid = Defs.OK_BUTTON_ID;
            item.Left = 10;
            // The matrix ends at 40 + (Height - 85) = Height - 45, so a top of Height - 35 places
            // the button 10 pixels below it.
            item.Top = formSize.Height - 35;
            item.Width = 90;
            item.Height = 20;
            item.Specific = new SboXmlFormItemSpecific();
            item.Specific.Caption = "OK";
            item.LocalizationKey = "Logex.AddOn.GeneratedReserveInvoicesForm.ButtonOk";
            Parent.ScreenLocalizer.LocalizeObject(item);
            //ADDING OK BUTTON END

            string createReserveInvoiceXml = SboXmlApplication.WriteUTF16Xml(xmlApplication);
            // Sends the matrix and the button in a single batch; the controls exist on the form
            // only after this call returns.
            Parent.LoadBatchActions(createReserveInvoiceXml);

            // Must come after LoadBatchActions, because the matrix item does not exist before the
            // batch is loaded.
            m_reserveInvoicesMatrix = this.Controls.Get<SboMatrix>(Defs.RESERVE_INVOICES_GRID_ID);
            LoadFormData();
        }

        /// <summary>
        /// Can be called again to refresh: it requeries DocEntries into the same data table and
        /// reloads the matrix from it.
        /// </summary>
        public void LoadFormData()
        {
            try
            {
                //execute the query with TordeniaDbConnectionType.Default
                //because with this type of connection
                //the connection has String.Empty Culture Code
                using (TordeniaDbConnection dbConnection =
                    TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                {
                    // The query text depends on the connection's culture info, so it is built
                    // while the connection is open; the connection is disposed once the table has
                    // been filled.
                    string query = SboCommands.GetSalesInvoiceHeaders(DocEntries, dbConnection.DbCultureInfo);
                    m_reserveInvoicesDataTable.ExecuteQuery(query);
                }
                // The matrix does not follow the data table by itself; without this call, the
                // newly queried rows would not be shown.
                m_reserveInvoicesMatrix.LoadFromDataSource();
            }
            catch (Exception ex)
            {
                // The full exception goes to the debug log, while the user sees only its message
                // for a long status bar duration.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, SboStatusBarMessageTime.Long, SboStatusBarMessageType.Error);
            }
        }
    }
}
