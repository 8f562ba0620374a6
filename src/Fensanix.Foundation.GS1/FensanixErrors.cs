/*
 * Builds the GS1-specific FensanixError values. Each factory passes its log, one of the GS1 codes,
 * and a message template with arguments to the general CreateError, which fills the {0} and {1}
 * placeholders. Overloads without a value name or detail forward to the fuller ones with fixed
 * text.
 */
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.GS1
{
    /// <summary>
    /// The GS1 errors (codes in <see cref="FensanixErrorCodes"/>). Like the general ones, each
    /// factory logs the error as soon as it is called.
    /// </summary>
    public static class FensanixErrors
    {
        public static FensanixError ApplicationIdentifierNotSupported(ILog log, GS1ApplicationIdentifier ai)
        {
            // The namespace qualifier is needed because, inside this class, the plain name
            // FensanixErrors would mean this GS1 class itself rather than the general factory.
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.ApplicationIdentifierNotSupported,
                "The GS1 application identifier '{0}' is not supported", ai);
        }

        public static FensanixError UnexpectedStringFormat(ILog log)
        {
            // With this default the message reads "The value 'GS1 value' has an unexpected
            // format".
            return UnexpectedStringFormat(log, "GS1 value");
        }

        public static FensanixError UnexpectedStringFormat(ILog log, string valueName)
        {
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnexpectedStringFormat,
                "The value '{0}' has an unexpected format", valueName);
        }

        public static FensanixError InvalidChecksum(ILog log, string valueName, string value)
        {
            // {0} names the kind of value and {1} is the value itself. For example, GTIN
            // validation passes "GTIN" and the fourteen-digit string.
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InvalidChecksum,
                "The check digit of the {0} '{1}' is invalid", valueName, value);
        }

        public static FensanixError UnexpectedDateTimeStringFormat(ILog log)
        {
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnexpectedDateTimeStringFormat,
                "The date has an unexpected format (expected YYMMDD)");
        }

        public static FensanixError UnexpectedIntFormat(ILog log)
        {
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.UnexpectedIntFormat,
                "The value is not a valid whole number");
        }

        public static FensanixError InvalidBarcode(ILog log)
        {
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InvalidBarcode,
                "The barcode is not a valid GS1 barcode");
        }

        public static FensanixError InvalidApplicationIdentifierValue(ILog log, GS1ApplicationIdentifier ai)
        {
            // With an empty detail, the message ends right after "is invalid. ".
            return InvalidApplicationIdentifierValue(log, ai, "");
        }

        public static FensanixError InvalidApplicationIdentifierValue(ILog log, GS1ApplicationIdentifier ai, string detail)
        {
            // Detail is appended after the fixed sentence, so the caller's explanation follows the
            // identifier.
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.InvalidApplicationIdentifierValue,
                "The value of GS1 application identifier '{0}' is invalid. {1}", ai, detail);
        }

        public static FensanixError BracketInBarcode(ILog log, GS1ApplicationIdentifier ai)
        {
            return Foundation.FensanixErrors.CreateError(log, FensanixErrorCodes.BracketInBarcode,
                "The value of GS1 application identifier '{0}' holds a bracket", ai);
        }
    }
}
