/*
 * Turns a scanned string into a BarcodeContainer, reading a five-field, semicolon-separated layout
 * itself and passing anything else to GS1BarcodeController. Both public entry points go through
 * ParseBarcode and differ only in the serial-mode flag and in forceGS1_128, which only the GS1
 * path uses. In serial mode a value that holds a semicolon but has the wrong field count throws
 * instead of falling back. After either path, a missing best-before date is filled from the
 * expiration date.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Reflection;

namespace Fensanix.Sbo.Logex.Dralefen.Generators.BarcodeController
{
    public class DralefenBarcodeController : SboProvider, IBarcodeController
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public DralefenBarcodeController()
        {
        }

        public static class IDs
        {
            public const string ExtCode = "TEOXBCC";
        }

        #region user properties

        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> Parameters { get; set; }

        #endregion

        #region public members

        /// <summary>
        /// Serial mode: a value with semicolons but not exactly five fields throws instead of
        /// falling back to GS1.
        /// </summary>
        public BarcodeContainer GetSerialNumber(string scannedValue, BarcodeContainer barcodeContainer)
        {
            return ParseBarcode(scannedValue, barcodeContainer, true, false);
        }

        public BarcodeContainer GetScannedData(string scannedValue, bool forceGS1_128, BarcodeContainer barcodeContainer)
        {
            return ParseBarcode(scannedValue, barcodeContainer, false, forceGS1_128);
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool ValidateSSCC
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region private classes & methods

        static class Definitions
        {
            public const char BARCODE_SPLITTER = ';';
            /// <summary>
            /// Five fields are required, but only indices 0 to 3 are read; the fifth is accepted
            /// and ignored.
            /// </summary>
            public const int BARCODE_NUMBER_OF_FIELDS = 5;
            public const int BARCODE_ITEMCODE_INDEX = 0;
            public const int BARCODE_BATCH_INDEX = 1;
            public const int BARCODE_SERNUM_INDEX = 2;
            public const int BARCODE_BBD_INDEX = 3;
            public const string BBD_FORMAT = "yyyyMMdd";
        }
        
        private BarcodeContainer ParseBarcode(string scannedValue, BarcodeContainer barcodeContainer, bool isForSerial, bool forceGS1_128)
        {
            // Creating the container and its GS1 object up front means the field assignments below
            // never dereference null.
            if (barcodeContainer == null)
            {
                barcodeContainer = new BarcodeContainer();
            }

            if (barcodeContainer.GS1DataObject == null)
            {
                barcodeContainer.GS1DataObject = new GS1Data();
            }

            // Every scan is logged at Warn level, including null and empty values.
            s_log.Warn("Scanned value: [" + scannedValue + "]");

            // Null or empty input skips parsing; the container is returned with only the
            // expiration fallback applied.
            if (!string.IsNullOrEmpty(scannedValue))
            {
                // Split keeps empty entries, so ";;;;" has five fields and takes the Dralefen path
                // with an empty item code and lot.
                var dralefenBarcodeFields = scannedValue.Split(Definitions.BARCODE_SPLITTER);

                if (dralefenBarcodeFields.Length == Definitions.BARCODE_NUMBER_OF_FIELDS)
                {
                    barcodeContainer.ItemCode = dralefenBarcodeFields[Definitions.BARCODE_ITEMCODE_INDEX];
                    barcodeContainer.GS1DataObject.LotNumber = dralefenBarcodeFields[Definitions.BARCODE_BATCH_INDEX];
                    DateTime bbd;
                    // A date that does not match yyyyMMdd exactly leaves any earlier
                    // BestBeforeDate in the container unchanged.
                    if (DateTime.TryParseExact(dralefenBarcodeFields[Definitions.BARCODE_BBD_INDEX], Definitions.BBD_FORMAT, null, System.Globalization.DateTimeStyles.None, out bbd))
                    {
                        barcodeContainer.GS1DataObject.BestBeforeDate = bbd;
                    }

                    // The serial stored is the lot followed by the serial field: lot "L7" and
                    // serial "0042" give "L70042". It must pass the GS1 serial check, or a
                    // FensanixException is raised.
                    string manufacSerial = string.Format("{0}{1}", barcodeContainer.GS1DataObject.LotNumber, dralefenBarcodeFields[Definitions.BARCODE_SERNUM_INDEX]);
                    var error = GS1DataElementValidator.CheckSerialNumber(manufacSerial);
                    if (error != null)
                    {
                        throw new FensanixException(error);
                    }

                    // Set only after the check passes, so a rejected serial never reaches the
                    // container.
                    barcodeContainer.SerialNumber = manufacSerial;
                }
                else
                {
                    // One field means the value holds no semicolon; that falls through to GS1 in
                    // both modes, as does any wrong count in scanned-data mode.
                    if (dralefenBarcodeFields.Length > 1 && isForSerial)
                    {
                        throw new Exception("Barcode not in correct format.");
                    }
                    s_log.Warn("No Dralefen barcode: [" + scannedValue + "]");
                    if (isForSerial)
                    {
                        // The GS1 controller reuses this instance's Connection, and its returned
                        // container replaces the local one.
                        var gs1controller = new GS1BarcodeController() { Connection = Connection };
                        barcodeContainer = gs1controller.GetSerialNumber(scannedValue, barcodeContainer);
                    }
                    else
                    {
                        var gs1controller = new GS1BarcodeController() { Connection = Connection };
                        barcodeContainer = gs1controller.GetScannedData(scannedValue, forceGS1_128, barcodeContainer);
                    }
                }
            }

            if (barcodeContainer != null && barcodeContainer.GS1DataObject != null)
            {
                // The expiration date is copied only when no best-before date is set, so a date
                // parsed from the Dralefen field wins.
                if (barcodeContainer.GS1DataObject.ExpirationDate.HasValue)
                {
                    if (!barcodeContainer.GS1DataObject.BestBeforeDate.HasValue)
                    {
                        barcodeContainer.GS1DataObject.BestBeforeDate = barcodeContainer.GS1DataObject.ExpirationDate;
                    }
                }
            }

            return barcodeContainer;
        }
        
        #endregion
    }
}
