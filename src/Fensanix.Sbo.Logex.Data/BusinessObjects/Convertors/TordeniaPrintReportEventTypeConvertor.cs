/*
 * Stores a TordeniaPrintReportEventType as its int value: reading casts the boxed int straight to
 * the enum and writing casts it back. The cast does no range check, so an int that names no member
 * still comes back as an enum value.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	public class TordeniaPrintReportEventTypeConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(int));
			return (TordeniaPrintReportEventType)columnValue;
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPrintReportEventType));
			return (int)(TordeniaPrintReportEventType)propertyValue;
		}
	}
}
