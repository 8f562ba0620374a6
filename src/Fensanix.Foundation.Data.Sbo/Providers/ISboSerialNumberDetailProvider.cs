using System.Collections.Generic;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider for serial number details.
    /// </summary>
    public interface ISboSerialNumberDetailProvider
    {
        /// <summary>
        /// Updates the serial numbers.
        /// </summary>
        /// <param name="serialNumberAbsEntryList">The entries of the serial numbers.</param>
        /// <param name="serialNumbersToCreate">The serial numbers to create.</param>
        /// <param name="onlyEmpty">if set to <c>true</c> only empty serial numbers are updated.</param>
        void UpdateSerialNumbers(List<int> serialNumberAbsEntryList, List<string> serialNumbersToCreate, bool onlyEmpty);
    }
}
