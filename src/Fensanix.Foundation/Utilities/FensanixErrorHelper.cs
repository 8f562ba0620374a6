using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Fensanix.Foundation.Utilities
{
    /// <summary>
    /// Helpers for lists of <see cref="FensanixError"/>.
    /// </summary>
    public static class FensanixErrorHelper
    {
        /// <summary>
        /// True when the list holds at least one error.
        /// </summary>
        public static bool HasErrors(this ICollection<FensanixError> errors)
        {
            return errors != null && errors.Count > 0;
        }

        /// <summary>
        /// Adds the errors of source (if any) to target.
        /// </summary>
        public static void MergeErrors(ICollection<FensanixError> target, ICollection<FensanixError> source)
        {
            Validate.IsNotNull(target, "target");

            if (source == null)
            {
                return;
            }
            foreach (FensanixError error in source)
            {
                target.Add(error);
            }
        }

        /// <summary>
        /// The error's text as localizeError gives it; when the error has inner errors, followed by
        /// the line localizeInnerErrorText gives for their number and then each inner error (with its
        /// own inner errors) on a line of its own, indented one level deeper.
        /// </summary>
        public static string FensanixErrorAsLocalizedString(FensanixError error,
                                                            Func<FensanixError, CultureInfo, string> localizeError,
                                                            Func<int, CultureInfo, string> localizeInnerErrorText,
                                                            CultureInfo culture)
        {
            Validate.IsNotNull(error, "error");
            Validate.IsNotNull(localizeError, "localizeError");
            Validate.IsNotNull(localizeInnerErrorText, "localizeInnerErrorText");

            StringBuilder result = new StringBuilder();
            AppendError(result, error, localizeError, localizeInnerErrorText, culture, 0);
            return result.ToString();
        }

        private static void AppendError(StringBuilder result, FensanixError error,
                                        Func<FensanixError, CultureInfo, string> localizeError,
                                        Func<int, CultureInfo, string> localizeInnerErrorText,
                                        CultureInfo culture, int level)
        {
            string indent = new string(' ', level * 4);
            result.Append(indent);
            result.Append(localizeError(error, culture));

            if (error.InnerErrors.Count == 0)
            {
                return;
            }
            result.Append(Environment.NewLine);
            result.Append(indent);
            result.Append(localizeInnerErrorText(error.InnerErrors.Count, culture));
            foreach (FensanixError innerError in error.InnerErrors)
            {
                result.Append(Environment.NewLine);
                AppendError(result, innerError, localizeError, localizeInnerErrorText, culture, level + 1);
            }
        }
    }
}
