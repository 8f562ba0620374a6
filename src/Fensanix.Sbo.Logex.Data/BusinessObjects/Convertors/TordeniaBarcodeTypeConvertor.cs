/*
 * Converts a barcode type between its one-letter string column and TordeniaBarcodeTypes, mapping
 * "F", "G" and "V" to Free, GTIN and VariableGTIN, which are the same letters the attributes list
 * with display texts. Both directions first check that the input is non-null and of the expected
 * type, then choose the result by comparison. GTIN and "G" are the fallback in each direction.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("F", "Free")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("G", "GTIN")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("V", "Variable GTIN")]
	public class TordeniaBarcodeTypeConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		/// <summary>
		/// Any string other than the three letters, including "" and lower case, reads as GTIN; for
		/// example "g" and "v" both give GTIN.
		/// </summary>
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			switch ((string)columnValue)
			{
			case "F":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.Free;
			default:
				if (columnValue as string == "G")
				{
					return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.GTIN;
				}
				if (columnValue as string == "V")
				{
					return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.VariableGTIN;
				}
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.GTIN;
			}
		}

		/// <summary>
		/// Writes the stored letter for a barcode type. The input must be a non-null
		/// TordeniaBarcodeTypes value.
		/// </summary>
		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes));
			// The switch holds only a default branch, so the if chain decides, and any enum value
			// outside the three named ones writes "G".
			switch ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes)propertyValue)
			{
			default:
				if ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes)propertyValue == Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.GTIN)
				{
					return "G";
				}
				if ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes)propertyValue == Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.Free)
				{
					return "F";
				}
				if ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes)propertyValue == Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaBarcodeTypes.VariableGTIN)
				{
					return "V";
				}
				return "G";
			}
		}
	}
}
