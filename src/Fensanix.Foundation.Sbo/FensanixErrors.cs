using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;


namespace Fensanix.Foundation.Sbo
{

    /// <summary>
    /// Error codes reserved for Fensanix.Foundation.Sbo.
    /// </summary>
    public static class FensanixErrorCodes
    {
        /// <summary>
        /// Could not get culture info for the SBO language.
        /// </summary>
        public const int NoCultureInfoFoundForSboLanguage = 60000;

        /// <summary>
        /// Unable to find convertor for specified SBO code.
        /// </summary>
        public const int ConvertorWithSboCodeNotFound = 60001;

        /// <summary>
        /// Unable to create instance of specified convertor.
        /// </summary>
        public const int ConvertorTypeCouldNotBeCreated = 60002;
    }


    /// <summary>
    /// List of errors for Fensanix.Foundation.Sbo
    /// </summary>
    public static class FensanixErrors
    {

        /// <summary>
        /// Builds error 60000, logged through the given log. The language code goes into
        /// placeholder {0}.
        /// </summary>
        public static FensanixError NoCultureInfoFoundForSboLanguage(ILog log, int sboUserLanguage)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.NoCultureInfoFoundForSboLanguage, "No cultureInfo object could be found for the SBO language with code '{0}'", sboUserLanguage);
        }

        /// <summary>
        /// Thrown by the resource store when a value names a convertor code with no registered
        /// extension data.
        /// </summary>
        public static FensanixError ConvertorWithSboCodeNotFound(ILog log, string convertorCode)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConvertorWithSboCodeNotFound, "The convertor with SAP Business One code '{0}' could not be found!", convertorCode);
        }

        /// <summary>
        /// Thrown when the stored type name of a convertor does not resolve to a loadable Type.
        /// </summary>
        public static FensanixError ConvertorTypeCouldNotBeCreated(ILog log, string convertorType)
        {
            return Fensanix.Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ConvertorTypeCouldNotBeCreated, "The convertor of type '{0}' could not be created.", convertorType);
        }

    }

}
