/*
 * Builds a reception batch number from a configured format string, replaces its bracketed
 * [token:value] parts with date text, a zero-padded day of year or a serial, and upper-cases the
 * result. GenerateBatchNumberForReception returns a GeneratedBatchNumberReception holding two
 * flags from the parameter dictionary and the batch number. On each serial token, the serial
 * (BGR-S) and the date it belongs to (BGR-CD) are written back through
 * TordeniaParameterValueProvider, so consecutive calls share and advance that state. The serial
 * restarts at 1 whenever the current date, formatted with BGR-DF, no longer matches the stored
 * one.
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
    public class FormatBatchNumberGeneratorReception : SboProvider, IBatchNumberGeneratorReception
    {
        /// <summary>
        /// A class-wide logger named from the declaring type, used for the reset warning and the
        /// failure log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FormatBatchNumberGeneratorReception() { }

        /// <summary>
        /// Constructor with connection parameter
        /// </summary>
        /// <param name="conn"></param>
        public FormatBatchNumberGeneratorReception(TordeniaDbConnection conn)
        {
            // The convertor and parameter providers built during generation use this connection;
            // the default constructor leaves it unassigned in this class.
            Connection = conn;
        }

        #region IBatchNumberGenerator members

        /// <summary>
        /// Generates new Format batch number
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <param name="purchaseDocRef">DocNum of reception</param>
        /// <param name="lineNum">Line number of reception</param>
        /// <param name="itemCode">ItemCode of reception</param>
        /// <param name="cardCode">CardCode of reception</param>
        /// <returns>Format batch number</returns>
        public GeneratedBatchNumberReception GenerateBatchNumberForReception(TordeniaDictionary<string, TordeniaParameterValue> parameters, DocumentRef purchaseDocRef, int? lineNum, string itemCode, string cardCode)
        {
            // Both flags are set before the try, each with true passed as the default. If
            // generation throws, this object is never returned, so the caller only sees the flags
            // together with a batch number.
            GeneratedBatchNumberReception generatedBatchNumberReception = new GeneratedBatchNumberReception();
            generatedBatchNumberReception.IsUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGR-CBUF", true);
            generatedBatchNumberReception.CanBeOverwrittenByGS1BatchNumber = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGG-UGS1", true);
            try
            {
                // A single timestamp keeps date tokens, day-of-year tokens and the period check
                // consistent within one call.
                DateTime now = DateTime.Now;

                TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
                TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);

                // The default "yy" makes the period a two-digit year, so the serial restarts
                // yearly; a finer format restarts it more often.
                string sDateFormatResetSerial = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGR-DF", "yy");
                string sCurrentDate = now.ToString(sDateFormatResetSerial);
                // The stored period from the last reset, compared as plain text with sCurrentDate
                // below.
                string sGeneratorCurrentDate = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGR-CD");

                string sFormat = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGR-F");
                // Each match is one bracketed key such as [X:4], with X:4 as its inner text. There
                // is no Line token in this switch, so an [L:n] in the format stays literal.
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sFormat, @"\[([^]]*)\]"))
                {
                    System.Text.RegularExpressions.GroupCollection groups = m.Groups;

                    if (groups.Count > 1)
                    {
                        string sFullKey = groups[0].Value;
                        string sN = groups[1].Value;
                        int nColumn = sN.IndexOf(':');
                        // Inner text without a colon, or with an empty token before it, is left in
                        // the output unchanged, as is any token the switch does not name.
                        if (nColumn > 0)
                        {
                            // For "DY:3" the token is DY and the value is 3; only the first colon
                            // splits.
                            string sToken = sN.Substring(0, nColumn);
                            string sValue = sN.Substring(nColumn + 1, sN.Length - (nColumn + 1));

                            switch (sToken)
                            {
                                case "D":
                                case "Date":
                                    {
                                        // The value is passed straight to DateTime.ToString, and
                                        // all copies of this key are replaced at once.
                                        sFormat = sFormat.Replace(sFullKey, now.ToString(sValue));
                                    }
                                    break;
                                case "DY":
                                case "DayOfYear":
                                    {
                                        // Day 7 with [DY:3] gives "007". A width that is not a
                                        // number makes Convert.ToInt32 throw, and the catch below
                                        // turns that into a FensanixException.
                                        sFormat = sFormat.Replace(sFullKey, now.DayOfYear.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                                case "X":
                                    {
                                        int nSerial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGR-S");
                                        TordeniaParameterValue serialParameter = parameters["BGR-S"];

                                        // On a period change, the stored date is updated and the
                                        // serial is zeroed before the increment, so the first
                                        // batch of a new period gets 1. Assigning
                                        // sGeneratorCurrentDate keeps a further X token in this
                                        // call from resetting again.
                                        if (sGeneratorCurrentDate != sCurrentDate)
                                        {
                                            s_log.WarnFormat("The current date '{0}' is different from the date '{1}' stored. So the serial will be reseted to 1", sCurrentDate, sGeneratorCurrentDate);

                                            TordeniaParameterValue genDateParameter = parameters["BGR-CD"];
                                            IConvertor convertorDate = convertorProvider.GetConvertor(genDateParameter.ConvertorCode);
                                            genDateParameter.ParameterValue = convertorDate.ConvertObjectToString(sCurrentDate);
                                            // The new period is written back first, so later calls
                                            // compare against it.
                                            parameterValueProvider.UpdateBO(genDateParameter, false, false);

                                            sGeneratorCurrentDate = sCurrentDate;
                                            nSerial = 0;
                                        }

                                        // After a reset the serial is 1, and [X:3] then gives
                                        // "001". The incremented value is saved before the text is
                                        // built, so it persists for the next call.
                                        nSerial++;

                                        IConvertor convertorSerial = convertorProvider.GetConvertor(serialParameter.ConvertorCode);
                                        serialParameter.ParameterValue = convertorSerial.ConvertObjectToString(nSerial);
                                        parameterValueProvider.UpdateBO(serialParameter, false, false);

                                        // Zero-pads to the width; a serial with more digits than
                                        // the width is not truncated.
                                        sFormat = sFormat.Replace(sFullKey, nSerial.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Only the success path sets BatchNumber; upper-casing also affects literal text
                // and any names from date tokens.
                generatedBatchNumberReception.BatchNumber = sFormat.ToUpper();
            }
            catch (Exception ex)
            {
                // Every exception from expansion, conversion or parameter updates is logged in
                // full and rethrown as one FensanixException built from its message.
                s_log.Error("Error generating batchnumber format", ex);
                throw new FensanixException(FensanixErrors.FormatBatchNuberGeneratorFailed(s_log, ex.Message));
            }

            // Reached only when the try completes, with both flags and the batch number set.
            return generatedBatchNumberReception;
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
            public const string ExtCode = "BGRF";

            /// <summary>
            /// Extension parameter id: Is user allowed to change
            /// </summary>
            public const string ExtParamIsUserAllowedToChange = "BGRF.BGR-CBUF";

            /// <summary>
            /// Extension parameter id: Serial
            /// </summary>
            public const string ExtParamSerial = "BGRF.BGR-S";

            /// <summary>
            /// Extension parameter id: Date format for reset serial
            /// </summary>
            public const string ExtParamDateFormatForResetSerial = "BGRF.BGR-DF";

            /// <summary>
            /// Extension parameter id: Last date for reset serial
            /// </summary>
            public const string ExtParamLastDateForResetSerial = "BGRF.BGR-CD";

            /// <summary>
            /// Extension parameter id: Format
            /// </summary>
            public const string ExtParamFormat = "BGRF.BGR-F";

            /// <summary>
            /// Extension parameter id: Use GS1 batch number
            /// </summary>
            public const string ExtParamUseGS1Batch = "BGRF.BGG-UGS1";
        }

        #endregion

        #endregion
    }
}
