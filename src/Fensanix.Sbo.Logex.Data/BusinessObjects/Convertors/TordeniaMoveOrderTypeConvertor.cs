/*
 * Converts a move order type between a one-character string column and TordeniaMoveOrderType: 'M',
 * 'R', 'A', 'W' and 'P' stand for Move, Replenish, PutAway, WarehouseTransfer and
 * PutAwayProduction, as the attributes also list. Move is the fallback in both directions, so an
 * unknown letter reads as Move and an unlisted enum value writes 'M'. A shared instance is kept in
 * Me.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('M', "Move")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('R', "Replenish")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('A', "Put Away")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('W', "Warehouse Transfer")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('P', "Put Away Production")]
	public class TordeniaMoveOrderTypeConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		/// <summary>
		/// Single shared instance, built by the static constructor before the type is first used.
		/// </summary>
		public static readonly Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaMoveOrderTypeConvertor Me;

		static TordeniaMoveOrderTypeConvertor()
		{
			Me = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaMoveOrderTypeConvertor();
		}

		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// Only one-character strings get past Convert.ToChar; for example "A" gives PutAway,
			// while "M" or "Z" gives Move.
			switch (Convert.ToChar(columnValue))
			{
			case 'R':
				return TordeniaMoveOrderType.Replenish;
			case 'A':
				return TordeniaMoveOrderType.PutAway;
			case 'W':
				return TordeniaMoveOrderType.WarehouseTransfer;
			case 'P':
				return TordeniaMoveOrderType.PutAwayProduction;
			default:
				return TordeniaMoveOrderType.Move;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaMoveOrderType));
			switch ((TordeniaMoveOrderType)propertyValue)
			{
			case TordeniaMoveOrderType.PutAway:
				return 'A'.ToString();
			case TordeniaMoveOrderType.Replenish:
				return 'R'.ToString();
			case TordeniaMoveOrderType.WarehouseTransfer:
				return 'W'.ToString();
			case TordeniaMoveOrderType.PutAwayProduction:
				return 'P'.ToString();
			default:
				return 'M'.ToString();
			}
		}
	}
}
