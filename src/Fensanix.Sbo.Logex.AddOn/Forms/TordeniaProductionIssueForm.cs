using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Shared;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Class for manipulation with Production issue form in SAP
    /// </summary>
    [SboForm(SboFormLoadType.LogicOnly, "65213")]
    public class TordeniaProductionIssueForm : TordeniaSelectStockButtonFormBase
    {
        #region Definitions

        /// <summary>
        /// Class containing definition for Production Issue form
        /// </summary>
        private static class Definitions
        {
            /// <summary>
            /// Id of the OK button
            /// </summary>
            public const string OK_BUTTON_ID = "1";

            /// <summary>
            /// Id of the Cancel button
            /// </summary>
            public const string CANCEL_BUTTON_ID = "2";

            /// <summary>
            /// constant for space between two buttons on form
            /// </summary>
            public const int SPACING_BUTTONS = 5;

            /// <summary>
            /// Lines matrix ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_ID = "13";

            /// <summary>
            /// Lines matrix item code column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_ITEMCODE_ID = "1";

            /// <summary>
            /// Lines matrix warehouse column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_WHS_ID = "15";

            /// <summary>
            /// Lines matrix quantity column ID, need to set this because of parameterization from base class 
            /// may be removed in the future if we decide to implement own matrix class
            /// </summary>
            public const string LINES_MATRIX_QUANTITY_ID = "9";
        }

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="parent">parent add-on</param>
        /// <param name="formUID">unique form ID in SAP</param>
        /// <param name="parentForm">parent form of the form opened, if relevant</param>
        public TordeniaProductionIssueForm(SboAddOn parent, string formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
        }

        /// <summary>
        /// Used for initialization of the form controls
        /// </summary>
        public override void Initialize()
        {
            //call base method
            base.Initialize();

            //set initial form size and position on event resize or set item etc.
            OnResize();
        }

        /// <summary>
        /// event do this on Resize of the form, useful for WYSIWYG position setting
        /// </summary>
        protected override void OnResize()
        {
            // The freezer keeps the form from repainting until all positions are set, so the
            // button does not visibly jump during a resize.
            using (new SboForm.Freezer(this))
            {
                //call base method
                base.OnResize();

                //m_btnSelectStock should be initialized from base.OnResize()
                if (m_btnSelectStock == null)
                {
                    // Without the button there is nothing to place; the layout below assumes it
                    // exists.
                    return;
                }

                //position btnSelectStock button
                if (RightToLeft())
                {
                    // In right-to-left layout the button sits at the matrix's left edge, which is
                    // the far end of the reading direction.
                    m_btnSelectStock.Left = m_linesMatrix.Left; // linesMatrix button
                }
                else
                {
                    // Left-to-right places the button flush with the matrix's right edge, e.g.
                    // matrix at 10 wide 500 and button 80 gives 430.
                    m_btnSelectStock.Left = m_linesMatrix.Left + m_linesMatrix.Width - m_btnSelectStock.Width; // linesMatrix button
                }

                // The button goes just below the matrix with the fixed gap, so it follows the
                // matrix when the form grows or shrinks.
                m_btnSelectStock.Top = m_linesMatrix.Top + m_linesMatrix.Height + Definitions.SPACING_BUTTONS;
            }
        }

        /// <summary>
        /// event call on Form activation, use in case you need to set the form matrix etc. 
        /// not if you need to subscribe to some event, this must be done after initialization (InitializeForm method)
        /// </summary>
        /// <param name="sender">form from which the event was captured</param>
        protected override void OnFormActivated(SboForm sender)
        {
            base.OnFormActivated(sender);

            // A non-empty list of batch quantities means the batch selection form was just used
            // and control is coming back to this form.
            if (TordeniaBatchNumberSelectionForm.BatchQuantitiesToSelect.Count > 0) // check if we came from BatchNumberSelectionForm
            {
                // This form never uses the new matrix ID for batch selection, unlike the goods
                // issue and purchase return forms.
                TordeniaBatchNumberSelectionForm.useNewMatrixID = false;
                // Clicking the quantity cell of the selected row and then sending Ctrl+Tab returns
                // focus to the batch quantity cell.
                m_linesMatrix.GetCell(Definitions.LINES_MATRIX_QUANTITY_ID, m_linesMatrix.GetRealSelectedRow(this)).InternalSboCellObject.Click(0);
                Parent.SendKeys("^{TAB}");
            }
        }

        // Overridden Ids of SboMatrix columns
        protected override string m_linesMatrixItemCodeColumnID => Definitions.LINES_MATRIX_ITEMCODE_ID;

        protected override string m_linesMatrixWarehouseColumnID => Definitions.LINES_MATRIX_WHS_ID;

        protected override string m_linesMatrixQuantityColumnID => Definitions.LINES_MATRIX_QUANTITY_ID;

        /// <summary>
        /// Null tells the base class that this form has no unit of measure column.
        /// </summary>
        protected override string m_linesMatrixUomCodeColumnID => null; // Production Issue form has no UOM columns

        // Localization keys
        protected override string m_btnSelectStockLocalizationKey => "Logex.AddOn.TordeniaProductionIssueForm.BtnSelectStock";

        protected override string m_linesMatrixID => Definitions.LINES_MATRIX_ID;

        /// <summary>
        /// Null tells the base class that this form has no quantity-based-on column.
        /// </summary>
        protected override string m_linesMatrixLineQuantityColumnID => null; // Production Issue form has no qty based on column
    }
}
