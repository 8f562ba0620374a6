/*
 * Shows a touch screen where the operator enters a quantity for a production order. The caller
 * first sets the write-only properties, and OnLoad then copies them into the quantity entry
 * control, the order summary visualizer and the two maximum labels. The toolbar's Forward button
 * validates the entry and sends the current quantity through the reply channel, while Back sends a
 * back request. ReplyChannel must therefore be set before either button is used.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.WinGui.TouchScreen;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;


namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class EnterQuantityProductionScreen : BaseScreen, IEnterQuantityProductionScreen, IBaseScreen
    {
        private static readonly ILog s_log = LogProvider.GetLogger
                                               (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region private fields

        /// <summary>
        /// Receives the outcome of the screen, either QuantityEntered or BackRequested; if it is
        /// never set, pressing Forward or Back throws NullReferenceException.
        /// </summary>
        private IEnterQuantityProductionScreenReply m_replyChannel;

        private double m_initialQuantity;

        /// <summary>
        /// Null means there is no limit; the value both caps the entry control and decides whether
        /// the maximum caption is shown.
        /// </summary>
        private double? m_maximumQuantity;

        private string m_uom;

        private int m_numberOfDigitsAfterDecimal;

        /// <summary>
        /// Read member by member in OnLoad, so it has to be set before the screen is loaded.
        /// </summary>
        private ProductionInfo m_productionInfo;

        #endregion private fields

       

        public EnterQuantityProductionScreen()
        {
            InitializeComponent();
            // Turns on the Forward and Back toolbar buttons, which lead to the Forward and Back
            // overrides below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
        }
        #region IEnterQuantityProductionScreen Members

        public int NumberOfDigitsAfterDecimal
        {
            set { m_numberOfDigitsAfterDecimal = value; }
        }


        public IEnterQuantityProductionScreenReply ReplyChannel
        {
            set { m_replyChannel = value; }
        }

        public double InitialQuantity
        {
            set { m_initialQuantity = value; }
        }

        public double? MaximumQuantity
        {
            set { m_maximumQuantity = value; }
        }

        public string UOM
        {
            set { m_uom = value; }
        }

        public ProductionInfo ProductionInfo
        {
            set { m_productionInfo = value; }
        }

        #endregion

      
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The entry control starts at the initial quantity, with the given number of decimal
            // places and the optional maximum.
            qpQuantity.SetCurrentQuantity(m_initialQuantity, m_numberOfDigitsAfterDecimal, m_maximumQuantity);
            qpQuantity.UOM = m_uom;

            m_productionOrderVisualizer.QuantityToProduce = m_productionInfo.StillToProduce;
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


            // The caption appears only for a real limit: null or Double.MaxValue leave it blank,
            // while a maximum of 250 shows the localized caption next to 250.
            if (m_maximumQuantity.HasValue && m_maximumQuantity.Value != Double.MaxValue)

            {
                m_lblMaxQty.Text = GetMessage("MSG_LBL_MAXIMUM_QUANTITY");
            }
            else
            {
                m_lblMaxQty.Text = "";
            }
            
            // Set regardless of the caption; for null, Nullable ToString returns an empty string,
            // so both labels end up blank.
            m_lblMaxQuantityToProduce.Text = m_maximumQuantity.ToString();

            // Puts input focus on the quantity entry once the screen has loaded.
            qpQuantity.Focus();
        }

        protected override void Forward()
        {
            SendQuantityEntered();
        }

        protected override void Back()
        {
            SendBackRequested();
        }

        private void SendBackRequested()
        {
            PrepareToSendReply();

            m_replyChannel.BackRequested();
        }

        private void SendQuantityEntered()
        {
            // Stops here when the base screen's validation rejects the input, so no reply is sent.
            if (!ForwardValidation())
                return;

            // Runs on both the forward and the back path, always ahead of the reply-channel call.
            PrepareToSendReply();

            // Sends the value currently held by the entry control, not m_initialQuantity.
            m_replyChannel.QuantityEntered(qpQuantity.CurrentQuantity);
        }

        #region IBaseScreen MEMBERS

        /// <summary>
        /// These explicit IBaseScreen setters only pass each value on to the base class property of
        /// the same name.
        /// </summary>
        SlimScreen.Interfaces.IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set
            {
                base.BaseReplyChannel = value;
            }
        }

        Collections.TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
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
