/*
 * Turns dates, quantities, batch data and untyped database values into display strings for the
 * slim screens. Most methods use the current culture, but the database date formatter uses the
 * invariant culture with a fixed dd/MM/yyyy pattern. The database formatters fall back to the
 * "---" placeholder from Definitions when a value is not of the expected type, including null or
 * DBNull. TruncateDecimal is not defined here, so it comes from the Foundation FormattingHelper
 * base class.
 */
using System;
using System.Text;
using System.Globalization;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SlimScreen.WinGui {
  public class FormattingHelper : Fensanix.Foundation.Utilities.FormattingHelper {
    /// <summary>
    /// Builds date string.
    /// </summary>
    public static string BuildDate(DateTime? dt) {
      if (dt != null) {
        // ToShortDateString follows the current culture's short date pattern.
        return dt.Value.ToShortDateString();
      }
      // A null date gives an empty string, not the "---" placeholder.
      return "";
    }

    /// <summary>
    /// Builds date and time string.
    /// </summary>
    public static string BuildDateTime(DateTime? dt) {
      if (dt != null) {
        return dt.Value.ToShortDateString() + " " + dt.Value.ToShortTimeString();
      }
      return "";
    }

    /// <summary>
    /// Creates formatted quantity string.
    /// </summary>
    public static String BuildQuantity(double quantity, String uom = null, bool showDecimalSeparator = false) {
      StringBuilder type = new StringBuilder();
      // "F99" writes 99 decimals, and the trailing zeros are then trimmed off: 2.5 becomes "2.5",
      // and 3 becomes "3." with the separator left over.
      String quantityFormatted = quantity.ToString("F99", CultureInfo.CurrentCulture).TrimEnd(('0'));
      if (showDecimalSeparator == false) {
        // Trims only the first character of the culture's separator, so 3 ends as "3", but with
        // showDecimalSeparator true it stays "3.".
        quantityFormatted = quantityFormatted.TrimEnd(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0]);
      }
      type.Append(quantityFormatted);
      // With no unit of measure, no trailing space is added.
      if (!String.IsNullOrEmpty(uom)) {
        type.Append(" ");
        type.Append(uom);
      }
      return type.ToString();
    }

    /// <summary>
    /// Creates formatted batch description string.
    /// </summary>
    public static String BuildBatchDescription(String batchNumber, String batchNumber2, DateTime? bestBeforeDate) {
      var description = new StringBuilder();
      description.Append(batchNumber);
      // A non-empty batchNumber is always followed by " - ", whatever comes after it.
      if (description.Length != 0 && !string.IsNullOrEmpty(batchNumber)) {
        description.Append(" - ");
      }
      description.Append(batchNumber2);
      // A separator before the date is added whenever batchNumber2 is present; with only
      // batchNumber the separator after it already precedes the date, as in "B1 - 01/02/2024".
      if (description.Length != 0 && !string.IsNullOrEmpty(batchNumber2) && bestBeforeDate != null) {
        description.Append(" - ");
      }
      // BuildDate returns "" for null, so a missing date appends nothing.
      description.Append(BuildDate(bestBeforeDate));
      return description.ToString();
    }

    public static string DatabaseValueToString(object value) {
      return DatabaseValueToString(value, DefaultEmptyStringSurrogate);
    }

    public static string DatabaseValueToDecimalString(object value) {
      // Only a boxed decimal is formatted; a double or int gives "---".
      if (value is Decimal) {
        return FormattingHelper.TruncateDecimal((decimal)value);
      }
      return DefaultEmptyStringSurrogate;
    }

    public static string DatabaseValueToDateTimeString(object value) {
      if( value is DateTime) {
        // The invariant culture keeps "/" as a literal slash, since the current culture could swap
        // in its own date separator.
        return ((DateTime)value).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
      }
      return DefaultEmptyStringSurrogate;
    }

    /// <summary>
    /// Only an actual string passes through, and an empty string is returned unchanged rather than
    /// replaced.
    /// </summary>
    public static string DatabaseValueToString(object value, string emptyStringSurrogate) {
      if (value is String) {
        return (string)value;
      }
      return emptyStringSurrogate;
    }

    public static string DefaultEmptyStringSurrogate {
      get { return Definitions.EMPTY_STRING_SURROGATE; }
    }

    /// <summary>
    /// Creates sales order info string to be displayed.
    /// </summary>
    public static String BuildSalesOrderInfo(String docNum, String cardCode, String cardName) {
      // Document number and card code go on the first line and the card name on a second line
      // after CRLF.
      return String.Format("{0} - {1}\r\n{2}", docNum, cardCode, cardName);
    }

    public static string BuildQuantityTotalDescription(double quantity, double quantityTotal, string uom) {
      // A zero total shows only the quantity, so 5 with "kg" gives "5 kg"; otherwise 5 and 12 give
      // "5 / 12 kg".
      if (quantityTotal == 0) {
        return BuildQuantity(quantity, uom);
      } else {
        var quantityStr = BuildQuantity(quantity, string.Empty);
        var quantityTotalStr = BuildQuantity(quantityTotal, string.Empty);
        return String.Format("{0} / {1} {2}", quantityStr, quantityTotalStr, uom);
      }
    }
  }
}
