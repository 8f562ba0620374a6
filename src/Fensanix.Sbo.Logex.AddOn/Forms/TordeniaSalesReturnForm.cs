/*
 * Adds a "Linked Serial numbers" button to the existing form "180", under the document lines
 * matrix and on the same pane. A click needs the form in OK mode and a selected line. It reads the
 * document's DocEntry from ORDN and that line's LineNum, ItemCode and WhsCode from RDN1. It then
 * checks whether the item carries SAP or own serial numbers, and if so opens the serial-number
 * link form for that line with changes off. OnResize keeps the button right under the matrix.
 */
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Definitions;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;
using System;
using System.Globalization;
using System.Reflection;
using FormMode = Fensanix.Foundation.SboGui.SboFormMode;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    [SboForm(SboFormLoadType.LogicOnly, "180")]
    public class TordeniaSalesReturnForm : SboForm
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private SboMatrix m_orderLinesMatrix;

        /// <summary>
        /// Cloned, so the separator changes below apply only to this form and leave Parent.Language
        /// as it was.
        /// </summary>
        private CultureInfo m_fmtProvGui;

        private SboButton m_btnLinkedSerialNumber;

        private static class Defs
        {
            public const string ORDER_LINES_MATRIX_ID = "38";

            public const string ORDER_LINES_ITEMCODE_COLUMN_ID = "1";
            public const string ORDER_LINES_QTY_COLUMN_ID = "11";
            public const string ORDER_LINES_WHSCODE_COLUMN_ID = "24";

            public const string TXT_CARD_CODE = "4";
            public const string COMBOBOX_COPY_FROM_ID = "10000330";
            public const string BTN_SERIAL_NUMBER = "TORDENIA_B_05";

            public const int VERTICAL_SPACING = 16;
        }

        public TordeniaSalesReturnForm(SboAddOn parent,
                                  string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            m_fmtProvGui = (CultureInfo)Parent.Language.Clone();
            m_fmtProvGui.NumberFormat.NumberDecimalSeparator = StartUpValues.GetStartUpValuesForClient().DecimalsSeparator;
            m_fmtProvGui.NumberFormat.NumberGroupSeparator = StartUpValues.GetStartUpValuesForClient().ThousandsSeparator;

            m_orderLinesMatrix = Controls.Get<SboMatrix>(Defs.ORDER_LINES_MATRIX_ID);

            m_btnLinkedSerialNumber = Controls.Add<SboButton>(Defs.BTN_SERIAL_NUMBER);
            m_btnLinkedSerialNumber.Width = 130;
            m_btnLinkedSerialNumber.Left = m_orderLinesMatrix.Left;
            m_btnLinkedSerialNumber.Top = m_orderLinesMatrix.Top + m_orderLinesMatrix.Height;
            m_btnLinkedSerialNumber.Caption = "Linked Serial numbers";
            m_btnLinkedSerialNumber.PaneLevel = m_orderLinesMatrix.PaneLevel;
            m_btnLinkedSerialNumber.LocalizationKey = "Logex.AddOn.SalesForm.BtnLinkedSerialNumbers";

            // Mode mask -1 hides the button in every form mode, and the next call shows it again
            // for mask 1, the OK mode, which matches the mode check in the click handler.
            m_btnLinkedSerialNumber.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Visible, -1, BoModeVisualBehavior.mvb_False);
            m_btnLinkedSerialNumber.InternalSboItemObject.SetAutoManagedAttribute(BoAutoManagedAttr.ama_Visible, 1, BoModeVisualBehavior.mvb_True);
 
            m_btnLinkedSerialNumber.Click += new EventHandler<SboButtonEventArgs>(m_btnLinkedSerialNumber_Click);
        }

        /// <summary>
        /// Returns without opening anything if the document number or line number does not parse,
        /// or no row is selected. Only the wrong form mode gets a status bar message, and an item
        /// without serial numbers also ends silently.
        /// </summary>
        private void m_btnLinkedSerialNumber_Click(object sender, SboButtonEventArgs e)
        {
            using (new SboForm.Freezer(this))
            {
                if (FormMode != SboFormMode.OK)
                {
                    Parent.SetStatusBarErrorMessageLocalized(FensanixErrors.SerialNumbersCanOnlyBeLinkedToOpenUnchangedDocument(s_log));
                    return;
                }

                int docEntry;
                if (!int.TryParse(DBDataSources.Get("ORDN").GetValue("DocEntry", 0), out docEntry))
                {
                    return;
                }

                int lineNum;
                int selectedRow = m_orderLinesMatrix.GetFirstSelectedMatrixRow();
                // The selected row index is used directly as the RDN1 offset; a negative value
                // means no row is selected.
                if (!(selectedRow >= 0
                      && int.TryParse(DBDataSources.Get("RDN1").GetValue("LineNum", selectedRow), out lineNum)))
                {
                    return;
                }

                string itemCode = DBDataSources.Get("RDN1").GetValue("ItemCode", selectedRow);
                string whsCode = DBDataSources.Get("RDN1").GetValue("WhsCode", selectedRow);

                bool hasSerial = false;

                using (var ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    using (var dbConn =
                        TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default, null, null))
                    {
                        var dataProvider = new TordeniaItemAllConnectionsProvider(dbConn);
                        // Either flag is enough: a SAP serial-number item or one with its own
                        // serial numbers.
                        hasSerial = dataProvider.GetCachedItemInfo(itemCode).HasSAPSerialNumber
                                     || dataProvider.GetCachedItemInfo(itemCode).HasSerialNumber;
                    }

                    // The scope is completed after the connection is disposed and only when the
                    // lookup did not throw.
                    ts.Complete();
                }

                if (hasSerial)
                {
                    // AllowChanges is false and BaseType marks a sales return, so the form shows
                    // the links for this line.
                    var form = new TordeniaSerialNumberLinkToDocumentForm(Parent, SboApplicationHelper.GetUniqueID(), this)
                    {
                        DocEntry = docEntry,
                        LineNum = lineNum,
                        ItemCode = itemCode,
                        SboWhsCode = whsCode,
                        BaseType = TordeniaSerialNumberFormBaseTypes.SalesReturn,
                        AllowChanges = false
                    };
                    Parent.AddUserForm(form);
                }
            }
        }

        /// <summary>
        /// Only Top is recomputed, because the matrix can grow or move; the button keeps its Left
        /// and Width. The null check covers calls made before Initialize has added the button.
        /// </summary>
        protected override void OnResize()
        {
            using (new SboForm.Freezer(this))
            {
                base.OnResize();

                if (m_btnLinkedSerialNumber == null)
                {
                    return;
                }

                m_btnLinkedSerialNumber.Top = m_orderLinesMatrix.Top + m_orderLinesMatrix.Height;
            }
        }
    }
}
