using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Generators.BarcodeController
{
    /// <summary>
    /// Interprets scanned barcode values.
    /// </summary>
    public interface IBarcodeController
    {
        #region Public Properties

        /// <summary>
        /// Sets the connection.
        /// </summary>
        TordeniaDbConnection Connection
        {
            // Write-only; the controller receives its connection from the caller and does not
            // expose it.
            set;
        }

        /// <summary>
        /// Gets/Sets the parameters.
        /// </summary>
        TordeniaDictionary<string, TordeniaParameterValue> Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether the SSCC must be validated.
        /// </summary>
        bool ValidateSSCC
        {
            // Read-only; the controller itself decides whether SSCC values are checked.
            get;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the serial number from the scanned value.
        /// </summary>
        /// <param name="scannedValue">The scanned value.</param>
        /// <param name="barcodeContainer">The barcode container.</param>
        /// <returns></returns>
        BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer);

        /// <summary>
        /// Gets the data from the scanned value.
        /// </summary>
        /// <param name="scannedValue">The scanned value.</param>
        /// <param name="forceGS1_128">if set to <c>true</c> the value is read as GS1-128.</param>
        /// <param name="barcodeContainer">The barcode container.</param>
        /// <returns></returns>
        BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer);

        #endregion
    }
}
