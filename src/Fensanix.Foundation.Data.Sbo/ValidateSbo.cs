using System.Globalization;

namespace Fensanix.Foundation.Data.Sbo
{
	/// <summary>
	/// Checks of values entered for the folio numbering (POI number and folio range). Unlike the
	/// Validate checks these do not throw: they return false and give the resource key of the
	/// message to show. The recordset checks of Validate are reached through this name too.
	/// </summary>
	public class ValidateSbo : Validate
	{
		#region Variables

		/// <summary>
		/// Length of the POINumber column (CHAR(5)).
		/// </summary>
		private const int POI_NUMBER_MAX_LENGTH = 5;

		public const string MSG_INVALID_POI_NUMBER = "Fensanix.Foundation.Data.Sbo.ValidateSbo.InvalidPoiNumber";
		public const string MSG_INVALID_FOLIO_NUMBER_FROM = "Fensanix.Foundation.Data.Sbo.ValidateSbo.InvalidFolioNumberFrom";
		public const string MSG_INVALID_FOLIO_NUMBER_TO = "Fensanix.Foundation.Data.Sbo.ValidateSbo.InvalidFolioNumberTo";

		#endregion

		#region Methods

		/// <summary>
		/// A POI number is 1 to 5 digits.
		/// </summary>
		public static bool IsValidPoiNumber(string poiNumber, out string errorMessageKey)
		{
			errorMessageKey = null;
			bool isValid = !string.IsNullOrEmpty(poiNumber) && poiNumber.Length <= POI_NUMBER_MAX_LENGTH;
			for (int i = 0; isValid && i < poiNumber.Length; i++)
			{
				isValid = poiNumber[i] >= '0' && poiNumber[i] <= '9';
			}
			if (!isValid)
			{
				errorMessageKey = MSG_INVALID_POI_NUMBER;
			}
			return isValid;
		}

		/// <summary>
		/// A folio number is a whole number above 0.
		/// </summary>
		public static bool IsValidFolioNumberFrom(int folioNumberFrom, out string errorMessageKey)
		{
			errorMessageKey = folioNumberFrom > 0 ? null : MSG_INVALID_FOLIO_NUMBER_FROM;
			return errorMessageKey == null;
		}

		/// <summary>
		/// An empty text is valid (no folio entered) and gives 0; otherwise the text must be a valid folio number.
		/// </summary>
		public static bool IsValidFolioNumberFrom(string text, out int folioNumberFrom, out string errorMessageKey)
		{
			folioNumberFrom = 0;
			errorMessageKey = null;
			if (string.IsNullOrEmpty(text))
			{
				return true;
			}
			if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out folioNumberFrom))
			{
				errorMessageKey = MSG_INVALID_FOLIO_NUMBER_FROM;
				return false;
			}
			return IsValidFolioNumberFrom(folioNumberFrom, out errorMessageKey);
		}

		/// <summary>
		/// The upper folio number is above 0 and not below the lower one.
		/// </summary>
		public static bool IsValidFolioNumberTo(int folioNumberFrom, int folioNumberTo, out string errorMessageKey)
		{
			errorMessageKey = folioNumberTo > 0 && folioNumberTo >= folioNumberFrom ? null : MSG_INVALID_FOLIO_NUMBER_TO;
			return errorMessageKey == null;
		}

		/// <summary>
		/// An empty text is valid (no folio entered) and gives 0; otherwise the text must be a valid upper folio number.
		/// </summary>
		public static bool IsValidFolioNumberTo(int folioNumberFrom, string text, out int folioNumberTo, out string errorMessageKey)
		{
			folioNumberTo = 0;
			errorMessageKey = null;
			if (string.IsNullOrEmpty(text))
			{
				return true;
			}
			if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out folioNumberTo))
			{
				errorMessageKey = MSG_INVALID_FOLIO_NUMBER_TO;
				return false;
			}
			return IsValidFolioNumberTo(folioNumberFrom, folioNumberTo, out errorMessageKey);
		}

		#endregion
	}
}
