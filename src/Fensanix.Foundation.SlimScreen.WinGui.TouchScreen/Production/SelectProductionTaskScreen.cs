/*
 * Shows one production order and the items still to pick for it, and turns the operator's choices
 * into calls on a reply channel. The workflow sets the four write-only properties before the
 * screen loads. The constructor wires up the buttons and the grid row layout. The Load handler
 * then copies the production data into the visualizer, binds the pick list, and maps the allowed
 * button keys onto the six buttons in order. Every button press, refresh, time or back request
 * calls PrepareToSendReply first and then the matching method on the reply channel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using Button = Fensanix.Foundation.WinGui.TouchScreen.Button;
using StyledLabel = Fensanix.Foundation.WinGui.TouchScreen.StyledLabel;
using Fensanix.Foundation.SlimScreen.Customization;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    /// <summary>
    /// Represents the Select Production Task screen.
    /// </summary>
    public partial class SelectProductionTaskScreen : BaseScreen, ISelectProductionTaskScreen, IBaseScreen
    {	
        #region FIELDS

        #region STATIC FIELDS

        /// <summary>
        /// logger reference
        /// </summary>
        static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #endregion

        #region CONTROL FIELDS
       
        /// <summary>
        /// Must be set before any button or toolbar action, since every reply goes through it
        /// without a null check.
        /// </summary>
        private ISelectProductionTaskScreenReply m_replyChannel = null;
        /// <summary>
        /// Keys of the buttons to show; position i in this array drives button i in
        /// m_listOfButtons, and extra keys beyond six are ignored.
        /// </summary>
        private string[] m_allowedButtons = null; 
        /// <summary>
        /// Read unconditionally in the Load handler, so it has to be assigned before the screen
        /// loads.
        /// </summary>
        private ProductionInfo m_productionInfo=null;
        private DataSet m_dsPickItemsForProduction = null;
        /// <summary>
        /// Fixed order btn1..btn6, matching the table rows 0..5, so that index i in
        /// m_allowedButtons, the button and its row style all line up.
        /// </summary>
        private Button[] m_listOfButtons = null;
        #endregion
                
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Sets the ProductionInfo object which should be displayed on the screen
        /// </summary>
        public ProductionInfo ProductionInfo
        {
            set
            {
                m_productionInfo = value;
            }
        }

        /// <summary>
        /// sets reply channel (gui communication back to workflow)
        /// </summary>
        public ISelectProductionTaskScreenReply ReplyChannel
        {
            set
            {
                m_replyChannel = value;
            }
        }

        /// <summary>
        /// Sets allowed buttons
        /// </summary>
        public string[] AllowedButtons
        {
            set
            {
                m_allowedButtons = value;
            }
        }

        /// <summary>
        /// Sets Dataset which contains all necessary data about items that needs to be picked
        /// </summary>
        public DataSet DSPickItemsForProduction
        {
            set
            {
                // The data set is checked against the known pick-items layout before it is stored.
                PickItemsForProductionDataSet.ValidateMatchesDataSet(value);
                m_dsPickItemsForProduction = value;
            }
        }

        #endregion

        #region CONSTRUCTORS
        
        /// <summary>
        /// Constructor for SelectProductionTaskScreen class.
        /// </summary>
        public SelectProductionTaskScreen() : base()
        {
            s_log.Debug(".ctor -- Start");
            InitializeComponent();

            // Only these three toolbar actions are enabled; they reach RefreshContent, Time and
            // Back below.
            EnableToolBarButtons(ToolBarButtons.Back | ToolBarButtons.RefreshContent | ToolBarButtons.TimeRegistration);

            // Runs after InitializeComponent because the button fields are only created there.
            LoadListOfButtons();

            // Each grid row is drawn as an ItemsToPickVisualizer whose properties are filled from
            // the mapped data set columns.
            DataGridControlRowRenderer rowRenderer = new DataGridControlRowRenderer(typeof(ItemsToPickVisualizer)); 

            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.ITEMCODE.Name, "ItemCode")); 
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.ITEMDESCRIPTION.Name, "ItemDescription")); 
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.QUANTITY.Name, "Quantity")); 
            rowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(PickItemsForProductionDataSet.Columns.UOM.Name, "Uom")); 
                 
            m_dgItemsToPick.ControlRowRenderer = rowRenderer;
            s_log.Debug(".ctor -- End");
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// Occurs when screen loads.
        /// </summary>
        private void SelectProductionTaskScreen_Load(object sender, EventArgs e)
        {
            SetButtonVisibility();

            // Focus goes to the first button only when at least one allowed key was given, because
            // otherwise every button is hidden.
            if (m_btn1.Visible)
            {
                m_btn1.Focus();
            }

            m_productionOrderVisualizer.ItemDescription = m_productionInfo.ItemNameToProduce;
            m_productionOrderVisualizer.Customer = m_productionInfo.Customer;
            m_productionOrderVisualizer.DueDate = m_productionInfo.DueDate;
            m_productionOrderVisualizer.DocNum = m_productionInfo.ProductionOrderNumber.ToString();
            m_productionOrderVisualizer.Comments = m_productionInfo.ProductionComments;
            m_productionOrderVisualizer.CommentsLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_COMMENTS");
            m_productionOrderVisualizer.ItemCode = m_productionInfo.ItemCodeToProduce;
            m_productionOrderVisualizer.Uom = m_productionInfo.Uom;
            m_productionOrderVisualizer.IsDisassembly = m_productionInfo.IsDisassembly;
            m_productionOrderVisualizer.DueDateLabelText = GetMessage("MSG_LBL_PRODUCTION_ORDER_DUE_DATE");

            // A split order shows which batch is in progress and that batch's remaining quantity.
            // For example, with NrOfBatches 3, CurrentProdBatch 2 and
            // StillToProduceCurrentProdBatch 40, the quantity is 40; if the per-batch value is
            // null, the order's StillToProduce is shown instead.
            if (m_productionInfo.NrOfBatches.HasValue && m_productionInfo.NrOfBatches.Value > 1)
            {
                m_productionOrderVisualizer.ProdBatchInformation = GetMessage("MSG_PRD_BATCH_INFO", m_productionInfo.CurrentProdBatch.ToString(), m_productionInfo.NrOfBatches.Value.ToString());
                m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduceCurrentProdBatch.HasValue ? m_productionInfo.StillToProduceCurrentProdBatch.Value : m_productionInfo.StillToProduce;
            }
            else
            {
                // With no batches or a single batch, the batch line is blanked and the whole
                // remaining quantity is shown.
                m_productionOrderVisualizer.ProdBatchInformation = "";
                m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduce;
            }

            // Only the first table is bound; with no data set or no tables, the grid keeps its
            // designer data source of null.
            if (m_dsPickItemsForProduction != null && m_dsPickItemsForProduction.Tables.Count > 0)
            {
                m_dgItemsToPick.DataSource = m_dsPickItemsForProduction.Tables[0];
            }

            m_lblItemsToPick.Text = GetMessage("MSG_LBL_PRODUCTION_ORDER_ITEMS_STILL_TO_PICK");
            
        }
        /// <summary>
        /// Handles click event of the buttons.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            PrepareToSendReply();
            // The button's Tag holds the allowed key that SetButtonVisibility assigned, so the
            // workflow gets back the same string it supplied.
            m_replyChannel.ButtonClicked(Convert.ToString(((Button)sender).Tag));
        }

        /// <summary>
        /// Handles workflow refresh request.
        /// </summary>
        protected override void RefreshContent()
        {
            PrepareToSendReply();
            m_replyChannel.RefreshRequested();
        }


        /// <summary>
        /// Handles workflow time checkup request.
        /// </summary>
        protected override void Time()
        {
            PrepareToSendReply();
            m_replyChannel.TimeRequested();
        }

        /// <summary>
        /// Handles workflow back request.
        /// </summary>
        protected override void Back()
        {
            SendBackRequested();
        }

        /// <summary>
        /// Kept apart from Back so that the back reply follows the same prepare-then-send order as
        /// the other replies.
        /// </summary>
        private void SendBackRequested()
        {
            PrepareToSendReply();
            m_replyChannel.BackRequested();
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Shows the first N buttons, where N is the number of allowed keys, capped at six. Each
        /// visible button gets its key as Tag and its text set from that key. Hidden buttons get a
        /// row height of zero, so the visible rows share the panel; with three keys, rows 0–2 are
        /// 20 and rows 3–5 are 0.
        /// </summary>
        private void SetButtonVisibility()
        {
            for (int i = 0; i < m_listOfButtons.Length; i++)
            {
                // A null array hides every button.
                if (m_allowedButtons != null && m_allowedButtons.Length > i)
                {
                    m_listOfButtons[i].Visible = true;
                    m_listOfButtons[i].Tag = m_allowedButtons[i];
                    m_listOfButtons[i].SetHideKeyAndButtonText(this, m_allowedButtons[i]);
                    tlpButtons.RowStyles[i].Height = 20;
                }
                else
                {
                    m_listOfButtons[i].Visible = false;
                    tlpButtons.RowStyles[i].Height = 0;
                }
            }

        }

        /// <summary>
        /// Must run before SetButtonVisibility, which indexes this array.
        /// </summary>
        private void LoadListOfButtons()
        {
            m_listOfButtons = new Button[6];
            m_listOfButtons[0] = m_btn1;
            m_listOfButtons[1] = m_btn2;
            m_listOfButtons[2] = m_btn3;
            m_listOfButtons[3] = m_btn4;
            m_listOfButtons[4] = m_btn5;
            m_listOfButtons[5] = m_btn6;
        }

        #endregion

        #region IBaseScreen Members
        /// <summary>
        /// implementation of IBaseScreen
        /// </summary>
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            // The explicit IBaseScreen members only pass their values through to the matching
            // BaseScreen properties.
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set
            {
                base.ListOfQuickAccessButtons = value;
            }
        }

        string IBaseScreen.CallingWorkflow
        {
            set
            {
                base.CallingWorkflow = value;
            }
        }

        #endregion

        
    }
}
