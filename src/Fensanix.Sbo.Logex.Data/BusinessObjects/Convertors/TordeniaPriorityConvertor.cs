/*
 * Stores a TordeniaPriority in an int column by its Sequence alone. Reading builds a new
 * TordeniaPriority with only Sequence set, so Sequence is all that survives a write followed by a
 * read.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	public class TordeniaPriorityConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			// The column value must be a boxed int: the priority's Sequence, as written below.
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(int));
			return new TordeniaPriority { Sequence = (int)columnValue };
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPriority));
			return ((TordeniaPriority)propertyValue).Sequence;
		}
	}
}
