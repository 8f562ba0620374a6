/*
 * Converts a page orientation between a one-letter string column and TordeniaOrientation, with "P"
 * for Portrait and "L" for Landscape, after checking that the input is non-null and of the
 * expected type.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("P", "Portrait")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("L", "Landscape")]
	public class TordeniaOrientationConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Only "L" reads as Landscape; "P" and every other string, such as "" or "l", read as
			// Portrait.
			switch (columnValue as string)
			{
			case "L":
				return TordeniaOrientation.Landscape;
			default:
				if (columnValue as string == "P")
				{
					return TordeniaOrientation.Portrait;
				}
				return TordeniaOrientation.Portrait;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOrientation));
			switch ((TordeniaOrientation)propertyValue)
			{
			case TordeniaOrientation.Portrait:
				return "P";
			case TordeniaOrientation.Landscape:
				return "L";
			default:
				// Any enum value other than the two named ones is written as "P".
				return "P";
			}
		}
	}
}
