using System;
using System.Reflection;
using System.Text;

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
    /// Generates Prefix-DateSerial batch number
    /// Format: Prefix - current date (date format parameter) - serial padded to the serial length
    /// </summary>
    public class PrefixDateSerialBatchNumberGeneratorProduction : SboProvider, IBatchNumberGeneratorProduction
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PrefixDateSerialBatchNumberGeneratorProduction() { }

        /// <summary>
        /// Constructor with connection parameter
        /// </summary>
        /// <param name="conn"></param>
        public PrefixDateSerialBatchNumberGeneratorProduction(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region IBatchNumberGenerator members

        /// <summary>
        /// Generates new Prefix-DateSerial batch number
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <param name="productionOrderDocEntry">DocEntry of production order</param>
        /// <param name="isUserAllowedToChange">Returns if user is allowed to change</param>
        /// <returns>Prefix-DateSerial batch number</returns>
        public string GenerateBatchNumberForProduction(TordeniaDictionary<string, TordeniaParameterValue> parameters, int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            // This generator has no try block; errors from the calls below reach the caller
            // unwrapped.
            isUserAllowedToChange = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "BGP-CBUG", true);

            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);
            TordeniaParameterValueProvider parameterValueProvider = new TordeniaParameterValueProvider(Connection);
            IConvertor convertor;

            string sDateFormatResetSerial = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-DF", "yy");
            // With the default "yy", the serial restarts once per year; the same formatted string
            // also forms the middle part of the batch number.
            string sCurrentDate = System.DateTime.Now.ToString(sDateFormatResetSerial);
            string sGeneratorCurrentDate = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-CD");
            string prefix = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "BGP-P");
            int serial = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGP-S");
            TordeniaParameterValue serialParameter = parameters["BGP-S"];
            int serialLength = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "BGP-SL");

            // A plain string compare, so changing the date format also resets the serial once.
            if (sGeneratorCurrentDate != sCurrentDate)
            {
                s_log.WarnFormat("The current date '{0}' is different from the date '{1}' stored. So the serial will be reseted to 1", sCurrentDate, sGeneratorCurrentDate);

                TordeniaParameterValue genDateParameter = parameters["BGP-CD"];
                convertor = convertorProvider.GetConvertor(genDateParameter.ConvertorCode);
                genDateParameter.ParameterValue = convertor.ConvertObjectToString(sCurrentDate);
                // The new period is saved before the serial so the next call sees it even if the
                // serial save fails.
                parameterValueProvider.UpdateBO(genDateParameter, false, false);

                sGeneratorCurrentDate = sCurrentDate;
                // Set to 0 so the increment below makes the first serial of the new period 1.
                serial = 0;
            }

            serial++;

            convertor = convertorProvider.GetConvertor(serialParameter.ConvertorCode);
            serialParameter.ParameterValue = convertor.ConvertObjectToString(serial);
            // Saved before the result is built, so every call uses up a number.
            parameterValueProvider.UpdateBO(serialParameter, false, false);

            string serialNumber = serial.ToString();

            StringBuilder builder = new StringBuilder(10);
            builder.Append(prefix);
            // Holds the current period after a reset, so the batch number always shows the period
            // it was counted in.
            builder.Append(sGeneratorCurrentDate);
            // With a serial length of zero or less, the serial is still incremented and saved but
            // left out of the number, for example prefix "P" and year "24" gives just "P24".
            if (serialLength > 0)
                builder.Append(serialNumber.PadLeft(serialLength, '0'));

            return builder.ToString();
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
            public const string ExtCode = "BGPPYS";

            /// <summary>
            /// Extension parameter id: Is user allowed to change
            /// </summary>
            public const string ExtParamIsUserAllowedToChange = "BGPPYS.BGP-CBUG";

            /// <summary>
            /// Extension parameter id: Is user allowed to change during production
            /// </summary>
            public const string ExtParamIsUserAllowedToChangeDuringProduction = "BGPPYS.BGP-CUPG";

            /// <summary>
            /// Extension parameter id: Save changes on production order
            /// </summary>
            public const string ExtParamSaveChangeOnProductionOrder = "BGPPYS.BGP-SCOP";

            /// <summary>
            /// Extension parameter id: Serial length
            /// </summary>
            public const string ExtParamSerialLength = "BGPPYS.BGP-SL";

            /// <summary>
            /// Extension parameter id: Serial
            /// </summary>
            public const string ExtParamSerial = "BGPPYS.BGP-S";

            /// <summary>
            /// Extension parameter id: Prefix
            /// </summary>
            public const string ExtParamPrefix = "BGPPYS.BGP-P";

            /// <summary>
            /// Extension parameter id: Date format
            /// </summary>
            public const string ExtParamDateFormat = "BGPPYS.BGP-DF";

            /// <summary>
            /// Extension parameter id: Current date
            /// </summary>
            public const string ExtParamCurrentDate = "BGPPYS.BGP-CD";
        }

        #endregion

        #endregion
    }
}
