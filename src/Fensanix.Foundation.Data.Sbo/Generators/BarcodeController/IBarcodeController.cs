using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Generators.BarcodeController
{
    public interface IBarcodeController
    {
        /// <summary>
        /// The connection can only be set, so it must be assigned before any scan is processed.
        /// </summary>
        TordeniaDbConnection Connection
        {
            set;
        }

        /// <summary>
        /// Parameter list.
        /// </summary>
        TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        /// <summary>
        /// Performs validation on the scanned number, filling the necessary values.
        /// Returns the container with the filled values.
        /// </summary>
        BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer);
        
        /// <summary>
        /// Returns a container with the filled values.
        /// </summary>
        BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer);
        
        /// <summary>
        /// Indicates whether SSCC validation is done.
        /// </summary>
        bool ValidateSSCC { get; }
    }
}
