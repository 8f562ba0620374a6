using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
    /// <summary>
    /// Interface which controls have to support so they can call function for completion serial numbers on the caller.
    /// </summary>
    public interface ISerialNumbersCompletionCaller
    {
        /// <summary>
        /// Callback to complete serial numbers
        /// </summary>
        /// <param name="serialNumbers">Completed serial numbers to which is doing completion</param>
        void OnSerialNumbersCompleted(TordeniaDictionary<string, SerialNumberDetails> serialNumbers);
    }
}
