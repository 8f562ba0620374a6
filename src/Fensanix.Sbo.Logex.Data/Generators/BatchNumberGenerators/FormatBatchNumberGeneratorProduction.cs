/*
 * Builds a production batch number by expanding bracketed [token:value] parts of a configured
 * format string and upper-casing the result. GenerateBatchNumberForProduction reads its settings
 * from the parameter dictionary under BGP-* keys. It runs one query for the production order's
 * line name, then replaces each token with date text, a zero-padded day of year, a cut-down line
 * name or a serial. For serial tokens, the serial (BGP-S) and the date it belongs to (BGP-CD) are
 * written back through TordeniaParameterValueProvider, so every call advances shared stored state.
 * GetGeneratorParameters reads three flags and writes nothing.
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
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.Generators.BatchNumberGenerators
{
    /// <summary>
    /// Generates Format batch number
    /// </summary>
    public class FormatBatchNumberGeneratorProduction : SboProvider, IBatchNumberGeneratorProduction
    {
        /// <summary>
        /// One logger for the class, named from the declaring type; the reset warning and the
        /// failure log below both go through it.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FormatBatchNumberGeneratorProduction() { }

        /// <summary>
        /// Constructor with connection parameter
        /// </summary>
        /// <param name="conn"></param>
        public FormatBatchNumberGeneratorProduction(TordeniaDbConnection conn)
        {
            // The provider objects and the production order query in
            // GenerateBatchNumberForProduction all run on the connection set here; the default
            // constructor does not assign it in this class.
            Connection = conn;
        }

        #region IBatchNumberGenerator members

        /// <summary>
        /// Generates new Format batch number
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <param name="productionOrderDocEntry">DocEntry of production order</param>
        /// <param name="isUserAllowedToChange">Returns if user is allowed to change</param>
        /// <returns>Format batch number</returns>
        public string GenerateBatchNumberForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            // Read from BGP-CBUG, with true passed as the default; it does not depend on the
            // format or on whether expansion succeeds.
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CBUG", true);

            try
            {
                // Captured once so every date token, every day-of-year token and the reset check
                // see the same instant.
                DateTime now = DateTime.Now;

                TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
                TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);

                // With the default "yy" the compared string is a two-digit year, so the serial
                // restarts once a year; a format such as "yyMM" would restart it each month.
                string sDateFormatResetSerial = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-DF", "yy");
                string sCurrentDate = now.ToString(sDateFormatResetSerial);
                // This is the period string saved at the last reset, compared verbatim with
                // sCurrentDate; changing BGP-DF therefore also causes one reset on the next serial
                // token.
                string sGeneratorCurrentDate = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-CD");

                // This only builds the query text; it is run below, and its first row's Name
                // column becomes the line name for L tokens.
                string prodLineName = SboCommands.GetQueryGetProdOrderInfoForGenerators(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);

                string sProductLineName = "";
                using (var rec = SboRecordsetHelper.RunQuery(s_log, prodLineName, Connection))
                {
                    // No row leaves the name empty, which only matters if the format contains an L
                    // or Line token.
                    if (!rec.EoF)
                    {
                        sProductLineName = rec.GetTypedValue<string>("Name");
                    }
                }

                string sFormat = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-F");
                // The pattern captures the text between a '[' and the next ']'. For example,
                // "LOT[DY:3]-[X:4]" yields the keys [DY:3] and [X:4] with inner texts DY:3 and
                // X:4. The matches are taken from the format before any replacement.
                foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(sFormat, @"\[([^]]*)\]"))
                {
                    System.Text.RegularExpressions.GroupCollection groups = m.Groups;

                    // The pattern has one capture group, so every successful match has two groups
                    // and this test passes.
                    if (groups.Count > 1)
                    {
                        string sFullKey = groups[0].Value;
                        string sN = groups[1].Value;
                        int nColumn = sN.IndexOf(':');

                        // With no colon (-1) or an empty token (colon at 0), the bracket stays as
                        // literal text; so do tokens the switch does not list, since it has no
                        // default.
                        if (nColumn > 0)
                        {
                            // Splits at the first colon: "D:yyMMdd" gives token D and value
                            // yyMMdd, and any later colons stay in the value.
                            string sToken = sN.Substring(0, nColumn);
                            string sValue = sN.Substring(nColumn + 1, sN.Length - (nColumn + 1));

                            switch (sToken)
                            {
                                case "D":
                                case "Date":
                                    {
                                        // The value is a .NET DateTime format string; Replace
                                        // swaps every occurrence of the same bracketed key.
                                        sFormat = sFormat.Replace(sFullKey, now.ToString(sValue));
                                    }
                                    break;
                                case "DY":
                                case "DayOfYear":
                                    {
                                        // The value is a width: day 45 with [DY:3] gives "045". A
                                        // non-numeric width makes Convert.ToInt32 throw, and the
                                        // catch below wraps that exception.
                                        sFormat = sFormat.Replace(sFullKey, now.DayOfYear.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                                case "L":
                                case "Line":
                                    {
                                        // This exception is raised inside the try, so the catch
                                        // below logs it and rethrows it wrapped, keeping only its
                                        // message.
                                        if (string.IsNullOrEmpty(sProductLineName))
                                        {
                                            throw new FensanixException(FensanixErrors.ProductLineNeedsToBeSet(s_log, productionOrderDocEntry));
                                        }
                                        // The line name is cut to the width but never padded:
                                        // "Mixing" with [L:3] gives "Mix", and "AB" with [L:5]
                                        // stays "AB" through Math.Min.
                                        sFormat = sFormat.Replace(sFullKey, sProductLineName.Substring(0, Math.Min(Convert.ToInt32(sValue), sProductLineName.Length)));
                                    }
                                    break;
                                case "X":
                                    {
                                        int nSerial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGP-S");
                                        TordeniaParameterValue serialParameter = parameters["BGP-S"];

                                        // When the period has changed, the stored date is
                                        // overwritten first and the serial is set to 0, so the
                                        // increment below yields 1. Setting sGeneratorCurrentDate
                                        // stops another X token in the same format from resetting
                                        // again.
                                        if (sGeneratorCurrentDate != sCurrentDate)
                                        {
                                            s_log.WarnFormat("The current date '{0}' is different from the date '{1}' stored. So the serial will be reseted to 1", sCurrentDate, sGeneratorCurrentDate);

                                            TordeniaParameterValue genDateParameter = parameters["BGP-CD"];
                                            IConvertor convertorDate = convertorProvider.GetConvertor(genDateParameter.ConvertorCode);
                                            genDateParameter.ParameterValue = convertorDate.ConvertObjectToString(sCurrentDate);
                                            // The new period is written back immediately, so the
                                            // next call compares against it rather than against
                                            // the old date.
                                            parameterValueProvider.UpdateBO(genDateParameter, false, false);

                                            sGeneratorCurrentDate = sCurrentDate;
                                            nSerial = 0;
                                        }

                                        // A stored serial of 7 becomes 8 and is saved before the
                                        // text is built, so the next call continues from 8.
                                        nSerial++;

                                        IConvertor convertorSerial = convertorProvider.GetConvertor(serialParameter.ConvertorCode);
                                        serialParameter.ParameterValue = convertorSerial.ConvertObjectToString(nSerial);
                                        parameterValueProvider.UpdateBO(serialParameter, false, false);

                                        // The width only pads: 8 with [X:4] gives "0008", and a
                                        // serial longer than the width is kept whole.
                                        sFormat = sFormat.Replace(sFullKey, nSerial.ToString().PadLeft(Convert.ToInt32(sValue), '0'));
                                    }
                                    break;
                            }
                        }
                    }
                }

                // Upper-cases everything, including literal text, untouched brackets and any month
                // or day names from date tokens.
                return sFormat.ToUpper();
            }
            catch (Exception ex)
            {
                // Any failure, including the missing line name above, is logged with its exception
                // and replaced by one FensanixException carrying the inner message.
                s_log.Error("Error generating batchnumber format", ex);
                throw new FensanixException(FensanixErrors.FormatBatchNuberGeneratorFailed(s_log, ex.Message));
            }
        }

        /// <summary>
        /// Gets generator parameters
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <param name="isUserAllowedToChange">Returns if user is allowed to change</param>
        /// <param name="isUserAllowedToChangeDuringProduction">Returns if user is allowed to change during production</param>
        /// <param name="saveOnProductionOrder"></param>
        public bool GetGeneratorParameters(TordeniaDictionary<string, TordeniaParameterValue> parameters, out bool isUserAllowedToChange, out bool isUserAllowedToChangeDuringProduction, out bool saveOnProductionOrder)
        {
            // Only reads flags: nothing is stored and the method returns true in every case. CBUG
            // defaults to true here, while the next two flags default to false.
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CBUG", true);
            isUserAllowedToChangeDuringProduction = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CUPG", false);
            saveOnProductionOrder = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-SCOP", false);

            return true;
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
            public const string ExtCode = "BGPF";

            /// <summary>
            /// Extension parameter id: Is user allowed to change
            /// </summary>
            public const string ExtParamIsUserAllowedToChange = "BGPF.BGP-CBUG";

            /// <summary>
            /// Extension parameter id: Is user allowed to change during production
            /// </summary>
            public const string ExtParamIsUserAllowedToChangeDuringProduction = "BGPF.BGP-CUPG";

            /// <summary>
            /// Extension parameter id: Save changes on production order
            /// </summary>
            public const string ExtParamSaveChangeOnProductionOrder = "BGPF.BGP-SCOP";

            /// <summary>
            /// Extension parameter id: Serial
            /// </summary>
            public const string ExtParamSerial = "BGPF.BGP-S";

            /// <summary>
            /// Extension parameter id: Date format for reset serial
            /// </summary>
            public const string ExtParamDateFormatForResetSerial = "BGPF.BGP-DF";

            /// <summary>
            /// Extension parameter id: Last date for reset serial
            /// </summary>
            public const string ExtParamLastDateForResetSerial = "BGPF.BGP-CD";

            /// <summary>
            /// Extension parameter id: Format
            /// </summary>
            public const string ExtParamFormat = "BGPF.BGP-F";
        }

        #endregion

        #endregion
    }
}
