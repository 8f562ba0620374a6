/*
 * Converts an inventory locking level between a one-character string column and
 * TordeniaInventoryLockingLevel. Reading switches on the column's single character and writing
 * maps each level back to its letter. Both directions fall back to ItemDetail and 'D'. The
 * attributes list only B, D, L and Q, but the code also reads and writes N, U and C.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('B', "Batch+BBD")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('D', "Detail")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('L', "LUID")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('Q', "Quality")]
	public class TordeniaInventoryLockingLevelConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Convert.ToChar needs a string of exactly one character, so "" or "LL" throws instead
			// of reaching the default.
			switch (Convert.ToChar(columnValue))
			{
			case 'L':
				return TordeniaInventoryLockingLevel.ItemLUID;
			case 'B':
				return TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
			case 'Q':
				return TordeniaInventoryLockingLevel.ItemQuality;
			case 'N':
				return TordeniaInventoryLockingLevel.ItemNoLocking;
			case 'U':
				return TordeniaInventoryLockingLevel.LockAfterLinedUp;
			case 'C':
				return TordeniaInventoryLockingLevel.Customer;
			default:
				// 'D' and any unlisted letter, such as 'X' or lower-case 'l', read as ItemDetail.
				return TordeniaInventoryLockingLevel.ItemDetail;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaInventoryLockingLevel));
			switch ((TordeniaInventoryLockingLevel)propertyValue)
			{
			case TordeniaInventoryLockingLevel.ItemLUID:
				return 'L'.ToString();
			case TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate:
				return 'B'.ToString();
			case TordeniaInventoryLockingLevel.ItemQuality:
				return 'Q'.ToString();
			case TordeniaInventoryLockingLevel.ItemNoLocking:
				return 'N'.ToString();
			case TordeniaInventoryLockingLevel.LockAfterLinedUp:
				return 'U'.ToString();
			case TordeniaInventoryLockingLevel.Customer:
				return 'C'.ToString();
			default:
				return 'D'.ToString();
			}
		}
	}
}
