using System;
using System.Windows.Forms;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Tools.GarviRa.UI.Controls
{
    /// <summary>
    /// Class for editable disabled button cell.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {

        /// <summary>
        /// Within this class only Paint reads this flag. It changes how the button is drawn, not
        /// how the cell handles clicks.
        /// </summary>
        private bool enabledValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridViewDisableButtonCell"/> class.
        /// </summary>
        public DataGridViewDisableButtonCell()
        {
            // New cells, including the column's template, start enabled.
            this.enabledValue = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.enabledValue;
            }
            set
            {
                this.enabledValue = value;
            }
        }

        /// <summary>
        /// Clone implementation.
        /// </summary>
        /// <returns>
        /// The clone of object.
        /// </returns>
        public override object Clone()
        {
            // The grid clones the template for every new row. The base clone does not know about
            // Enabled, so without the copy below every clone would fall back to the constructor's
            // true.
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell) base.Clone();

            cell.Enabled = this.Enabled;

            return cell;
        }

        /// <summary>
        /// Paint implementation for DataGridViewDisableButtonCell.
        /// </summary>
        /// <param name="graphics">
        /// The graphics.
        /// </param>
        /// <param name="clipBounds">
        /// The clip Bounds.
        /// </param>
        /// <param name="cellBounds">
        /// The cell Bounds.
        /// </param>
        /// <param name="rowIndex">
        /// The row Index.
        /// </param>
        /// <param name="elementState">
        /// The element State.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="formattedValue">
        /// The formatted Value.
        /// </param>
        /// <param name="errorText">
        /// The error Text.
        /// </param>
        /// <param name="cellStyle">
        /// The cell Style.
        /// </param>
        /// <param name="advancedBorderStyle">
        /// The advanced Border Style.
        /// </param>
        /// <param name="paintParts">
        /// The paint Parts.
        /// </param>
        protected override void Paint(
                                Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, 
                                DataGridViewElementStates elementState, object value, 
                                object formattedValue, string errorText, 
                                DataGridViewCellStyle cellStyle, 
                                DataGridViewAdvancedBorderStyle advancedBorderStyle, 
                                DataGridViewPaintParts paintParts)
        {
            // An enabled cell is painted exactly like a normal button cell.
            if (this.enabledValue)
            {
                // Paint the flat button using DataGridViewButtonCell class.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState,
                    value, formattedValue, errorText, cellStyle,
                    advancedBorderStyle, paintParts);
            }
            else
            {
                // Draw the cell background, if specified.
                if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
                {
                    // The brush is disposed straight after the fill, so each paint allocates and
                    // frees its own brush.
                    SolidBrush cellBackground =
                        new SolidBrush(cellStyle.BackColor);
                    graphics.FillRectangle(cellBackground, cellBounds);
                    cellBackground.Dispose();
                }

                // Draw the cell borders, if specified.
                if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                {
                    // Borders are drawn only when the caller asks for them, just as for the
                    // background.
                    PaintBorder(graphics, clipBounds, cellBounds, cellStyle,
                        advancedBorderStyle);
                }

                // Calculate the area in which to draw the button.
                Rectangle buttonArea = cellBounds;
                // BorderWidths returns the border sizes in a Rectangle's fields. Subtracting them
                // insets the button so it does not cover the cell borders.
                Rectangle buttonAdjustment =
                    BorderWidths(advancedBorderStyle);
                buttonArea.X += buttonAdjustment.X;
                buttonArea.Y += buttonAdjustment.Y;
                buttonArea.Height -= buttonAdjustment.Height;
                buttonArea.Width -= buttonAdjustment.Width;

                // Draw the disabled button.                
                ButtonRenderer.DrawButton(graphics, buttonArea,
                    System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

                // Draw the disabled button text. 
                if (this.FormattedValue is string)
                {
                    // The text is drawn in GrayText with the grid's font, so the cell style's font
                    // and fore colour are ignored. A non-string formatted value draws no text.
                    TextRenderer.DrawText(graphics, (string)this.FormattedValue,
                        this.DataGridView.Font, buttonArea, SystemColors.GrayText);
                }
            }
        }
    }
}
