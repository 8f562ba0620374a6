using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Interface which controls have to support so they can call function for adding serial numbers on the caller.
    /// </summary>
    public interface ISerialNumbersSelectionCaller
    {
        /// <summary>
        /// Callback to append selected serial numbers to grid
        /// </summary>
        /// <param name="serialNumbers">Array of serial numbers to add</param>
        /// <param name="quantityWithoutSerialNumbers">Quantitity without serial number</param>
        void OnSerialNumbersSelected(TordeniaDictionary<string, SerialNumberDetails> serialNumbers, double quantityWithoutSerialNumbers);
    }
}
