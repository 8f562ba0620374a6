/*
 * Adds a Detail button under item matrix "38" of a form built in code, and opens a line-detail
 * form for the matrix row selected when the button is clicked.
 */
#region Using Directives

using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using System.Reflection;
#endregion

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Created from menu event "TORDENIA_0033". It adds a line-detail button under the item matrix.
    /// </summary>
    [SboForm(SboFormLoadType.GuiByCode, "TORDENIA_0033")]
    public class TordeniaSalesDocCommonForm : SboForm
    {
        #region Controls
        SboMatrix m_itemMatrix;
        SboButton m_detailButton;
        #endregion

        #region C-tor

        public TordeniaSalesDocCommonForm(SboAddOn parent, string formUID, SboForm parentForm = null)
            : base(parent, formUID, parentForm)
        {
        }
        #endregion

        #region Override public methods

        public override void Initialize()
        {
            base.Initialize();
            m_itemMatrix = Controls.Get<SboMatrix>("38");
            
            m_detailButton = Controls.Add<SboButton>("TORDENIA_SAL_01");
            
            // Offset 135 pixels from the matrix's left edge, with its top at the matrix bottom.
            m_detailButton.Left = m_itemMatrix.Left + 135;
            m_detailButton.Top = m_itemMatrix.Top + m_itemMatrix.Height;
            m_detailButton.Caption = "Detail";
            // Shares the matrix's pane level, so the button appears only on the pane that shows
            // the matrix.
            m_detailButton.PaneLevel = m_itemMatrix.PaneLevel;
            m_detailButton.Click += m_detailButton_Click;
        }
        protected override void OnResize()
        {
            base.OnResize();
            // Moves the button back under the matrix after each resize, because the matrix height
            // can change.
            m_detailButton.Top = m_itemMatrix.Top + m_itemMatrix.Height;
        }
        #endregion
        #region Controls events
        void m_detailButton_Click(object sender, SboButtonEventArgs e)
        {
            var rowNum = m_itemMatrix.GetRealSelectedRow(this);
            // Only a positive row number opens the detail form; no selection does nothing.
            if (rowNum > 0)
            {
                var detailForm = new TordeniaSalesDocLineDetailForm(Parent, this, rowNum, null);
                Parent.AddSboForm(detailForm, true);
            }
        }
        #endregion

        #region Logging

        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion
    }
}
