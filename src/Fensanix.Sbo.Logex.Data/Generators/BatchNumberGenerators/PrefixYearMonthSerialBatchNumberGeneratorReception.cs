/*
 * Builds reception batch numbers of the form prefix, four-digit year, two-digit month and
 * zero-padded serial, keeping the counter in the parameter rows themselves. Each call reads the
 * stored year, month and serial from the dictionary, resets the serial when the current year or
 * month differs, then increments it. Every changed row is written back through UpdateBO before the
 * string is assembled, so each call consumes one serial number even if the caller discards the
 * result. The parameter rows are shared state: the dictionary entries are changed in place as well
 * as persisted.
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
    public class PrefixYearMonthSerialBatchNumberGeneratorReception : SboProvider, IBatchNumberGeneratorReception {

        #region Private Fields
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Private Fields

        #region Public Constructors
        public PrefixYearMonthSerialBatchNumberGeneratorReception() : base() { }
        public PrefixYearMonthSerialBatchNumberGeneratorReception(TordeniaDbConnection conn) : base() { Connection = conn; }
        #endregion Public Constructors

        #region Public Methods
        /// <param name="lineNum">Ignored for this generator</param>
        /// <param name="itemCode">Ignored for this generator</param>
        /// <param name="cardCode">Ignored for this generator</param>
        public GeneratedBatchNumberReception GenerateBatchNumberForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode) {
            GeneratedBatchNumberReception batchNumber = new GeneratedBatchNumberReception();
            // Used to persist changed parameter rows; the convertor provider below turns values
            // into the stored string form of each row.
            TordeniaParameterValueProvider parameterProvider = new TordeniaParameterValueProvider(Connection);

            batchNumber.CanBeOverwrittenByGS1BatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGR-PGSB", true);
            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);

            TordeniaParameterValue row;
            IConvertor convertor;

            int currentYear = DateTime.Now.Year;
            int currentMonth = DateTime.Now.Month;

            batchNumber.IsUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGR-PCBU", true);
            int year = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-PS-Y");
            // Unlike the year, a missing month falls back to the current month, so it alone never
            // triggers a reset.
            int month = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-PS-M", DateTime.Now.Month);
            string prefix = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGR-PS-P");
            int serial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-PS-S");

            // Read through the indexer so the same row object can be updated and saved after the
            // serial is incremented.
            TordeniaParameterValue serialRow = parameters["BGR-PS-S"];
            int length = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-PS-L");
            // A year change resets the serial; the year row is rewritten with the current year so
            // the next call sees it as unchanged.
            if (currentYear != year) {
                s_log.WarnFormat("The current year '{0}' is different from the year '{1}' stored. So the serial will be reseted to 1", currentYear, year);

                row = parameters["BGR-PS-Y"];
                convertor = convertorProvider.GetConvertor(row.ConvertorCode);
                row.ParameterValue = convertor.ConvertObjectToString(currentYear);
                parameterProvider.UpdateBO(row);

                year = currentYear;
                // Set to 0 rather than 1 because the increment below always runs, so the first
                // number after a reset has serial 1.
                serial = 0;
            }

            // Checked independently of the year, so a change of both year and month saves both
            // rows and resets the serial once.
            if (currentMonth != month) {
                s_log.WarnFormat("The current month '{0}' is different from the month '{1}' stored. So the serial will be reseted to 1", currentMonth, month);

                row = parameters["BGR-PS-M"];
                convertor = convertorProvider.GetConvertor(row.ConvertorCode);
                row.ParameterValue = convertor.ConvertObjectToString(currentMonth);
                parameterProvider.UpdateBO(row);

                month = currentMonth;
                serial = 0;
            }

            // Incremented and saved before the batch number is built; the stored value is always
            // the serial of the last number handed out.
            serial++;
            convertor = convertorProvider.GetConvertor(serialRow.ConvertorCode);
            serialRow.ParameterValue = convertor.ConvertObjectToString(serial);
            parameterProvider.UpdateBO(serialRow);

            string strSerial = serial.ToString();
            // 10 is only the initial capacity; the builder grows for longer prefixes or serials.
            StringBuilder bnBuilder = new StringBuilder(10);
            bnBuilder.Append(prefix);
            bnBuilder.Append(year);
            bnBuilder.Append(month.ToString().PadLeft(2, '0'));
            // With prefix A, month 3, serial 7 and length 4 the result is A, the four-digit year,
            // 03, then 0007; with length 0 or less no serial is appended at all, and PadLeft never
            // shortens a serial longer than length.
            if(length > 0) {
                bnBuilder.Append(strSerial.PadLeft(length, '0'));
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
            public const string ExtCode = "BGR-PYS";
        }
        #endregion
    }
}
