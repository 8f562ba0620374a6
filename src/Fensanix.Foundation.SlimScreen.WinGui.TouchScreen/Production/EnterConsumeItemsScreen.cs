/*
 * A touch-screen step where the operator splits each on-line batch of a consumed item into used,
 * rest and, optionally, waste quantities, in a primary unit and, for catch-weight items, also in a
 * second unit. The caller sets the write-only properties before the screen loads. The Load handler
 * then builds the grid renderer, fills the labels, shows the optional controls, rounds the values
 * and computes the totals. Selecting a grid row copies its quantities into the text boxes, and
 * TextChanged handlers keep those boxes summing to the row's on-line quantity, with a shared lock
 * flag guarding them. Update validates the boxes and writes them back to the row; Forward checks
 * the used total against the limits before handing the data set to the reply channel, and Back
 * only asks the reply channel to go back.
 */
using System;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Customization;
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Production;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen.Production
{
    public partial class EnterConsumeItemsScreen : BaseScreen, IEnterConsumeItemsScreen
    {
        /// <summary>
        /// One logger for the whole class, named after the declaring type found through reflection;
        /// it is used only for the constructor's start and end debug messages.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
              
        public EnterConsumeItemsScreen()
        {
            s_log.Debug(".ctor -- Start");
            // InitializeComponent must run first, because it creates every control and wires the
            // event handlers the rest of the class relies on.
            InitializeComponent();
            // Only the Forward and Back toolbar buttons are enabled; they lead to the overridden
            // Forward and Back methods below.
            EnableToolBarButtons(ToolBarButtons.Forward | ToolBarButtons.Back);
            s_log.Debug(".ctor -- End");
        }

        #region Fields

        /// <summary>
        /// Set by the caller through ReplyChannel. Back and Forward call it without a null check,
        /// so it must be assigned before the operator can use either button.
        /// </summary>
        private IEnterConsumeItemsScreenReply m_replyChannel;
        /// <summary>
        /// Inclusive lower bound for the summed used quantity. It is rounded on Load and then
        /// checked by CalculateTotalQuantity (colour) and Forward (blocking).
        /// </summary>
        private double m_quantityToConsomeLowerLimit;
        /// <summary>
        /// Target quantity in the primary unit. The difference label shows this value minus the
        /// total used.
        /// </summary>
        private double m_quantityToConsume;
        private double m_quantityUom2ToConsume;
        private double m_quantityToConsomeUpperLimit;
        /// <summary>
        /// Recomputed from every row by CalculateTotalQuantity and kept for Forward, which compares
        /// it against the two limits.
        /// </summary>
        private double m_totalQuantityUsed;
        private double m_totalQuantityUom2Used;
        /// <summary>
        /// Factor that turns a primary-unit quantity into a second-unit quantity in the TextChanged
        /// handlers. For example, used 4 with a factor of 0.5 gives a second-unit used of 2.
        /// </summary>
        private double m_weightByPiece;
        /// <summary>
        /// Decides whether waste columns are mapped and waste controls are shown. It also decides
        /// which box absorbs the remainder when the operator edits used or rest: rest or used when
        /// waste is off, waste when it is on.
        /// </summary>
        private bool m_useWaste;
        /// <summary>
        /// Turns on the second-unit boxes, the second-unit rounding in the grid, the second-unit
        /// totals and the weight derivation in the TextChanged handlers.
        /// </summary>
        private bool m_isCatchWeight;
        /// <summary>
        /// Table 0 holds one row per batch on the line. The grid is bound to it, so cell writes
        /// change this data set, and Forward passes the same instance back.
        /// </summary>
        private DataSet m_dsConsumeItems;
        /// <summary>
        /// Decimal places for primary-unit rounding and display. When it is zero, the key filter
        /// also refuses any decimal separator in the primary boxes.
        /// </summary>
        private int m_numbersOfDigitsAfterDecimal;
        private int m_numbersOfDigitsAfterDecimalUom2;
        /// <summary>
        /// Built from the digit count by the NumbersOfDigitsAfterDecimal setter. It stays null if
        /// that setter is never called.
        /// </summary>
        private string m_qtyFormatString;
        private string m_qtyUom2FormatString;
        /// <summary>
        /// Snapshot of the selected row's primary and second-unit values, filled by SetCurrentData.
        /// </summary>
        private double m_used;
        private double m_rest;
        private double m_waste;
        private double m_usedUom2;
        private double m_restUom2;
        private double m_wasteUom2;
        /// <summary>
        /// Units taken from the first data row on Load and appended to the quantity and difference
        /// labels.
        /// </summary>
        private string m_uom;
        private string m_uom2;
        /// <summary>
        /// Re-entrancy guard shared by the four TextChanged handlers. Each handler writes into
        /// sibling boxes, which raises their TextChanged. The flag makes those nested calls return
        /// at once, so only the edit the operator made drives the recalculation.
        /// </summary>
        private bool m_txtLocked;

        #endregion

        #region IEnterConsumeItemsScreen Members

        /// <summary>
        /// The properties in this region are write-only inputs. The caller sets them before the
        /// screen is shown, and Load and the handlers read the backing fields.
        /// </summary>
        public IEnterConsumeItemsScreenReply ReplyChannel
        {
            set { this.m_replyChannel = value; }
        }

        public double TotalQuantityToConsumeLowerLimit
        {
            set { this.m_quantityToConsomeLowerLimit = value; }
        }

        public double TotalQuantityToConsume
        {
            set { this.m_quantityToConsume = value; }
        }
        public double TotalQuantityUom2ToConsume
        {
            set { this.m_quantityUom2ToConsume = value; }
        }
        public bool UseWaste
        {
            set { this.m_useWaste = value; }
        }

        public double TotalQuantityToConsumeUpperLimit
        {
            set { this.m_quantityToConsomeUpperLimit = value; }
        }

        public int NumbersOfDigitsAfterDecimal
        {
            set
            {
                this.m_numbersOfDigitsAfterDecimal = value;
                // A value of 3 gives "F3", which formats 12.5 as "12.500".
                m_qtyFormatString = String.Format("F{0}", value);
            }
        }

        public int NumbersOfDigitsAfterDecimalUom2
        {
            set
            {
                this.m_numbersOfDigitsAfterDecimalUom2 = value;
                // Same rule for the second unit: a value of 1 gives "F1", so 7.25 displays with
                // one decimal.
                m_qtyUom2FormatString = String.Format("F{0}", m_numbersOfDigitsAfterDecimalUom2);
            }
        }

        public bool IsCatchWeight
        {
            set { m_isCatchWeight = value; }
        }
        public double WeightByPiece
        {
            set { m_weightByPiece = value; }
        }

        public DataSet DSConsumeItems
        {
            set
            {
                // Validation runs before the assignment, so if it throws, the field keeps its
                // previous data set.
                KnownDataSets.ConsumeItemsForProductionDataSet.ValidateMatchesDataSet(value);
                this.m_dsConsumeItems = value;
            }
        }

        /// <summary>
        /// The order here matters. The renderer is set before the data source is bound, the limits
        /// are rounded before CalculateTotalQuantity compares against them, and the grid must be
        /// bound before RoundQuantityInGrid walks its rows.
        /// </summary>
        private void EnterConsumeItemsScreen_Load(object sender, EventArgs e)
        {
            // The renderer draws each row with an ItemsToConsumeVisualizer. Each mapping below
            // links a data-set column name to a property name on that visualizer.
            DataGridControlRowRenderer controlRowRenderer = new DataGridControlRowRenderer(typeof(ItemsToConsumeVisualizer));

            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.BATCHNUMBER.Name, "BatchNumber"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.BESTBEFOREDATE.Name, "BestBeforeDate"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY.Name, "QuantityOnLine"));
            // The waste columns are mapped only when waste is in use, so the visualizer's waste
            // properties are left unset otherwise.
            if (m_useWaste)
            {
                controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name, "QuantityWaste"));
            }
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name, "QuantityRest"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name, "QuantityUsed"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name, "QuantityUom2OnLine"));
            if (m_useWaste)
            {
                controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name, "QuantityUom2Waste"));
            }
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name, "QuantityUom2Rest"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name, "QuantityUom2Used"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.SSCC.Name, "SSCC"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.UOM.Name, "Uom"));
            controlRowRenderer.PropertyMappings.Add(new DataGridControlRowRendererPropertyMapping(KnownDataSets.ConsumeItemsForProductionDataSet.Columns.UOM2.Name, "Uom2"));
            m_dgItemsToConsume.ControlRowRenderer = controlRowRenderer;

            m_lblMessage.Text = GetMessage("MSG_LBL_ITEM_TO_CONSUME");

            // The first row supplies the item code, description and units for the whole screen.
            // With no rows, the description keeps its designer text and both units stay null, so
            // the quantity labels show the number followed by a space.
            if (m_dsConsumeItems.Tables[0].Rows.Count > 0)
            {
                // The cast with 'as' yields null when the item code is not a string, and the
                // concatenation then shows just " - " plus the description.
                m_lblProductDescription.Text = m_dsConsumeItems.Tables[0].Rows[0][KnownDataSets.ConsumeItemsForProductionDataSet.Columns.ITEMCODE.Name] as String + " - " + m_dsConsumeItems.Tables[0].Rows[0][KnownDataSets.ConsumeItemsForProductionDataSet.Columns.ITEMDESCRIPTION.Name];
                m_uom = m_dsConsumeItems.Tables[0].Rows[0][KnownDataSets.ConsumeItemsForProductionDataSet.Columns.UOM.Name] as String;
                m_uom2 = m_dsConsumeItems.Tables[0].Rows[0][KnownDataSets.ConsumeItemsForProductionDataSet.Columns.UOM2.Name] as String;
            }

            m_lblQuantityOnLine.Text = GetMessage("MSG_LBL_QUANTITY_ON_LINE");
            m_lblQuantityRest.Text = GetMessage("MSG_LBL_QUANTITY_REST");
            m_lblQuantityUsed.Text = GetMessage("MSG_LBL_QUANTITY_USED");
            m_lblBatchNumber.Text = GetMessage("MSG_LBL_BATCH_NUMBER");
            m_lblBestBeforeDate.Text = GetMessage("MSG_LBL_BEST_BEFORE_DATE");
            m_lblProductData.Text = GetMessage("MSG_LBL_PRODUCT_DATA");
            m_lblChangeQuantityRest.Text = GetMessage("MSG_LBL_QUANTITY_REST");
            m_lblChangeQuantityUsed.Text = GetMessage("MSG_LBL_QUANTITY_USED");
            m_lblWeight.Text = GetMessage("MSG_LBL_WEIGHT");
            // The waste box and its labels are hidden by the designer and become visible only
            // here, when waste is in use.
            if (m_useWaste)
            {
                m_lblChangeQuantityWaste.Text = GetMessage("MSG_LBL_QUANTITY_WASTE");
                m_lblQuantityWaste.Text = GetMessage("MSG_LBL_QUANTITY_WASTE");
                m_txtQuantityWaste.Visible = true;
                m_lblQuantityWaste.Visible = true;
                m_lblChangeQuantityWaste.Visible = true;
            }
            // Catch-weight items show the second-unit used and rest boxes and the second-unit
            // target. The second-unit waste box is shown only when waste is also in use.
            if (m_isCatchWeight)
            {
                m_lblWeight.Visible = true;
              
                m_txtQuantityUom2Rest.Visible = true;
                m_txtQuantityUom2Waste.Visible = m_useWaste;
                m_txtQuantityUom2Used.Visible = true;
                m_lblQuantityUom2ToConsume.Visible = true;

                m_lblTotalUsed.Visible = true;
                m_lblTotalRest.Visible = true;
                m_lblTotalOnLine.Visible = true;

            }


            m_lblTotal.Text = GetMessage("MSG_LBL_TOTAL");
            m_lblQuantityToConsumeLabel.Text = GetMessage("MSG_LBL_QUANTITY_TO_CONSUME");
            // The limits and targets are rounded to the same precision the operator enters. This
            // keeps the comparisons in CalculateTotalQuantity and Forward working on displayed
            // values.
            m_quantityToConsomeLowerLimit = FormattingHelper.RoundSAPDecimal(m_quantityToConsomeLowerLimit, this.m_numbersOfDigitsAfterDecimal);
            m_quantityToConsume = FormattingHelper.RoundSAPDecimal(m_quantityToConsume, this.m_numbersOfDigitsAfterDecimal);
            m_quantityUom2ToConsume = FormattingHelper.RoundSAPDecimal(m_quantityUom2ToConsume, this.m_numbersOfDigitsAfterDecimalUom2);
            m_quantityToConsomeUpperLimit = FormattingHelper.RoundSAPDecimal(m_quantityToConsomeUpperLimit, this.m_numbersOfDigitsAfterDecimal);
            // Two-step format: the inner call builds, for example, "{0:F2} kg" from "F2" and "kg",
            // with the doubled braces keeping a literal placeholder. The outer call then turns
            // 12.5 into "12.50 kg".
            m_lblQuantityToConsume.Text = string.Format(string.Format("{{0:{0}}} {1}", m_qtyFormatString, m_uom), m_quantityToConsume);
            m_lblQuantityUom2ToConsume.Text = string.Format(string.Format("{{0:{0}}} {1}", m_qtyUom2FormatString, m_uom2), m_quantityUom2ToConsume);

            m_lblDifferenceLabel.Text = GetMessage("MSG_LBL_DIFFERENCE");

            // The update button gets its localized text from the message key, with this screen
            // passed in as the owner.
            m_btnUpdate.SetHideKeyAndButtonText(this, "MSG_BUTTON_UPDATE");
            if (m_dsConsumeItems != null && m_dsConsumeItems.Tables.Count > 0)
            {
                m_dgItemsToConsume.DataSource = m_dsConsumeItems.Tables[0];
            }
            // Rounding comes before totalling so the totals sum the same rounded values that the
            // grid shows.
            RoundQuantityInGrid();
            CalculateTotalQuantity();
        }

        /// <summary>
        /// Rewrites each bound row's used, rest and waste cells rounded to the primary precision.
        /// The writes go through the grid into the bound DataTable.
        /// </summary>
        private void RoundQuantityInGrid()
        {
            foreach (DataGridViewRow row in m_dgItemsToConsume.DataGridView.Rows)
            {
                row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                // The second-unit cells are rounded only for catch-weight items, and with the
                // second-unit precision.
                if (this.m_isCatchWeight)
                {
                    row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                    row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                    row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name].Value = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(row.Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                }
            }
        }

        /// <summary>
        /// Sums all rows of table 0, colours the difference label, and refreshes the total labels.
        /// It is called after Load and after every successful Update.
        /// </summary>
        private void CalculateTotalQuantity()
        {       
            m_totalQuantityUsed = 0;
            double totalQuantityRest = 0;
            double totalQuantityWaste = 0;
            double totalQuantityOnLine = 0;

            m_totalQuantityUom2Used = 0;
            double totalQuantityUom2Rest = 0;
            double totalQuantityUom2Waste = 0;
            double totalQuantityUom2OnLine = 0;

            // This reads the DataTable rows, not the grid rows, so it sees values written through
            // grid cells only once they have reached the bound table.
            foreach (DataRow row in m_dsConsumeItems.Tables[0].Rows)
            {
                m_totalQuantityUsed += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name]);
                totalQuantityRest += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name]);
                totalQuantityWaste += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name]);
                totalQuantityOnLine += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY.Name]);

                m_totalQuantityUom2Used += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name]);
                totalQuantityUom2Rest += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name]);
                totalQuantityUom2Waste += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name]);
                totalQuantityUom2OnLine += Convertor.ConvertToDouble(row[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name]);
                
            }
            // Only the used totals are rounded, to 6 places, to drop floating residue such as 0.1
            // + 0.2 = 0.30000000000000004, which becomes 0.3. The other totals are printed
            // unrounded.
            m_totalQuantityUsed = FormattingHelper.RoundSAPDecimal(m_totalQuantityUsed, 6);
            m_totalQuantityUom2Used = FormattingHelper.RoundSAPDecimal(m_totalQuantityUom2Used, 6);
            m_lblTotalUsed.Text = m_totalQuantityUsed.ToString();
            m_lblTotalRest.Text = totalQuantityRest.ToString();
            // The waste total is written only when waste is in use. Otherwise that label keeps the
            // empty text it got from the designer.
            if (m_useWaste)
            {
                m_lblTotalWaste.Text = totalQuantityWaste.ToString();
            }

            m_lblTotalOnLine.Text = totalQuantityOnLine.ToString();
            if (m_isCatchWeight)
            {
                m_lblTotalUsedUom2.Text = m_totalQuantityUom2Used.ToString();
                m_lblTotalRestUom2.Text = totalQuantityUom2Rest.ToString();
                if (m_useWaste)
                {
                    m_lblTotalWasteUom2.Text = totalQuantityUom2Waste.ToString();
                }

                m_lblTotalOnLineUom2.Text = totalQuantityUom2OnLine.ToString();
            }
            else
            {
                // Non-catch-weight items clear all second-unit totals, so that row of labels shows
                // nothing.
                m_lblTotalUsedUom2.Text = "";
                m_lblTotalRestUom2.Text = "";
                m_lblTotalWasteUom2.Text = "";
                m_lblTotalOnLineUom2.Text = "";
            }
            // Target 10, total used 7.5, format "F2" and unit "kg" give "2.50 kg". Changing the
            // text can raise m_lblDifference_TextChanged, but the style chosen below is set
            // afterwards and is the one that remains.
            m_lblDifference.Text = string.Format("{0} {1}", (m_quantityToConsume - m_totalQuantityUsed).ToString(m_qtyFormatString), m_uom);

            // Gold when the total used matches the target within 0.000001, the same scale as the
            // 6-digit rounding above.
            if (Math.Abs(m_totalQuantityUsed - m_quantityToConsume) < 0.000001)
            {
                this.m_lblDifference.Style = LabelStyle.Gold;
            }
            else if (m_totalQuantityUsed >= m_quantityToConsomeLowerLimit && m_totalQuantityUsed <= this.m_quantityToConsomeUpperLimit)
            {
                this.m_lblDifference.Style = LabelStyle.Green;
            }
            else
            {
                this.m_lblDifference.Style = LabelStyle.Red;
            }
        }

        protected override void Back()
        {
            // Back skips every quantity check and only notifies the reply channel.
            SendBackRequested();
        }

        private void SendBackRequested()
        {
            // PrepareToSendReply from the base screen runs before each reply. Forward follows the
            // same order.
            PrepareToSendReply();
            this.m_replyChannel.BackRequested();
        }

        protected override void Forward()
        {          
            // Same inclusive range that colours the label Green. A total outside it blocks
            // Forward, shows the error, focuses the used box and returns before the base
            // validation.
            if (m_totalQuantityUsed < m_quantityToConsomeLowerLimit || m_totalQuantityUsed > m_quantityToConsomeUpperLimit)
            {
                NotifyInvalidInput(GetMessage("MSG_ERROR_CONSUME_QUANTITY_TOTAL_INCORRECT"), false);
                this.m_txtQuantityUsed.Focus();
                return;
            }
            // The base screen's own validation runs only after the quantity range check passes,
            // and it can still cancel the reply.
            if (!base.ForwardValidation())
            {
                return;
            }
            PrepareToSendReply();
            // The data set sent on is the same instance the grid edited, so it carries every
            // quantity the operator confirmed with Update.
            this.m_replyChannel.DataEntered(this.m_dsConsumeItems);
        }

        /// <summary>
        /// Key filter for the primary-unit boxes. It accepts digits, backspace, and one decimal
        /// separator when decimals are allowed and the box has none yet. Any other key is marked
        /// handled and discarded.
        /// </summary>
        private void m_txtQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the first character of the culture's decimal separator is used.
            var decSep = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            bool firstTimeDecimalSeparator = ((sender as System.Windows.Forms.TextBox).Text.IndexOf(decSep) < 0);
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || ((m_numbersOfDigitsAfterDecimal != 0 && (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == decSep)) && firstTimeDecimalSeparator || e.KeyChar == (char)Keys.Back))
            {
                if (m_numbersOfDigitsAfterDecimal != 0 && (e.KeyChar == '.' || e.KeyChar == ','))
                {
                    if (firstTimeDecimalSeparator)
                    {
                        // '.' and ',' are both replaced with the current culture's separator, so the
                        // box only ever holds that one character. firstTimeDecimalSeparator
                        // searches only for that character, so an unconverted '.' in a comma
                        // culture would let a second separator through.
                        e.KeyChar = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter for the second-unit boxes, except that the second-unit digit count decides
        /// whether a separator is allowed.
        /// </summary>
        private void m_txtWeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            var decSep = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            bool firstTimeDecimalSeparator = ((sender as System.Windows.Forms.TextBox).Text.IndexOf(decSep) < 0);
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') 
                || (m_numbersOfDigitsAfterDecimalUom2 != 0 && (e.KeyChar == '.' || e.KeyChar == ',' || e.KeyChar == decSep) && firstTimeDecimalSeparator) 
                || e.KeyChar == (char)Keys.Back)
            {
                if (m_numbersOfDigitsAfterDecimalUom2 != 0 && (e.KeyChar == '.' || e.KeyChar == ','))
                {
                    if (firstTimeDecimalSeparator)
                    {
                        // In a culture whose separator is ",", typing "." into "12" enters "12,",
                        // so the box only ever holds the culture's separator.
                        e.KeyChar = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the selected row's six quantities into the fields and the text boxes. Each text
        /// assignment can raise that box's TextChanged handler, which recalculates sibling boxes
        /// from the row's on-line quantity, and the used box is written last among the primary
        /// boxes.
        /// </summary>
        private void SetCurrentData()
        {
            // With no selected row, nothing is copied and the boxes keep their previous contents.
            if (m_dgItemsToConsume.DataGridView.SelectedRows.Count > 0)
            {
                m_waste = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name].Value);
                m_rest = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name].Value);
                m_used = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name].Value);
                m_wasteUom2 = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name].Value);
                m_restUom2 = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name].Value);
                m_usedUom2 = Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name].Value);

                // Waste values pass through TruncateDouble before display, while rest and used are
                // shown exactly as Convert.ToString renders them.
                m_txtQuantityWaste.Text = Convert.ToString(FormattingHelper.TruncateDouble(m_waste));
                m_txtQuantityRest.Text = Convert.ToString(m_rest);
                m_txtQuantityUsed.Text = Convert.ToString(m_used);
                m_txtQuantityUom2Waste.Text = Convert.ToString(FormattingHelper.TruncateDouble(m_wasteUom2));
                m_txtQuantityUom2Rest.Text = Convert.ToString(m_restUom2);
                m_txtQuantityUom2Used.Text = Convert.ToString(m_usedUom2);
                // Focus moves to the used box so typing on the numeric keyboard starts there.
                m_txtQuantityUsed.Focus();
            }
        }

        private void m_dgItemsToConsume_SelectionChanged(object sender, EventArgs e)
        {
            // Every selection change reloads the boxes from the newly selected row.
            SetCurrentData();
        }

        private void m_lblDifference_TextChanged(object sender, EventArgs e)
        {
            // The label becomes Gold only when its text is exactly "0", and Red otherwise.
            // CalculateTotalQuantity sets the style again after it changes the text.
            if (m_lblDifference.Text == "0")
            {
                this.m_lblDifference.Style = LabelStyle.Gold;
            }
            else
            {
                this.m_lblDifference.Style = LabelStyle.Red;
            }
        }

        /// <summary>
        /// Reads the selected row's on-line quantity and the boxes, rounds them, and checks three
        /// rules. Only if all pass does it write the boxes into the row's cells, recompute the
        /// totals and reload the boxes.
        /// </summary>
        private void m_btnUpdate_Click(object sender, EventArgs e)
        {
            if (m_dgItemsToConsume.DataGridView.SelectedRows.Count > 0)
            {

                var quantity = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                // An empty box counts as 0 here.
                var used = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUsed.Text) ? "0" : m_txtQuantityUsed.Text), this.m_numbersOfDigitsAfterDecimal);
                var waste = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityWaste.Text) ? "0" : m_txtQuantityWaste.Text), this.m_numbersOfDigitsAfterDecimal);
                var rest = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityRest.Text) ? "0" : m_txtQuantityRest.Text), this.m_numbersOfDigitsAfterDecimal);

                // These stay 0 unless the item is catch-weight. The second-unit checks below then
                // always pass, and the second-unit cells are written as 0.
                var quantityUom2 = 0.0;
                var usedUom2 = 0.0;
                var wasteUom2 = 0.0;
                var restUom2 = 0.0;
               
                if (m_isCatchWeight)
                {
                    quantityUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                    usedUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Used.Text) ? "0" : m_txtQuantityUom2Used.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    wasteUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Waste.Text) ? "0" : m_txtQuantityUom2Waste.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    restUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Rest.Text) ? "0" : m_txtQuantityUom2Rest.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                }

                if (quantity != FormattingHelper.RoundSAPDecimal(used + waste + rest, this.m_numbersOfDigitsAfterDecimal) || waste < 0 || rest < 0 || used < 0)
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_CONSUME_QUANTITY_LINE_INCORRECT"), false);
                    this.m_txtQuantityUsed.Focus();
                    return;
                }

                // A negative second-unit rest is rejected only while the primary rest is positive.
                // Negative second-unit used or waste is always rejected.
                if (wasteUom2 < 0 || (rest > 0 && restUom2 < 0) || usedUom2 < 0 || ((waste == 0 && wasteUom2 > 0)))
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_CONSUME_QUANTITY_UOM2_NEGATIVE_LINE_INCORRECT"), false);
                    this.m_txtQuantityUsed.Focus();
                    return;
                }

                // A second-unit part may not be positive while its primary counterpart is zero.
                // For example, used 0 with a second-unit used of 2.1 is refused.
                if ((waste == 0 && wasteUom2 > 0) || (used == 0 && usedUom2 > 0) || (rest == 0 && restUom2 > 0))
                {
                    NotifyInvalidInput(GetMessage("MSG_ERROR_CONSUME_QUANTITY_WEIGHT_LINE_INCORRECT"), false);
                    this.m_txtQuantityUsed.Focus();
                    return;
                }

                // These writes reach m_dsConsumeItems through the bound grid, and
                // CalculateTotalQuantity reads them from there next.
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE.Name].Value = waste;
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST.Name].Value = rest;
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED.Name].Value = used;
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYWASTE_UOM2.Name].Value = wasteUom2;
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYREST_UOM2.Name].Value = restUom2;
                m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITYUSED_UOM2.Name].Value = usedUom2;     
                // Totals first, then SetCurrentData reloads the boxes from the rounded cell
                // values, then Refresh redraws the rows.
                CalculateTotalQuantity();
                SetCurrentData();
                m_dgItemsToConsume.Refresh();
            }
        }

        /// <summary>
        /// Selecting the whole text on focus or click means the next number typed replaces the old
        /// value instead of appending to it.
        /// </summary>
        private void m_txtQuantity_Enter(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.TextBox).SelectAll();
        }

        private void m_txtQuantity_Click(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.TextBox).SelectAll();
        }

        private void m_txtQuantityUsed_TextChanged(object sender, EventArgs e)
        {
            if (m_txtLocked)
            {
                return;
            }

            // The lock is set before any sibling box is written, so their handlers return
            // immediately.
            m_txtLocked = true;

            try
            {
                // The on-line quantities come from the selected grid row, not from the boxes.
                var quantity = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                var quantityUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                var used = 0.0;
                if (!m_useWaste)
                {

                    // A box holding only the decimal separator, as happens while the operator
                    // starts typing ",5", counts as 0, the same as an empty box.
                    used = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUsed.Text) || m_txtQuantityUsed.Text == Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator ? "0" : m_txtQuantityUsed.Text), this.m_numbersOfDigitsAfterDecimal);
                    // The difference is written unrounded through Convert.ToString.
                    m_txtQuantityRest.Text = Convert.ToString(quantity - used);
                    if (m_isCatchWeight)
                    {
                        var usedUom2 = FormattingHelper.RoundSAPDecimal(used * m_weightByPiece, this.m_numbersOfDigitsAfterDecimalUom2);
                        m_txtQuantityUom2Used.Text = usedUom2.ToString();
                        m_txtQuantityUom2Rest.Text = FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2, this.m_numbersOfDigitsAfterDecimalUom2).ToString();
                    }
                }
                else
                {
                    used = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUsed.Text) || m_txtQuantityUsed.Text == Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator ? "0" : m_txtQuantityUsed.Text), this.m_numbersOfDigitsAfterDecimal);
                    var rest = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityRest.Text) ? "0" : m_txtQuantityRest.Text), this.m_numbersOfDigitsAfterDecimal);
                    // With waste in use, waste absorbs the remainder and the rest box is left as
                    // typed.
                    m_txtQuantityWaste.Text = Convert.ToString(quantity - used - rest);
                    if (m_isCatchWeight)
                    {
                        var usedUom2 = FormattingHelper.RoundSAPDecimal(used * m_weightByPiece, this.m_numbersOfDigitsAfterDecimalUom2);
                        // This parses the waste box that was just written above, so it reflects
                        // the new remainder.
                        var wasteUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityWaste.Text) ? "0" : m_txtQuantityWaste.Text), this.m_numbersOfDigitsAfterDecimal);
                        var restUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Rest.Text) ? "0" : m_txtQuantityUom2Rest.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                        m_txtQuantityUom2Used.Text = usedUom2.ToString();

                        if (wasteUom2 > 0)
                        {
                            m_txtQuantityUom2Waste.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                        }
                        else
                        {
                            m_txtQuantityUom2Waste.Text = "0";
                            m_txtQuantityUom2Rest.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                        }
                    }
                }
            }
            finally 
            {
                // Cleared in finally so a parse exception cannot leave the lock set, which would
                // make every later edit be ignored.
                m_txtLocked = false;
            }
        }

        /// <summary>
        /// Mirror of the used handler, with rest as the edited value. Without waste, used takes the
        /// remainder; with waste, waste does.
        /// </summary>
        private void m_txtQuantityRest_TextChanged(object sender, EventArgs e)
        {
            if (m_txtLocked)
            {
                return;
            }

            m_txtLocked = true;
            try
            {
                var quantity = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY.Name].Value), this.m_numbersOfDigitsAfterDecimal);
                var rest = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityRest.Text) || m_txtQuantityRest.Text == Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator ? "0" : m_txtQuantityRest.Text), this.m_numbersOfDigitsAfterDecimal);
                var quantityUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);

                if (!m_useWaste)
                {

                    m_txtQuantityUsed.Text = Convert.ToString(quantity - rest);
                    if (m_isCatchWeight)
                    {
                        // The second-unit rest is derived from the primary rest with the weight
                        // factor. The second-unit used, or the second-unit waste, then absorbs the
                        // rest of the second-unit on-line quantity.
                        var restUom2 = FormattingHelper.RoundSAPDecimal(rest * m_weightByPiece, this.m_numbersOfDigitsAfterDecimalUom2);
                        m_txtQuantityUom2Rest.Text = restUom2.ToString();
                        m_txtQuantityUom2Used.Text = FormattingHelper.RoundSAPDecimal(quantityUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2).ToString();
                    }
                }
                else
                {
                    var used = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUsed.Text) ? "0" : m_txtQuantityUsed.Text), this.m_numbersOfDigitsAfterDecimal);
                    m_txtQuantityWaste.Text = Convert.ToString(quantity - used - rest);
                    if (m_isCatchWeight)
                    {
                        var restUom2 = FormattingHelper.RoundSAPDecimal(rest * m_weightByPiece, this.m_numbersOfDigitsAfterDecimalUom2);
                        var wasteUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityWaste.Text) ? "0" : m_txtQuantityWaste.Text), this.m_numbersOfDigitsAfterDecimal);
                        var usedUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Used.Text) ? "0" : m_txtQuantityUom2Used.Text), this.m_numbersOfDigitsAfterDecimalUom2);

                        m_txtQuantityUom2Rest.Text = restUom2.ToString();

                        // Same rule as in the used handler: a positive primary waste makes the
                        // second-unit waste absorb the remainder. Otherwise the second-unit waste
                        // is zeroed and the second-unit used absorbs it.
                        if (wasteUom2 > 0)
                        {
                            m_txtQuantityUom2Waste.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - restUom2 - usedUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                        }
                        else
                        {
                            m_txtQuantityUom2Waste.Text = "0";
                            m_txtQuantityUom2Used.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                        }
                    }
                }
            }
            finally
            {
                m_txtLocked = false;
            }
   
        }

      /// <summary>
      /// The second-unit rest was edited directly. Only second-unit boxes are recalculated, and the
      /// primary boxes are left untouched.
      /// </summary>
      private void m_txtQuantityUom2Rest_TextChanged(object sender, EventArgs e)
        {

            if (m_txtLocked)
            {
                return;
            }
            m_txtLocked = true;
        
            try
            {
                var quantityUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                var restUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Rest.Text) || m_txtQuantityUom2Rest.Text == Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator ? "0" : m_txtQuantityUom2Rest.Text), this.m_numbersOfDigitsAfterDecimalUom2);
               
                if (!m_useWaste)
                {
                    // Without waste, the second-unit used is on-line minus rest. For example, 5
                    // minus 1.2 gives 3.8.
                    m_txtQuantityUom2Used.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                }
                else
                {
                    var usedUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Used.Text) ? "0" : m_txtQuantityUom2Used.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    var waste = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityWaste.Text) ? "0" : m_txtQuantityWaste.Text), this.m_numbersOfDigitsAfterDecimal);
                    var wasteUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Waste.Text) ? "0" : m_txtQuantityUom2Waste.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    // The primary waste box decides which second-unit box absorbs the remainder.
                    // If it is positive, the second-unit waste does; otherwise the second-unit
                    // used is recalculated, minus any second-unit waste still in its box.
                    if (waste > 0)
                    {
                        m_txtQuantityUom2Waste.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                    }
                    else
                    {
                        m_txtQuantityUom2Used.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - wasteUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                    }
                }
            }
            finally
            {
                m_txtLocked = false;
            }
        }

        /// <summary>
        /// The second-unit used was edited directly. Only second-unit boxes are recalculated.
        /// </summary>
        private void m_txtQuantityUom2Used_TextChanged(object sender, EventArgs e)
        {
            if (m_txtLocked)
            {
                return;
            }
            m_txtLocked = true;
           
            try
            {
                var quantityUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(m_dgItemsToConsume.DataGridView.SelectedRows[0].Cells[KnownDataSets.ConsumeItemsForProductionDataSet.Columns.QUANTITY_UOM2.Name].Value), this.m_numbersOfDigitsAfterDecimalUom2);
                var usedUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Used.Text) || m_txtQuantityUom2Used.Text == Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator ? "0" : m_txtQuantityUom2Used.Text), this.m_numbersOfDigitsAfterDecimalUom2);

                if (!m_useWaste)
                {
                    // Without waste, the second-unit rest is on-line minus used. For example, 5
                    // minus 3.8 gives 1.2.
                    m_txtQuantityUom2Rest.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                }
                else
                {
                    var restUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Rest.Text) ? "0" : m_txtQuantityUom2Rest.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    var waste = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityWaste.Text) ? "0" : m_txtQuantityWaste.Text), this.m_numbersOfDigitsAfterDecimal);
                    var wasteUom2 = FormattingHelper.RoundSAPDecimal(Convert.ToDouble(String.IsNullOrEmpty(m_txtQuantityUom2Waste.Text) ? "0" : m_txtQuantityUom2Waste.Text), this.m_numbersOfDigitsAfterDecimalUom2);
                    // A positive primary waste sends the remainder to the second-unit waste.
                    // Otherwise the second-unit rest takes on-line minus used, and the second-unit
                    // waste box is left as it is.
                    if (waste > 0)
                    {
                        m_txtQuantityUom2Waste.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2 - restUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                    }
                    else
                    {
                        m_txtQuantityUom2Rest.Text = Convert.ToString(FormattingHelper.RoundSAPDecimal(quantityUom2 - usedUom2, this.m_numbersOfDigitsAfterDecimalUom2));
                    }
                }
            }
            finally
            {
                // Cleared in finally, as in the other handlers, so the sibling boxes react to the
                // next edit even after a failed parse.
                m_txtLocked = false;
            }

        }
    }

    #endregion
}
