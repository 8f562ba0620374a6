/*
 * Builds a sales-return batch number from a format string in the parameter dictionary, replacing
 * bracketed date, day-of-year and serial tokens and upper-casing the result into a
 * GeneratedBatchAndBestBeforeDateInfo. Every dictionary lookup here uses the dotted BGSF. names
 * that also appear in the IDs constants. The serial (BGSF.BGF_S) and its period date (BGSF.BGF_CD)
 * are written back on each serial token, so calls advance shared state, and the serial restarts at
 * 1 when the date formatted with BGSF.BGF_DF changes. Only the change flag and the batch number
 * are set on the result here.
 */
using System;
using System.Reflection;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators
{
    /// <summary>
    /// Generates Format batch number
    /// </summary>
    public class FormatBatchNumberGeneratorSalesReturn : SboProvider, IBatchNumberGeneratorSalesReturn
    {
        /// <summary>
        /// A logger for this class, named from its declaring type, which receives the reset warning
        /// and the error log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FormatBatchNumberGeneratorSalesReturn() { }

        /// <summary>
        /// Constructor with connection parameter
        /// </summary>
        /// <param name="conn"></param>
        public FormatBatchNumberGeneratorSalesReturn(TordeniaDbConnection conn)
        {
            // The providers created during generation use this connection; the default constructor
            // does not set it in this class.
            Connection = conn;
        }

        #region IBatchNumberGenerator members

        /// <summary>
        /// Generates new Format batch number
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <param name="itemCode">ItemCode of return</param>
        /// <param name="cardCode">CardCode of return</param>
        /// <returns>Format batch number</returns>
        public GeneratedBatchAndBestBeforeDateInfo GenerateBatchNumberForSalesReturn(TordeniaDictionary<string, TordeniaParameterValue> parameters, string itemCode, string cardCode)
        {
            GeneratedBatchAndBestBeforeDateInfo generatedBatchAndBestBeforeDateInfo = new GeneratedBatchAndBestBeforeDateInfo();
            // Set before the try with true as the default; the result carrying it is returned only
            // if generation succeeds.
            generatedBatchAndBestBeforeDateInfo.IsUserAllowedToChangeBatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGSF.BGF_CBU", true);
            try
            {
                // Captured once so all date tokens, day-of-year tokens and the period comparison
                // use the same moment.
                DateTime now = DateTime.Now;

                TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
                TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);

                // With the default "yy" the period is the two-digit year, so the serial restarts
                // yearly.
                string sDateFormatResetSerial = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGSF.BGF_DF", "yy");
                string sCurrentDate = now.ToString(sDateFormatResetSerial);
                // The period saved at the last reset, compared with sCurrentDate as plain text.
                string sGeneratorCurrentDate = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGSF.BGF_CD");

                string sFormat = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGSF.BGF");
                // Finds each [token:value] key; "RT[X:5]" yields the key [X:5] and the inner text
                // X:5. There is no line-name token in this switch.
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sFormat, @"\[([^]]*)\]"))
                {
                    System.Text.RegularExpressions.GroupCollection groups = m.Groups;

                    if (groups.Count > 1)
                    {
                        string sFullKey = groups[0].Value;
                        string sN = groups[1].Value;
                        int nColumn = sN.IndexOf(':');
                        // A bracket without a colon, with nothing before the colon, or with an
                        // unlisted token is left as literal text.
                        if (nColumn > 0)
                        {
                            // Splits at the first colon into the token and its value, for example
                            // DY and 3.
                            string sToken = sN.Substring(0, nColumn);
                            string sValue = sN.Substring(nColumn + 1, sN.Length - (nColumn + 1));

                            switch (sToken)
                            {
                                case "D":
                                case "Date":
                                    {
                                        // The value is a DateTime format string applied to now,
                                        // and every copy of the key is replaced.
                                        sFormat = sFormat.Replace(sFullKey, now.ToString(sValue));
                                    }
                                    break;
                                case "DY":
                                case "DayOfYear":
                                    {
                                        // The value is a zero-pad width: day 200 with [DY:2] stays
                                        // "200", since PadLeft never cuts.
                                        sFormat = sFormat.Replace(sFullKey, now.DayOfYear.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                                case "X":
                                    {
                                        int nSerial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGSF.BGF_S");
                                        TordeniaParameterValue serialParameter = parameters["BGSF.BGF_S"];

                                        // A changed period saves the new date and zeroes the
                                        // serial, so the first batch of the period is 1. Updating
                                        // sGeneratorCurrentDate keeps a second X token in this
                                        // call from resetting again.
                                        if (sGeneratorCurrentDate != sCurrentDate)
                                        {
                                            s_log.WarnFormat("The current date '{0}' is different from the date '{1}' stored. So the serial will be reseted to 1", sCurrentDate, sGeneratorCurrentDate);

                                            TordeniaParameterValue genDateParameter = parameters["BGSF.BGF_CD"];
                                            IConvertor convertorDate = convertorProvider.GetConvertor(genDateParameter.ConvertorCode);
                                            genDateParameter.ParameterValue = convertorDate.ConvertObjectToString(sCurrentDate);
                                            // Written back before the serial, so the next call
                                            // already sees the new period.
                                            parameterValueProvider.UpdateBO(genDateParameter, false, false);

                                            sGeneratorCurrentDate = sCurrentDate;
                                            nSerial = 0;
                                        }

                                        // A stored serial of 41 becomes 42 and is saved at once;
                                        // [X:5] then gives "00042".
                                        nSerial++;

                                        IConvertor convertorSerial = convertorProvider.GetConvertor(serialParameter.ConvertorCode);
                                        serialParameter.ParameterValue = convertorSerial.ConvertObjectToString(nSerial);
                                        parameterValueProvider.UpdateBO(serialParameter, false, false);

                                        sFormat = sFormat.Replace(sFullKey, nSerial.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                            }
                        }
                    }
                }

                // The whole string is upper-cased, literal parts and untouched brackets included.
                generatedBatchAndBestBeforeDateInfo.BatchNumber = sFormat.ToUpper();
            }
            catch (Exception ex)
            {
                // Any exception inside the try is logged with its details and rethrown as a
                // FensanixException carrying its message.
                s_log.Error("Error generating batchnumber format", ex);
                throw new FensanixException(FensanixErrors.FormatBatchNuberGeneratorFailed(s_log, ex.Message));
            }

            // Returned only after the try completes, so BatchNumber is always filled when the
            // caller receives this object.
            return generatedBatchAndBestBeforeDateInfo;
        }

        #endregion

        #region UDO Constants

        #region Grouping

        /// <summary>
        /// Grouping of parameters
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// 'General' group of parameters
            /// </summary>
            public const string General = "General";
        }

        #endregion

        #region ID Constants

        /// <summary>
        /// ID constants
        /// </summary>
        public static class IDs
        {
            //------------------------------------------------------------------
            //-----------------------Extension identifications------------------
            //------------------------------------------------------------------

            /// <summary>
            /// Extension Id
            /// </summary>
            public const string ExtCode = "BGSF";

            /// <summary>
            /// Extension parameter id: Is user allowed to change
            /// </summary>
            public const string ExtParamIsUserAllowedToChange = "BGSF.BGF_CBU";

            /// <summary>
            /// Extension parameter id: Serial
            /// </summary>
            public const string ExtParamSerial = "BGSF.BGF_S";

            /// <summary>
            /// Extension parameter id: Date format for reset serial
            /// </summary>
            public const string ExtParamDateFormatForResetSerial = "BGSF.BGF_DF";

            /// <summary>
            /// Extension parameter id: Last date for reset serial
            /// </summary>
            public const string ExtParamLastDateForResetSerial = "BGSF.BGF_CD";

            /// <summary>
            /// Extension parameter id: Format
            /// </summary>
            public const string ExtParamFormat = "BGSF.BGF";
        }

        #endregion

        #endregion
    }
}
