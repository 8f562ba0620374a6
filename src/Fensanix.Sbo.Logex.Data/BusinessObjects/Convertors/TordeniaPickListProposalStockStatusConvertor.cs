/*
 * Converts a pick list proposal stock status between a one-character string column and
 * TordeniaPickListProposalStockStatus: 'A' is All, 'P' is Partially and 'N' is None. None and 'N'
 * are the fallback in both directions.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('N', "No items in stock")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('P', "Some items in stock")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('A', "All items in stock")]
	public class TordeniaPickListProposalStockStatusConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Convert.ToChar throws on a string that is not exactly one character long; any single
			// letter other than 'A' or 'P', 'N' included, reads as None.
			switch (Convert.ToChar(columnValue))
			{
			case 'A':
				return TordeniaPickListProposalStockStatus.All;
			case 'P':
				return TordeniaPickListProposalStockStatus.Partially;
			default:
				return TordeniaPickListProposalStockStatus.None;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPickListProposalStockStatus));
			switch ((TordeniaPickListProposalStockStatus)propertyValue)
			{
			case TordeniaPickListProposalStockStatus.All:
				return 'A'.ToString();
			case TordeniaPickListProposalStockStatus.Partially:
				return 'P'.ToString();
			default:
				// Enum values other than All and Partially also write 'N'.
				return 'N'.ToString();
			}
		}
	}
}
