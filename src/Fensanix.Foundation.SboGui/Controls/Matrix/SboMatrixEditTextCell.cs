using System;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    /// <summary>
    /// Defines an experimental implementation of a type-specific (EditText) matrix cell.
    /// </summary>
    public class SboMatrixEditTextCell : SboMatrixCell
    {
        /// <summary>
        /// The internal EditText object handled by this SboMatrixEditText.
        /// </summary>
        [CLSCompliant(false)]
        public SAPbouiCOM.EditText InternalSboEditTextObject
        {
            get
            {
                // The cast throws when the cell's Specific object is not an edit text.
                return (SAPbouiCOM.EditText)InternalSboCellObject.Specific;
            }
        }

        /// <summary>
        /// Gets or sets whether this edit text field is selected or not.
        /// </summary>
        public bool Active
        {
            get
            {
                return this.InternalSboEditTextObject.Active;
            }
            set
            {
                // Setting this to true gives the cell focus in the form.
                this.InternalSboEditTextObject.Active = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of this edit text field.
        /// </summary>
        public string Value
        {
            get
            {
                return this.InternalSboEditTextObject.Value;
            }
            set
            {
                // Writes the text straight to the SBO edit text control.
                this.InternalSboEditTextObject.Value = value;
            }
        }
    }
}
