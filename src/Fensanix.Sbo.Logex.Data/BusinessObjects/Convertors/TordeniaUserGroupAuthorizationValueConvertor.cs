/*
 * Converts a user group authorization code between a one-letter string column and
 * TordeniaUserGroupAuthorizationCodes: "E" is Enabled, "H" is Hidden and "D" is Disabled. Disabled
 * is the fallback in both directions, so an unlisted or lower-case letter such as "e" reads as
 * Disabled, and any enum value other than Enabled or Hidden writes "D".
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("E", "Enabled")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("D", "Disabled")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("H", "Hidden")]
	public class TordeniaUserGroupAuthorizationValueConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Compares whole strings, so an empty or longer string also reads as Disabled instead
			// of throwing.
			switch (columnValue as string)
			{
			case "E":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes.Enabled;
			case "H":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes.Hidden;
			default:
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes.Disabled;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes));
			switch ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes)propertyValue)
			{
			case Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes.Enabled:
				return "E";
			case Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaUserGroupAuthorizationCodes.Hidden:
				return "H";
			default:
				return "D";
			}
		}
	}
}
