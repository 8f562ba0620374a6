using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Shared;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// A class for manipulation with the Purchase Return form in SAP.
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "182")]
    public class TordeniaPurchaseReturnForm : TordeniaSelectStockButtonFormBase
    {

        #region Definitions

        /// <summary>
        /// Class containing definition for Purchase Return form.
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// ID of the OK button.
            /// </summary>
            public const string OK_BUTTON_ID = "1";

            /// <summary>
            /// ID of the Cancel button.
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// Lines matrix ID.
            /// </summary>
            public const string LINES_MATRIX_ID = "38";

            /// <summary>
            /// Lines matrix quantity column ID.
            /// </summary>
            public const string LINES_MATRIX_QUANTITY_ID = "11";

            /// <summary>
            /// A constant for space between two buttons on form.
            /// </summary>
            public const int SPACING_BUTTONS = 5;
        }

        #endregion

        // Overridden Ids of SboMatrix columns
        protected override string m_linesMatrixItemCodeColumnID => "1";
        /// <summary>
        /// The column IDs below are fixed item IDs of the purchase return form and must match the
        /// form's matrix.
        /// </summary>
        protected override string m_linesMatrixWarehouseColumnID => "24";
        protected override string m_linesMatrixQuantityColumnID => "10002117";

        // Localization keys
        protected override string m_btnSelectStockLocalizationKey => "Logex.AddOn.TordeniaPurchaseReturnForm.BtnSelectStock";

        protected override string m_linesMatrixID => Definitions.LINES_MATRIX_ID;
        /// <summary>
        /// Unlike the other two forms, this one has both a unit of measure column and a
        /// quantity-based-on column.
        /// </summary>
        protected override string m_linesMatrixUomCodeColumnID => "1470002145";
        protected override string m_linesMatrixLineQuantityColumnID => "11";

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Parent add-on.</param>
        /// <param name="formUID">Unique form ID in SAP.</param>
        /// <param name="parentForm">Parent form of the form opened, if relevant.</param>
        public TordeniaPurchaseReturnForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Initialization of the form controls.
        /// </summary>
        public override void Initialize()
        {
            //call base method
            base.Initialize();

            //set initial form size and position on event resize or set item etc.
            OnResize();
        }
        
        /// <summary>
        /// Event do this on Resize of the form, useful for WYSIWYG position setting.
        /// </summary>
        protected override void OnResize()
        {
            // The freezer keeps the form from repainting until the button is placed.
            using (new SboForm.Freezer(this))
            {
                //call base method
                base.OnResize();

                //m_btnSelectStock should be initialized from base.OnResize()
                if (this.m_btnSelectStock == null)
                {
                    // Without the button there is nothing to place.
                    return;
                }

                //position btnSelectStock button
                this.m_btnSelectStock.Left = this.m_linesMatrix.Left + (RightToLeft() ? this.m_linesMatrix.Width - this.m_btnSelectStock.Width : 0);
                // The button sits directly under the matrix with no gap.
                this.m_btnSelectStock.Top = this.m_linesMatrix.Top + this.m_linesMatrix.Height;
            }
        }

        /// <summary>
        /// Event call on Form activation. Use this event if you need to set the form matrix etc. 
        /// NOT if you need to subscribe to some event. This must be done after the initialization (InitializeForm method).
        /// </summary>
        /// <param name="sender">Form from which the event was captured.</param>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);

            // A non-empty list of batch quantities means the batch selection form was just used
            // and control is coming back to this form.
            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Count > 0) // check if we came from BatchNumberSelectionForm
            {
                // DisplayBatchUOM "0" makes batch selection use the new matrix ID; any other value
                // keeps the old one.
                if (StartUpValues.GetStartUpValuesForClient().DisplayBatchUOM == "0")
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = true;
                }
                else
                {
                    TordeniaBatchNumberSelectionForm.useNewMatrixID = false;
                }
                // Clicking the quantity cell of the selected row and then sending Ctrl+Tab returns
                // focus to the batch quantity cell.
                m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click(0);
                Parent.SendKeys("^{TAB}");
            }
        }
    }
}
