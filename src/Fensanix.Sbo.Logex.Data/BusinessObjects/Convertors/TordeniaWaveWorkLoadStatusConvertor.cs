/*
 * Converts a wave workload status between a one-letter string column and
 * TordeniaWaveWorkLoadStatusCodes: "N" is NotStarted, "I" is InProgress and "S" is Shipped.
 * NotStarted and "N" are the fallbacks, so any other string reads as NotStarted and any unlisted
 * enum value writes "N".
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("N", "Not Started")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("I", "In Progress")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute("S", "Shipped")]
	public class TordeniaWaveWorkLoadStatusConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			// No null check runs before this call, so a null columnValue throws at GetType instead
			// of in Validate, unlike the reverse direction.
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Convert.ToString returns the already-checked string as it is; the switch compares
			// whole strings, case-sensitively.
			switch (Convert.ToString(columnValue))
			{
			case "N":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.NotStarted;
			case "I":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.InProgress;
			case "S":
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.Shipped;
			default:
				return Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.NotStarted;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes));
			switch ((Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes)propertyValue)
			{
			case Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.NotStarted:
				return "N";
			case Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.InProgress:
				return "I";
			case Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.TordeniaWaveWorkLoadStatusCodes.Shipped:
				return "S";
			default:
				return "N";
			}
		}
	}
}
