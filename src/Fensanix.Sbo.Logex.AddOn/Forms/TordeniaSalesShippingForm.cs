/*
 * Builds a read-only view of one sales shipping document at runtime and fills it from the
 * database. Initialize composes an XML batch that adds a header block of label/edit pairs and a
 * lines matrix to this form, and loads it through the add-on. It then fetches the created controls
 * by UID, adds the matrix columns, creates a data table and calls LoadFormData. LoadFormData reads
 * the header fields through a provider and the lines through a query into the data table, which is
 * bound column by column to the matrix. Loading errors are logged and shown in the status bar
 * instead of being thrown.
 */
using System;
using System.Drawing;
using System.Linq;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;

using Fensanix.Foundation.Common;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Modal form whose form type and XML identifier are both "TORDENIA_0024"; the batch XML below uses
    /// the same form type.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0024", "TORDENIA_0024")]
    public class TordeniaSalesShippingForm : SboForm
    {
        /// <summary>
        /// Used only by the catch block in LoadFormData.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Key of the shipping document to show. LoadFormData reads it during Initialize, so it
        /// must be set before Initialize runs; if left at 0, both the header lookup and the lines
        /// query use 0.
        /// </summary>
        public int DocEntry { get; set; }

        /// <summary>
        /// Layout metrics and item UIDs. Each UID must be the same in the XML batch, in
        /// Controls.Get and in the data table bindings.
        /// </summary>
        private struct Defs
        {
            /// <summary>
            /// Offset of a label from the pair's left edge. With left 0, the label starts at 10 and
            /// its edit field at 10 + 100 = 110.
            /// </summary>
            public const int LEFT_STATIC_TEXT = 10;
            public const int WIDTH_STATIC_FIELD = 100;
            public const int WIDTH_EDIT_FIELD = 100;
            public const int HEIGHT_EDIT_FIELD = 14;
            public const int VERTICAL_SPACE_BETWEEN_ITEMS = 15;

            /// <summary>
            /// Shared by DataTables.Add and every BindDataTable call in LoadFormData.
            /// </summary>
            public const string ITEMS_DATA_TABLE_ID = "TORDENIA_0001";

            public const string CUSTOMER_CARD_CODE_STATIC_TEXT_ID = "TORDENIA_0002";
            public const string CUSTOMER_CARD_CODE_LINKED_BUTTON_ID = "TORDENIA_0003";
            public const string CUSTOMER_CARD_CODE_EDIT_TEXT_ID = "TORDENIA_0004";

            public const string CUSTOMER_CARD_NAME_EDIT_TEXT_ID = "TORDENIA_0005";
            public const string CUSTOMER_CARD_NAME_STATIC_TEXT_ID = "TORDENIA_0006";

            public const string DOCENTRY_EDIT_TEXT_ID = "TORDENIA_0019";
            public const string DOCENTRY_STATIC_TEXT_ID = "TORDENIA_0020";

            public const string CREATEDATE_EDIT_TEXT_ID = "TORDENIA_0021";
            public const string CREATEDATE_STATIC_TEXT_ID = "TORDENIA_0022";

            public const string ITEMS_MATRIX_ID = "TORDENIA_0007";
            public const string ITEMS_MATRIX_LINE_NUM_COLUMN_ID = "TORDENIA_0008";
            public const string ITEMS_MATRIX_ITEM_CODE_COLUMN_ID = "TORDENIA_0009";
            public const string ITEMS_MATRIX_DESCRIPTION_COLUMN_ID = "TORDENIA_0010";
            public const string ITEMS_MATRIX_STOR_LOC_CODE_COLUMN_ID = "TORDENIA_0011";
            public const string ITEMS_MATRIX_BEST_BEFORE_COLUMN_ID = "TORDENIA_0012";
            public const string ITEMS_MATRIX_BATCH_NR_1_COLUMN_ID = "TORDENIA_0013";
            public const string ITEMS_MATRIX_BATCH_NR_2_COLUMN_ID = "TORDENIA_0014";
            public const string ITEMS_MATRIX_QUAL_STAT_CODE_COLUMN_ID = "TORDENIA_0015";
            public const string ITEMS_MATRIX_LUID_COLUMN_ID = "TORDENIA_0016";
            public const string ITEMS_MATRIX_QUANTITY_COLUMN_ID = "TORDENIA_0017";
            public const string ITEMS_MATRIX_UOM_COLUMN_ID = "TORDENIA_0018";
            /// <summary>
            /// The Close button uses this UID, and it is also assigned as DefButton.
            /// </summary>
            public const string OK_BUTTON_ID = "1";
        }

        /// <summary>
        /// Created in Initialize and filled in LoadFormData by running the lines query.
        /// </summary>
        private SboDataTable m_itemsDataTable;

        /// <summary>
        /// Assigned from Controls only after the XML batch is loaded, because the items do not
        /// exist before that.
        /// </summary>
        private SboEditText m_customerCardCodeEditText;
        private SboEditText m_customerCardNameEditText;
        private SboEditText m_docEntryEditText;
        private SboEditText m_createDateEditText;

        /// <summary>
        /// The column fields are set up in Initialize and bound to the data table in LoadFormData.
        /// </summary>
        private SboMatrix m_itemsMatrix;
        private SboMatrixEditTextColumn m_itemsMatrix_LineNum;
        private SboMatrixLinkedButtonColumn m_itemsMatrix_ItemCode;
        private SboMatrixEditTextColumn m_itemsMatrix_Description;
        private SboMatrixEditTextColumn m_itemsMatrix_StorLocCode;
        private SboMatrixEditTextColumn m_itemsMatrix_BestBeforeDate;
        private SboMatrixEditTextColumn m_itemsMatrix_BatchNumber1;
        private SboMatrixEditTextColumn m_itemsMatrix_BatchNumber2;
        private SboMatrixEditTextColumn m_itemsMatrix_QualityStatusCode;
        private SboMatrixEditTextColumn m_itemsMatrix_LogUnitIdentKey;
        private SboMatrixEditTextColumn m_itemsMatrix_Quantity;
        private SboMatrixEditTextColumn m_itemsMatrix_Uom;

        public TordeniaSalesShippingForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        { }

        #region IForm implementation

        public override void Initialize()
        {
            base.Initialize();

            // Every position below is derived from this 520 x 400 size, so changing it moves the
            // right-hand fields, the matrix and the button.
            var formSize = new Size(520, 400);

            base.Title = "Sales shipping";
            base.Size = formSize;
            base.Location = new Point(400, 100);
            base.LocalizationKey = "Logex.AddOn.SalesShippingForm";

            SboXmlApplication formXml = new SboXmlApplication();

            // The form action is "update" on this form's UniqueID, so the batch changes the
            // already open form. The item action is then switched to "add", so each item built on
            // it is created.
            var type = new SboXmlFormItemAction(new SboXmlForm(new SboXmlFormAction(formXml))
            {
                Action =
                {
                    Type = "update"
                },
                FormType = "TORDENIA_0024",
                Uid = this.UniqueID
            });

            type.Type = "add";

            // Top of the left column of label/edit pairs.
            int verticalItemPosition = 10;

            // Customer code pair at left 0: label at 10, edit at 110. The table and alias are
            // null, so the field is not data bound; LoadFormData sets its value directly. Enabled
            // = 0 makes it read-only.
            AddStaticTextAndEditField(type, SboControlType.EditText,
                    Defs.CUSTOMER_CARD_CODE_STATIC_TEXT_ID, Defs.CUSTOMER_CARD_CODE_EDIT_TEXT_ID, null, null,
                    0, verticalItemPosition, "Customer", "Logex.AddOn.SalesShippingForm.LblCustomerCode", 0).Enabled =
                0;

            // Next row starts at 10 + 15 = 25.
            verticalItemPosition += Defs.VERTICAL_SPACE_BETWEEN_ITEMS;

            AddStaticTextAndEditField(type, SboControlType.EditText,
                    Defs.CUSTOMER_CARD_NAME_STATIC_TEXT_ID, Defs.CUSTOMER_CARD_NAME_EDIT_TEXT_ID, null, null,
                    0, verticalItemPosition, "Name", "Logex.AddOn.SalesShippingForm.LblCustomerName", 0).Enabled =
                0;

            // Provisional matrix top below the left column: 25 + 15 + 7 = 47.
            int matrixTop = verticalItemPosition + Defs.VERTICAL_SPACE_BETWEEN_ITEMS + 7;

            // The right column starts again at the top. Its left is 520 - 100 - 100 - 30 = 290, so
            // the label sits at 300 and the edit field spans 400 to 500.
            verticalItemPosition = 10;
            var docEntry = AddStaticTextAndEditField(type, SboControlType.EditText,
                Defs.DOCENTRY_STATIC_TEXT_ID, Defs.DOCENTRY_EDIT_TEXT_ID, null, null,
                formSize.Width - Defs.WIDTH_STATIC_FIELD - Defs.WIDTH_EDIT_FIELD - 30,
                verticalItemPosition, "DocEntry", "Logex.AddOn.SalesShippingForm.LblDocEntry", 0);
            // Read-only, like the other header fields.
            docEntry.Enabled = 0;
            verticalItemPosition += Defs.VERTICAL_SPACE_BETWEEN_ITEMS;

            var createDate = AddStaticTextAndEditField(type, SboControlType.EditText,
                Defs.CREATEDATE_STATIC_TEXT_ID, Defs.CREATEDATE_EDIT_TEXT_ID, null, null,
                formSize.Width - Defs.WIDTH_STATIC_FIELD - Defs.WIDTH_EDIT_FIELD - 30,
                verticalItemPosition, "Create date", "Logex.AddOn.SalesShippingForm.LblCreateDate", 0);
            createDate.Enabled = 0;

            // Takes the lower of the two columns' bottoms: max(47, 25 + 15 + 10 = 50) = 50.
            matrixTop = Math.Max(matrixTop, verticalItemPosition + Defs.VERTICAL_SPACE_BETWEEN_ITEMS + 10);

            // With top 50, height is 400 - 65 - 50 = 285 and width 490, so the matrix ends at 335,
            // above the button at 345.
            SboXmlFormItem itemsMatrixItem = new SboXmlFormItem(type)
            {
                Type = (int)SboControlType.Matrix,
                Uid = Defs.ITEMS_MATRIX_ID,
                Left = 10,
                Top = matrixTop,
                Height = formSize.Height - 65 - matrixTop,
                Width = formSize.Width - 30,
                LocalizationKey = "Logex.AddOn.SalesShippingForm.MatrixItems"
            };
            SboXmlFormMatrixSpecific xmlMatrixSpecific = new SboXmlFormMatrixSpecific();
            itemsMatrixItem.Specific = xmlMatrixSpecific;
            // Only the selection mode is set in the XML; the columns are added later through the
            // matrix control.
            xmlMatrixSpecific.SelectionMode = (int)SboMatrixSelectionMode.Auto;

            // Built on the same "add" action. Its top is 400 - 55 = 345 and its caption reads
            // "Close".
            var okButtonItem = new SboXmlFormItem(type)
            {
                Type = (int)SboControlType.Button,
                Uid = Defs.OK_BUTTON_ID,
                Left = 10,
                Top = formSize.Height - 55,
                Height = 19,
                Width = 65,
                Specific = new SboXmlFormItemSpecific()
                {
                    Caption = "Close"
                },
                LocalizationKey = "Logex.AddOn.SalesShippingForm.BtnOk"
            };

            // Everything built above exists only as XML until this call loads it as a batch into
            // the client. All the Controls.Get lookups must come after it.
            string xml = SboXmlApplication.WriteUTF16Xml(formXml);
            Parent.LoadBatchActions(xml);

            m_customerCardCodeEditText = Controls.Get<SboEditText>(Defs.CUSTOMER_CARD_CODE_EDIT_TEXT_ID);
            m_customerCardNameEditText = Controls.Get<SboEditText>(Defs.CUSTOMER_CARD_NAME_EDIT_TEXT_ID);
            m_docEntryEditText = Controls.Get<SboEditText>(Defs.DOCENTRY_EDIT_TEXT_ID);
            m_createDateEditText = Controls.Get<SboEditText>(Defs.CREATEDATE_EDIT_TEXT_ID);

            // Makes the Close button the form's default button.
            DefButton = Defs.OK_BUTTON_ID;

            #region Matrix items

            // The matrix arrives from XML without columns; all eleven are added here, and every
            // one is non-editable.
            m_itemsMatrix = Controls.Get<SboMatrix>(Defs.ITEMS_MATRIX_ID);
            m_itemsMatrix.LocalizationKey = "Logex.AddOn.SalesShippingForm.MatrixItems";

            m_itemsMatrix_LineNum = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_LINE_NUM_COLUMN_ID);
            m_itemsMatrix_LineNum.Title = "#";
            m_itemsMatrix_LineNum.Width = 25;
            m_itemsMatrix_LineNum.Editable = false;
            m_itemsMatrix_LineNum.RightJustified = true;

            // Linked to the Items business object, so each item code gets a link to its item
            // record.
            m_itemsMatrix_ItemCode = m_itemsMatrix.Columns.Add<SboMatrixLinkedButtonColumn>(Defs.ITEMS_MATRIX_ITEM_CODE_COLUMN_ID);
            m_itemsMatrix_ItemCode.Title = "Item Code";
            m_itemsMatrix_ItemCode.Width = 80;
            m_itemsMatrix_ItemCode.Editable = false;
            m_itemsMatrix_ItemCode.LinkedBusinessObject = SboBusinessObjectType.Items;

            m_itemsMatrix_Description = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_DESCRIPTION_COLUMN_ID);
            m_itemsMatrix_Description.Title = "Item Description";
            m_itemsMatrix_Description.Width = 120;
            m_itemsMatrix_Description.Editable = false;

            m_itemsMatrix_StorLocCode = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_STOR_LOC_CODE_COLUMN_ID);
            m_itemsMatrix_StorLocCode.Title = "Stor.loc.code";
            m_itemsMatrix_StorLocCode.Width = 80;
            m_itemsMatrix_StorLocCode.Editable = false;

            m_itemsMatrix_BestBeforeDate = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_BEST_BEFORE_COLUMN_ID);
            m_itemsMatrix_BestBeforeDate.Title = "Best before";
            m_itemsMatrix_BestBeforeDate.Width = 80;
            m_itemsMatrix_BestBeforeDate.Editable = false;

            m_itemsMatrix_BatchNumber1 = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_BATCH_NR_1_COLUMN_ID);
            m_itemsMatrix_BatchNumber1.Title = "Batch nr.1";
            m_itemsMatrix_BatchNumber1.Width = 80;
            m_itemsMatrix_BatchNumber1.Editable = false;

            m_itemsMatrix_BatchNumber2 = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_BATCH_NR_2_COLUMN_ID);
            m_itemsMatrix_BatchNumber2.Title = "Batch nr.2";
            m_itemsMatrix_BatchNumber2.Width = 80;
            m_itemsMatrix_BatchNumber2.Editable = false;

            m_itemsMatrix_QualityStatusCode = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_QUAL_STAT_CODE_COLUMN_ID);
            m_itemsMatrix_QualityStatusCode.Title = "Qual.stat.code";
            m_itemsMatrix_QualityStatusCode.Width = 80;
            m_itemsMatrix_QualityStatusCode.Editable = false;

            m_itemsMatrix_LogUnitIdentKey = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_LUID_COLUMN_ID);
            m_itemsMatrix_LogUnitIdentKey.Title = "LUID";
            m_itemsMatrix_LogUnitIdentKey.Width = 40;
            m_itemsMatrix_LogUnitIdentKey.Editable = false;
            m_itemsMatrix_LogUnitIdentKey.RightJustified = true;

            m_itemsMatrix_Quantity = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_QUANTITY_COLUMN_ID);
            m_itemsMatrix_Quantity.Title = "Quantity";
            m_itemsMatrix_Quantity.Width = 40;
            m_itemsMatrix_Quantity.Editable = false;
            m_itemsMatrix_Quantity.RightJustified = true;

            m_itemsMatrix_Uom = m_itemsMatrix.Columns.Add<SboMatrixEditTextColumn>(Defs.ITEMS_MATRIX_UOM_COLUMN_ID);
            m_itemsMatrix_Uom.Title = "UOM";
            m_itemsMatrix_Uom.Width = 40;
            m_itemsMatrix_Uom.Editable = false;

            // Must be created before LoadFormData runs, because the query and the column bindings
            // use it by this ID.
            m_itemsDataTable = DataTables.Add(Defs.ITEMS_DATA_TABLE_ID);

            // Runs last, because it needs the edit fields, the matrix columns and the data table
            // created above.
            LoadFormData();

            #endregion
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the header fields from a provider lookup, then runs the lines query into the data
        /// table, binds each column to a result field and loads the matrix. Any exception stops the
        /// remaining steps, so a header failure also leaves the matrix unfilled.
        /// </summary>
        private void LoadFormData()
        {
            try
            {
                // This connection is used only for the header and is disposed before the lines
                // query, which runs through the data table instead.
                using (var dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo, null, null))
                {
                    using (var header = new TordeniaSalesShippingProvider().GetHeader(DocEntry, dbConnection))
                    {
                        // Convert.ToString turns null or DBNull into an empty string, so a missing
                        // value shows as a blank field.
                        m_customerCardCodeEditText.Value = Convert.ToString(header["CardCode"]);
                        m_customerCardNameEditText.Value = Convert.ToString(header["CardName"]);
                        // Taken from the property, not the header row.
                        m_docEntryEditText.Value = DocEntry.ToString();
                        // Shown as whatever string conversion the stored value gives; no date
                        // format is applied here.
                        m_createDateEditText.Value = Convert.ToString(header["CreateDateTime"]);
                    }
                }

                // The query is built with the connection's DbTool, so its text matches that
                // database.
                string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSalesShippingLines(DocEntry, Parent.SboConnection.DbTool);

                this.m_itemsDataTable.ExecuteQuery(query);

                // Each field name must match a column returned by the query; "Dscription" is used
                // as it stands.
                this.m_itemsMatrix_LineNum.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "LineNum");
                this.m_itemsMatrix_ItemCode.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "ItemCode");
                this.m_itemsMatrix_Description.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "Dscription");
                this.m_itemsMatrix_StorLocCode.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "StorLocCode");
                this.m_itemsMatrix_BestBeforeDate.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "BestBeforeDate");
                this.m_itemsMatrix_BatchNumber1.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "BatchNumber");
                this.m_itemsMatrix_BatchNumber2.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "InternalBatchNumber");
                this.m_itemsMatrix_QualityStatusCode.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "QualityStatusCode");
                this.m_itemsMatrix_LogUnitIdentKey.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "LogUnitIdentKey");
                this.m_itemsMatrix_Quantity.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "Quantity");
                this.m_itemsMatrix_Uom.BindDataTable(Defs.ITEMS_DATA_TABLE_ID, "Uom");

                // Moves the bound data table rows into the matrix; until this runs, the matrix
                // shows no lines.
                this.m_itemsMatrix.LoadFromDataSource();
            }
            catch (Exception ex)
            {
                // Logged only at Debug level; the user sees the message in the status bar and the
                // form stays open with whatever was filled before the failure.
                s_log.Debug(ex.Message, ex);
                Parent.SetStatusBarMessage(ex.Message, Foundation.SboGui.SboStatusBarMessageTime.Medium, Foundation.SboGui.SboStatusBarMessageType.Error);
            }
        }

        /// <summary>
        /// Adds an edit item and a label linked to it on the same pane, and returns the edit item
        /// so the caller can change it, for example to set Enabled. The label is placed at left +
        /// 10 with width 100, and the edit field directly after it at left + 110.
        /// </summary>
        private SboXmlFormItem AddStaticTextAndEditField(SboXmlFormItemAction formItemAction,
            SboControlType controlType,
            string uidStaticText, string uidEditField, string tableName, string columnAlias,
            int left, int top, string defaultCaption, string localizationKey, int paneLevel)
        {
            SboXmlFormItem itemEdit = new SboXmlFormItem(formItemAction);

            itemEdit.Type = (int)controlType;
            itemEdit.Uid = uidEditField;
            itemEdit.FromPane = paneLevel;
            itemEdit.ToPane = paneLevel;
            itemEdit.Visible = 1;
            itemEdit.Left = left + Defs.LEFT_STATIC_TEXT + (Defs.WIDTH_STATIC_FIELD);
            itemEdit.Top = top;
            itemEdit.Width = Defs.WIDTH_EDIT_FIELD;
            itemEdit.Height = Defs.HEIGHT_EDIT_FIELD;

            // Data binding is added only when a column alias is given. Every call in Initialize
            // passes null, so those fields stay unbound.
            if (!string.IsNullOrEmpty(columnAlias))
            {
                itemEdit.Specific = new SboXmlFormItemSpecific();
                itemEdit.Specific.AffectsFormMode = 1;
                itemEdit.Specific.DataBind = new SboXmlDataBind();
                itemEdit.Specific.DataBind.DataBound = 1;
                itemEdit.Specific.DataBind.Table = tableName;
                itemEdit.Specific.DataBind.Alias = columnAlias;
            }

            SboXmlFormItem itemStaticText = new SboXmlFormItem(formItemAction);

            itemStaticText.Type = (int)SboControlType.StaticText;
            itemStaticText.Uid = uidStaticText;
            // Ties the label to its edit field.
            itemStaticText.LinkTo = uidEditField;
            itemStaticText.FromPane = paneLevel;
            itemStaticText.ToPane = paneLevel;
            itemStaticText.Visible = 1;
            itemStaticText.Left = left + Defs.LEFT_STATIC_TEXT;
            itemStaticText.Top = top;
            itemStaticText.Height = Defs.HEIGHT_EDIT_FIELD;
            itemStaticText.Width = Defs.WIDTH_STATIC_FIELD;
            itemStaticText.Specific = new SboXmlFormItemSpecific();
            itemStaticText.Specific.Caption = defaultCaption;
            itemStaticText.LocalizationKey = localizationKey;

            // Only the label is localized here; the edit item keeps no caption.
            this.Parent.ScreenLocalizer.LocalizeObject(itemStaticText);

            return itemEdit;
        }

        #endregion
    }
}
