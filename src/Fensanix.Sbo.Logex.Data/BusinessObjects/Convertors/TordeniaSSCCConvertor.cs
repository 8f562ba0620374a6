/*
 * Stores a long in a string column as its invariant-culture decimal text and parses that text back
 * with Convert.ToInt64; both directions check for null and type first.
 */
using System;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	public class TordeniaSSCCConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Text that is not a whole number throws FormatException, and a number beyond the long
			// range throws OverflowException; "123" gives 123.
			return Convert.ToInt64(columnValue, CultureInfo.InvariantCulture);
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(long));
			return Convert.ToString(propertyValue, CultureInfo.InvariantCulture);
		}
	}
}
