/*
 * Converts a report format between a one-letter string column and TordeniaReportFormat: "C", "S"
 * and "X" map to CrystalReports, Coresuite and CrystalReportsBySAP, and "U" is Unknown. Unknown is
 * the fallback in both directions, so unlisted or lower-case letters read as Unknown and unlisted
 * enum values write "U".
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("U", "Unknown")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("C", "Crystal Reports")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("S", "Coresuite")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("X", "Crystal Reports by SAP")]
	public class TordeniaReportFormatConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Switches on the whole string, so "CC" or "" reads as Unknown instead of throwing.
			switch (columnValue as string)
			{
			case "C":
				return TordeniaReportFormat.CrystalReports;
			case "S":
				return TordeniaReportFormat.Coresuite;
			case "X":
				return TordeniaReportFormat.CrystalReportsBySAP;
			default:
				return TordeniaReportFormat.Unknown;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaReportFormat));
			switch ((TordeniaReportFormat)propertyValue)
			{
			case TordeniaReportFormat.CrystalReports:
				return "C";
			case TordeniaReportFormat.Coresuite:
				return "S";
			case TordeniaReportFormat.CrystalReportsBySAP:
				return "X";
			default:
				return "U";
			}
		}
	}
}
