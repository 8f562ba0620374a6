/*
 * Translates between a one-character Y/N column and a bool property. Reading gives true only for
 * "Y" and false for null or any other string. Writing gives "Y" for true, "N" for false, and null
 * for null or empty input. ObjectToBooleanOrNull is a looser static reader that also accepts bools
 * and database nulls.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
	[SboColumnValue("N", "False", 2)]
	[SboColumnValue("Y", "True", 1)]
	public class SboBooleanConvertor : ISboBOPropertyColumnConvertor
	{
		public bool ConvertColumnToBooleanBOProperty(object columnValue)
		{
			return (bool)this.ConvertColumnToBOProperty(columnValue);
		}

		public object ConvertColumnToBOProperty(object columnValue)
		{
			if (columnValue == null)
			{
				return false;
			}

			Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

			string val = columnValue as string;
			return "Y".Equals(val) ? true : false;
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			// Convert.ToString of null gives an empty string, so null input returns here before
			// GetType is called on it.
			if (String.IsNullOrEmpty(Convert.ToString(propertyValue)))
			{
				return null;
			}
			Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(bool));

			return (bool)propertyValue ? "Y" : "N";
		}

		public static bool? ObjectToBooleanOrNull(object o)
		{
			if (o == null || o == DBNull.Value)
			{
				return null;
			}
			else if (o is bool)
			{
				return (bool)o;
			}
			else
			{
				// Any other object is read through its text, so "Y" gives true while "y" or "N"
				// give false.
				return "Y".Equals(o.ToString()) ? true : false;
			}
		}
	}
}
