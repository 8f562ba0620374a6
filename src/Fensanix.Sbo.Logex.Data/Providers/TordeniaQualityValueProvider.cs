/*
 * Checks quality values before they are stored. A non-empty value must survive a round trip
 * through the convertor named on the record, and when that convertor is "CONVVL" it must also
 * appear in the valid-value list for its quality type. Those lists are loaded per quality type on
 * first use and kept in a static dictionary shared by every instance, which is replaced with an
 * empty one once it is older than ten minutes. Any exception thrown while converting or looking up
 * values is reported as a format error.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaQualityValueProvider : TordeniaDataInternalKeyProvider<TordeniaQualityValue>
    {
        #region Public r-tors

        /// <summary>
        ///     Initializes a new instance of the TordeniaQualityValueProvider class.
        /// </summary>
        public TordeniaQualityValueProvider()
        {
        }

        /// <summary>
        /// Parameterized c-tor
        /// </summary>
        /// <param name="conn"></param>
        public TordeniaQualityValueProvider(TordeniaDbConnection conn)
        {
            // CheckBO uses this connection both to build the convertor provider and to run the
            // valid-value query.
            Connection = conn;
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Check the business object is consistent
        /// </summary>
        /// <param name="errors">Collection of errors</param>
        /// <param name="bo">Business object</param>
        /// <param name="baseDocumentIsClosing"></param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaQualityValue bo, bool baseDocumentIsClosing)
        {
            // Check the base object
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            TordeniaConvertorProvider convertorProvider = new TordeniaConvertorProvider(Connection);

            // A null or empty value skips every check, so no error is added for it.
            if (!String.IsNullOrEmpty(bo.QualityValue)) // check not to check empty values, empty value is valid for all
            {
                try
                {
                    // The string-to-object-to-string round trip throws for a value the convertor
                    // cannot parse, and the catch below turns that into a format error; the
                    // converted result itself is discarded.
                    IConvertor convertor = convertorProvider.GetConvertor(bo.ValueConvertor);

                    // convert data into correct value
                    convertor.ConvertObjectToString(convertor.ConvertStringToObject(Convert.ToString(bo.QualityValue)));

                    if (bo.ValueConvertor == "CONVVL")
                    {
                        // For example, if the cache was last reset at 9:00, a check at 9:11 finds
                        // it older than ten minutes and starts over with an empty dictionary.
                        if (s_dtLastCache < DateTime.Now.AddMinutes(-10))
                        {
                            s_listOfValidValues = new TordeniaDictionary<string, Collection<string>>();
                            s_dtLastCache = DateTime.Now;
                        }

                        // The key is added before the query runs, so a quality type whose query
                        // returns no rows keeps an empty list until the cache expires.
                        if (!s_listOfValidValues.ContainsKey(bo.QualityTypeCode))
                        {
                            s_listOfValidValues.Add(bo.QualityTypeCode, new Collection<string>());

                            // Launch query
                            string querystr = SboCommands.GetQualityTypeValidValues(bo.QualityTypeCode,
                                Connection.DbCultureInfo);

                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, querystr, Connection))
                            {
                                while (!rs.EoF)
                                {
                                    // A value returned more than once by the query is stored only
                                    // once.
                                    if (!s_listOfValidValues[bo.QualityTypeCode].Contains(
                                        rs.GetTypedValue<string>("U_Value")))
                                    {
                                        s_listOfValidValues[bo.QualityTypeCode].Add(
                                            rs.GetTypedValue<string>("U_Value"));
                                    }

                                    // Without this step EoF never becomes true and the loop does
                                    // not end.
                                    rs.MoveNext();
                                }
                            }
                        }

                        if (!s_listOfValidValues[bo.QualityTypeCode].Contains(bo.QualityValue))
                        {
                            errors.Add(FensanixErrors.QualityValueNotInValidValueList(s_log,
                                bo.QualityTypeCode, bo.QualityValue));
                        }
                    }
                }
                catch
                {
                    // This catches every exception in the try block, including failures from the
                    // valid-value query, and reports them all as a format error.
                    errors.Add(FensanixErrors.QualityValueNotInCorrectFormat(s_log,
                        bo.QualityTypeCode, bo.ValueConvertor, bo.QualityValue));
                }
            }
        }

        #endregion

        /// <summary>
        /// Local trace object.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by quality type code and shared by all instances.
        /// </summary>
        private static TordeniaDictionary<string, Collection<string>> s_listOfValidValues = new TordeniaDictionary<string, Collection<string>>();
        /// <summary>
        /// Set when the type is initialised, so the first cache reset happens ten minutes after
        /// that.
        /// </summary>
        private static DateTime s_dtLastCache = DateTime.Now;
    }
}
