using System;
using System.Reflection;
using System.Globalization;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using SAPbouiCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.SELNERIO.Providers;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin.Forms
{
    #region Purchase order

    /// <summary>
    /// Silent load attaches to the standard form type "142" (purchase order) instead of opening a
    /// new form.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "142")]
    public class TordeniaPurchaseOrderForm : SboForm
    {
        #region Controls

        private SboMatrix m_itemMatrix;
        private SboEditText m_txtSupplier;
        private SboButton m_detailButton;
        #endregion Controls
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        CultureInfo m_fmtProvGui;   //the language provider in the current context of gui (formats of system display)
        CultureInfo m_fmtProvDb;    //the language provider for db (formats that are used on sql)
        CultureInfo m_fmtProvForPricesInMatrix;

        public TordeniaPurchaseOrderForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Adds a Detail button under the item matrix and prepares culture settings for the GUI,
        /// the database and matrix prices.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            m_itemMatrix = Controls.Get<SboMatrix>("38");
            m_itemMatrix.ChooseFromList +=m_itemMatrix_ChooseFromList;
            m_txtSupplier = Controls.Get<SboEditText>("4");
            m_detailButton = Controls.Add<SboButton>("TORDENIA_SELNERIO_01");
            // The button's position follows the matrix; OnResize repeats this positioning so the
            // button stays below it.
            m_detailButton.Left = m_itemMatrix.Left;
            m_detailButton.Top = m_itemMatrix.Top + m_itemMatrix.Height;
            m_detailButton.Caption = "Detail";
            // Matching the matrix pane level keeps the button visible only on the same tab as the
            // items.
            m_detailButton.PaneLevel = m_itemMatrix.PaneLevel;
            m_detailButton.Click += m_detailButton_Click;
            //We retrive the system language for the database connection
            using (var conn = Parent.GetOpenDbConnection(typeof(SboConnection)))
            {
                m_fmtProvDb = conn.DbCultureInfo;
            }

            //We retrive the user language
            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();

            //The format provider for the matrix calculations (because prices come as 1,0000 and we cannot have add-on language so we need to have it with comma)
            m_fmtProvForPricesInMatrix = (CultureInfo)Parent.Language.Clone();
            // Matrix prices use the company's separators, not the user's language. For example,
            // with a "," decimal separator, "1,0000" parses as 1.
            m_fmtProvForPricesInMatrix.NumberFormat.NumberDecimalSeparator = Parent.CompanyAdminInfo.DecimalSeparator;
            m_fmtProvForPricesInMatrix.NumberFormat.NumberGroupSeparator = Parent.CompanyAdminInfo.ThousandsSeparator;
        }

        /// <summary>
        /// Reacts only to an item code picked in column "1" of matrix "38". It opens the supplier
        /// price popup only when the supplier has prices for that item and the header flag is not
        /// "Y".
        /// </summary>
        private void m_itemMatrix_ChooseFromList(object sender, SboChooseFromListEventArgs e)
        {
            if (e.ItemUID == "38" && e.ColumnID == "1")
            {
                // Wraps the event args again to read the selected objects; with no selection
                // nothing happens.
                var selectedObjects = new SboChooseFromListEventArgs(e).SelectedObjects;
                if ((selectedObjects != null) && (!selectedObjects.IsEmpty))
                {
                    //Get the itemCode
                    var itemCode = selectedObjects.GetValue("ItemCode", 0).ToString();

                    bool continueProcessing = true;
                    using (var dbConnection = Parent.GetOpenDbConnection(typeof(SboConnection)))
                    {
                        //Check if there are supplier prices for the item, if none inform the user and do not open the second window
                        if (itemCode != null)
                        {
                            // The query is built with the connection's DB culture so that its
                            // values use the database format.
                            string selectSql = SboCommands.GetSupplierPricesForItemCode(itemCode, m_txtSupplier.Value,
                                                                                        dbConnection.DbCultureInfo);

                            using (var recordSet = SboRecordsetHelper.RunQuery(s_log, selectSql, dbConnection))
                            {
                                // With no rows found, the user gets an error and the popup stays
                                // closed.
                                if (recordSet.EoF)
                                {
                                    Parent.SetStatusBarMessageLocalized("Garratec.AddOn.Errors.SELNERIO.NoPurchasePosibilitiesFound", SboStatusBarMessageTime.Short, SboStatusBarMessageType.Error);
                                    continueProcessing = false;
                                }
                            }
                        }
                    }

                    if (continueProcessing)
                    {
                        /* This is set if we are in matrix mode, this check is important only when we are in matrix mode and when we select
                        * a row and immediately after add a new one. */
                        SboDBDataSource ds = this.DBDataSources.Get("OPOR");
                        // U_TORDENIA_SELNERIO_HPPU equal to "Y" stops the popup. Trim handles values
                        // padded with spaces.
                        continueProcessing = (ds.GetValue("U_TORDENIA_SELNERIO_HPPU", 0).Trim() != "Y");
                    }

                    if (continueProcessing)
                    {
                        var tordeniaPurchaseOrderForm = new TordeniaPurchaseOrderPopupFormSELNERIO(Parent, this);
                        tordeniaPurchaseOrderForm.ItemCode = selectedObjects.GetValue("ItemCode", 0).ToString();
                        tordeniaPurchaseOrderForm.CardCode = m_txtSupplier.Value;
                        // Row tells the popup which matrix line to update.
                        tordeniaPurchaseOrderForm.Row = e.Row;
                        Parent.AddSboForm(tordeniaPurchaseOrderForm, true);
                        
                    }
                }
            }
        }

        protected override void OnResize()
        {
            base.OnResize();
            m_detailButton.Top = m_itemMatrix.Top + m_itemMatrix.Height;
        }

        /// <summary>
        /// Opens the same popup for the active row. When no row is active (ActiveRow is 0 or less),
        /// the click does nothing, and no supplier price check runs here.
        /// </summary>
        void m_detailButton_Click(object sender, SboButtonEventArgs e)
        {
            var activeRow = m_itemMatrix.ActiveRow;
            if (activeRow > 0)
            {              
                var itemCodeColumn = m_itemMatrix.GetCell<SboMatrixEditTextCell>("1", activeRow);           
                var tordeniaPurchaseOrderForm = new TordeniaPurchaseOrderPopupFormSELNERIO(Parent, this);       
                tordeniaPurchaseOrderForm.ItemCode = itemCodeColumn.Value;
                tordeniaPurchaseOrderForm.CardCode = m_txtSupplier.Value;
                tordeniaPurchaseOrderForm.Row = activeRow;
                Parent.AddSboForm(tordeniaPurchaseOrderForm, true);  
            }  
        }       
    }
    #endregion
}
