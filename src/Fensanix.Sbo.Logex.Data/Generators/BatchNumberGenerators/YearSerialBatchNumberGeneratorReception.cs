/*
 * Builds reception batch numbers of the form four-digit year followed by a zero-padded serial,
 * keeping the counter in the parameter rows. Each call reads the stored year and serial, resets
 * the serial when the calendar year has changed, increments it and writes the changed rows back
 * through UpdateBO before building the string. The dictionary's rows are updated in place as well
 * as persisted, so each call consumes one serial number. Only the parameters argument is read; the
 * purchase document reference is unused as well as the parameters marked ignored.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators {
    public class YearSerialBatchNumberGeneratorReception : SboProvider, IBatchNumberGeneratorReception {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Private Fields

        #region Public Constructors
        public YearSerialBatchNumberGeneratorReception() : base() { }
        public YearSerialBatchNumberGeneratorReception(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        /// <param name="lineNum">Ignored for this generator</param>
        /// <param name="itemCode">Ignored for this generator</param>
        /// <param name="cardCode">Ignored for this generator</param>
        public GeneratedBatchNumberReception GenerateBatchNumberForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode) {
            GeneratedBatchNumberReception batchNumber = new GeneratedBatchNumberReception();
            TordeniaParameterValueProvider parameterProvider = new TordeniaParameterValueProvider(Connection);
            // Uses the "BGG-UGS1" key, the same one IDs.ExtParamBatchNumberFromGS1Label names with
            // the ExtCode prefix; a missing key means true.
            batchNumber.CanBeOverwrittenByGS1BatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGG-UGS1", true);

            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
            int currentYear = DateTime.Now.Year;
            batchNumber.IsUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGR-CBU", true);
            // No default is given, so a missing or unset year differs from the current year and
            // forces a reset on the first call.
            int year = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-YS-Y");
            int serial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-YS-S");
            // Taken through the indexer so the same row object can be updated and saved after
            // incrementing.
            TordeniaParameterValue serialRow = parameters["BGR-YS-S"];
            int length = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-YS-L");
            // On a new year the year row is rewritten so later calls in the same year keep
            // counting.
            if (currentYear != year) {
                s_log.WarnFormat("The current year '{0}' is different from the year '{1}' stored. So the serial will be reseted to 1", currentYear, year);

                TordeniaParameterValue parameterRow = parameters["BGR-YS-Y"];
                IConvertor convertor = convertorProvider.GetConvertor(parameterRow.ConvertorCode);
                parameterRow.ParameterValue = convertor.ConvertObjectToString(currentYear);
                parameterProvider.UpdateBO(parameterRow);

                year = currentYear;
                // Set to 0 because the increment below always runs, so the first number of a year
                // carries serial 1.
                serial = 0;
            }

            // Incremented and persisted before the string is built; the stored value is the last
            // serial handed out.
            serial++;
            IConvertor serialConvertor = convertorProvider.GetConvertor(serialRow.ConvertorCode);
            serialRow.ParameterValue = serialConvertor.ConvertObjectToString(serial);
            parameterProvider.UpdateBO(serialRow);

            string strSerial = serial.ToString();
            StringBuilder bnBuilder = new StringBuilder(10);
            bnBuilder.Append(year);
            // With length 0 or less only the year is written and the serial is left out entirely.
            if (length > 0) {
                // Pads by hand: serial 42 with length 5 appends three zeros then 42, giving the
                // year followed by 00042; a serial longer than length runs the loop zero times and
                // is appended unshortened.
                for (int i = 0; i < length - strSerial.Length; i++) {
                    bnBuilder.Append("0");
                }
                bnBuilder.Append(strSerial);
            }
            batchNumber.BatchNumber = bnBuilder.ToString();

            return batchNumber;
        }
        #endregion Public Methods

        #region Grouping
        public static class Grouping {
            public const string General = "General";
        }
        #endregion Grouping

        #region IDs
        public static class IDs {
            public const string ExtCode = "BGR-YS";

            public const string ExtParamBatchNumberFromGS1Label = ExtCode + ".BGG-UGS1";
        }
        #endregion
    }
}
