/*
 * Translates between the TordeniaOrderTypePL enum and the text stored in its database column, in
 * both directions, so a business-object property can be written to and read back from that column.
 * Unknown values on either side fall back to Empty.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Convertors
{
	/// <summary>
	/// The attributes list the same three column strings that the two switch statements produce and
	/// accept.
	/// </summary>
	[SboColumnValue("", "empty")]
	[SboColumnValue("Promo", "Promo")]
	[SboColumnValue("Empty Cartridge", "Empty Cartridge")]
	public class TordeniaOrderTypePLConvertor : ISboBOPropertyColumnConvertor
	{
		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Validate.IsNotNull(propertyValue, "propertyValue");
			// The type check runs before the cast below, which would otherwise fail on a value of
			// another type.
			Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof (TordeniaOrderTypePL));

			switch ((TordeniaOrderTypePL) propertyValue)
			{
				case TordeniaOrderTypePL.Empty:
					return "";
				case TordeniaOrderTypePL.Promo:
					return "Promo";
				case TordeniaOrderTypePL.EmptyCartridge:
					return "Empty Cartridge";
				default:
					return "";
			}
		}

		/// <summary>
		/// Null, the empty string and any unmatched text all read as Empty; matching is exact and
		/// case-sensitive, so "promo" also becomes Empty.
		/// </summary>
		public object ConvertColumnToBOProperty(object columnValue)
		{
			if (columnValue == null)
			{
				return TordeniaOrderTypePL.Empty;
			}

			Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

			switch (columnValue as string)
			{
				case "":
					return TordeniaOrderTypePL.Empty;
				case "Promo":
					return TordeniaOrderTypePL.Promo;
				case "Empty Cartridge":
					return TordeniaOrderTypePL.EmptyCartridge;
				default:
					return TordeniaOrderTypePL.Empty;
			}

		}
	}
}
