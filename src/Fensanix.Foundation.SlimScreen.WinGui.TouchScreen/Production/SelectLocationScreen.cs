/*
 * Lists line-up locations in a grid and reports the code of the chosen one back to the module that
 * created the screen. The creating module fills the write-only properties before the screen loads.
 * OnLoad then binds the first location table to the grid and copies the production details into
 * the order visualizer and the labels. Forward sends the selected row's code through the reply
 * channel once ForwardValidation passes, and Back sends a back request. Both call
 * PrepareToSendReply before replying, and key presses reach the grid before the base screen.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using DataGrid = Fensanix.Foundation.WinGui.TouchScreen.DataGrid;
using TransparentStyledLabel = Fensanix.Foundation.WinGui.TouchScreen.TransparentStyledLabel;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Represents an interactive screen for selecting a production line-up location in a touch-screen interface.
    /// Inherits functionality and appearance from <see cref="BaseScreen"/>, and provides additional logic for handling
    /// production orders, location data display, and user interaction with line-up locations.
    /// </summary>
    public class SelectLocationScreen : BaseScreen, ISelectLineUpLocationScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Starts as an empty DataSet, so the table-count check in OnLoad works even when
        /// DSLocations is never assigned; in that case the grid keeps the null data source set by
        /// the designer.
        /// </summary>
        private DataSet m_dsLocation = new DataSet();
        private ISelectLineUpLocationScreenReply m_replyChannel;
        private ProductionInfo m_productionInfo;
        private string m_ingredientCode;
        private string m_ingredientDescription;
        private string m_ingredientBarcode;

        /// <summary>
        /// This is the class constructor
        /// </summary>
        public SelectLocationScreen()
        {
            InitializeComponent();
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back | ToolBarButtons.Stop);

            // The renderer builds one LocationVisualizer per grid row, and each mapping pairs a
            // LocationDataSet column name with the named property to fill, such as CODE with Code
            // and WAREHOUSENAME with WhsName.
            DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer(typeof (LocationVisualizer));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(LocationDataSet.Columns.CODE.Name, "Code"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(LocationDataSet.Columns.DESCRIPTION.Name, "LocationName"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(LocationDataSet.Columns.WAREHOUSECODE.Name, "WhsCode"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(LocationDataSet.Columns.WAREHOUSENAME.Name, "WhsName"));
            m_dgLocation.ControlRowRenderer = controlRowRenderer;
        }

        /// <see cref="Control.OnLoad"/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only the first table of the assigned data set is shown; any further tables are
            // ignored.
            if (m_dsLocation.Tables.Count > 0)
            {
                m_dgLocation.DataSource = m_dsLocation.Tables[0];
            }

            // m_productionInfo is read without a null check, so ProductionInfo must be assigned
            // before the screen loads or this line throws.
            m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduce;
            m_productionOrderVisualizer.ItemDescription = m_productionInfo.ItemNameToProduce;
            m_productionOrderVisualizer.Customer = m_productionInfo.Customer;
            m_productionOrderVisualizer.DueDate = m_productionInfo.DueDate;
            // The numeric order number is always formatted here, whereas ShowProductionInfoScreen
            // prefers ProductionOrderNumberAsString when it is present.
            m_productionOrderVisualizer.DocNum = m_productionInfo.ProductionOrderNumber.ToString();
            m_productionOrderVisualizer.Comments = m_productionInfo.ProductionComments;
            m_productionOrderVisualizer.CommentsLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_COMMENTS");
            m_productionOrderVisualizer.ItemCode = m_productionInfo.ItemCodeToProduce;
            m_productionOrderVisualizer.Uom = m_productionInfo.Uom;
            m_productionOrderVisualizer.IsDisassembly = m_productionInfo.IsDisassembly;
            m_productionOrderVisualizer.DueDateLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_DUE_DATE");
            
            m_lblMessage.Text = GetMessage("MSG_LBL_SELECT_LINE_UP_LOCATION");
            // Joins code and description, e.g. "A100" and "Flour" give "A100 - Flour"; a null part
            // becomes an empty string in the concatenation.
            m_lblProductDescription.Text = m_ingredientCode + " - " + m_ingredientDescription;
        }

        /// <see cref="BaseScreen.Forward"/>
        protected override void Forward()
        {
            SendLocationSelected();
        }

        /// <see cref="BaseScreen.Back"/>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <see cref="BaseScreen.InterceptKeyDown"/>
        public override void InterceptKeyDown(KeyEventArgs e)
        {
            // The grid gets the key first and Handled records whether it consumed it; the base
            // handler still runs afterwards and sees that flag.
            e.Handled = m_dgLocation.ProcessKey(e.KeyCode);

            base.InterceptKeyDown(e);
        }

        /// <summary>
        /// Communication channel with the module that created this screen
        /// </summary>
        public ISelectLineUpLocationScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        /// <summary>
        /// Set the available locations
        /// </summary>
        public DataSet DSLocations
        {
            set
            {
                // Checks the incoming set against the location schema before storing it; if the
                // check throws, the previously stored set is kept.
                LocationDataSet.ValidateMatchesDataSet(value);
                m_dsLocation = value;
            }
        }

        /// <summary>
        /// Production info
        /// </summary>
        public ProductionInfo ProductionInfo
        {
            set { m_productionInfo = value; }
        }

        public string IngredientCode
        {
            set { m_ingredientCode = value; }
        }

        public string IngredientDescription
        {
            set { m_ingredientDescription = value; }
        }

        public string IngredientBarcode
        {
            set { m_ingredientBarcode = value; }
        }

        /// <summary>
        /// Sends an event to the calling module in order to navigate back.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            // The reply channel is used without a null check, so ReplyChannel must be set before
            // Back is pressed.
            m_replyChannel.BackRequested();
        }

        /// <summary>
        /// Sends an event to the calling module that a location was selected
        /// </summary>
        private void SendLocationSelected()
        {
            // Only the first selected row is reported; with no selection the user gets an error
            // instead of a reply.
            if (m_dgLocation.DataGridView.SelectedRows.Count > 0)
            {
                // A failed validation returns without replying, so the screen stays open with the
                // selection intact.
                if (!ForwardValidation())
                {
                    return;
                }

                PrepareToSendReply();
                // Reads the CODE cell by column name, so the bound table must keep that column; a
                // DBNull value becomes an empty string through ToString.
                m_replyChannel.LocationSelected(m_dgLocation.DataGridView.SelectedRows[0].Cells[LocationDataSet.Columns.CODE.Name].Value.ToString());
            }
            else
            {
                // Shows the no-selection message and puts focus back on the grid so the user can
                // pick a row and press Forward again.
                NotifyInvalidInput(GetMessage("MSG_ERROR_NO_ITEM_SELECTED"), false);
                m_dgLocation.Focus();
            }
        }

        /// <summary>
        /// Release the resources used by this class
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and the call comes from Dispose
            // rather than a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        private DataGrid m_dgLocation;

        private ProductionOrderStatusVisualizer m_productionOrderVisualizer;

        [ControlCustomization("lblProductDescription", false)]
        private TransparentStyledLabel m_lblProductDescription;

        [ControlCustomization("lblMessage", false)]
        private TransparentStyledLabel m_lblMessage;

        #region Designer generated code
        /// <summary>
        /// This method is required for Windows.Forms Designer support -
        /// do not modify the content of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_dgLocation = new DataGrid();
            m_productionOrderVisualizer = new ProductionOrderStatusVisualizer();
            m_lblProductDescription = new TransparentStyledLabel();
            m_lblMessage = new TransparentStyledLabel();
            SuspendLayout();
            // 
            // m_dgLocation
            // 
            m_dgLocation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgLocation.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            m_dgLocation.ColumnHeadersHeight = 23;
            m_dgLocation.ColumnHeadersVisible = false;
            m_dgLocation.DataSource = null;
            m_dgLocation.Location = new System.Drawing.Point(0, 370);
            m_dgLocation.Margin = new Padding(2);
            m_dgLocation.MultiSelect = false;
            m_dgLocation.Name = "m_dgLocation";
            m_dgLocation.RowHeight = 50;
            m_dgLocation.Size = new System.Drawing.Size(1024, 333);
            m_dgLocation.TabIndex = 26;
            // 
            // m_productionOrderVisualizer
            // 
            m_productionOrderVisualizer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_productionOrderVisualizer.Comments = "";
            m_productionOrderVisualizer.CommentsLabelText = null;
            m_productionOrderVisualizer.Customer = null;
            m_productionOrderVisualizer.DocNum = "0";
            m_productionOrderVisualizer.DueDate = new DateTime?(new DateTime(0L));
            m_productionOrderVisualizer.DueDateLabelText = null;
            m_productionOrderVisualizer.IsDisassembly = false;
            m_productionOrderVisualizer.ItemCode = null;
            m_productionOrderVisualizer.ItemDescription = null;
            m_productionOrderVisualizer.Location = new System.Drawing.Point(0, 80);
            m_productionOrderVisualizer.Name = "m_productionOrderVisualizer";
            m_productionOrderVisualizer.QuantityToProduce = 0.0;
            m_productionOrderVisualizer.Size = new System.Drawing.Size(1025, 184);
            m_productionOrderVisualizer.TabIndex = 30;
            m_productionOrderVisualizer.Uom = null;
            // 
            // m_lblProductDescription
            // 
            m_lblProductDescription.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            m_lblProductDescription.LocalizationKey = null;
            m_lblProductDescription.Location = new System.Drawing.Point(38, 311);
            m_lblProductDescription.Name = "m_lblProductDescription";
            m_lblProductDescription.Size = new System.Drawing.Size(959, 57);
            m_lblProductDescription.Style = TransparentLabelStyle.Large;
            m_lblProductDescription.TabIndex = 31;
            m_lblProductDescription.Text = "Product description Product description Product description Product description Product description Product description";
            m_lblProductDescription.UseMnemonic = false;
            // 
            // m_lblMessage
            // 
            m_lblMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            m_lblMessage.LocalizationKey = null;
            m_lblMessage.Location = new System.Drawing.Point(3, 273);
            m_lblMessage.Name = "m_lblMessage";
            m_lblMessage.Size = new System.Drawing.Size(1018, 26);
            m_lblMessage.Style = TransparentLabelStyle.Message;
            m_lblMessage.TabIndex = 31;
            m_lblMessage.Text = "Message";
            m_lblMessage.UseMnemonic = false;
            // 
            // SelectLocationScreen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(m_lblMessage);
            Controls.Add(m_lblProductDescription);
            Controls.Add(m_productionOrderVisualizer);
            Controls.Add(m_dgLocation);
            Margin = new Padding(2);
            Name = "SelectLocationScreen";
            Controls.SetChildIndex(m_keyboard, 0);
            Controls.SetChildIndex(m_dgLocation, 0);
            Controls.SetChildIndex(m_productionOrderVisualizer, 0);
            Controls.SetChildIndex(m_lblProductDescription, 0);
            Controls.SetChildIndex(m_lblMessage, 0);
            ResumeLayout(false);
        }
        #endregion
    }
}
