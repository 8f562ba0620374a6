/*
 * Converts a move order status between a one-character string column and TordeniaMoveOrderStatus:
 * 'C' is Closed, 'P' is PartiallyMoved and 'N' is NothingMoved. NothingMoved and 'N' are the
 * fallback in both directions. A shared instance is exposed as Me, and both directions reject null
 * or wrongly typed input first.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('C', "Closed")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('N', "Nothing moved")]
	[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnValueAttribute('P', "Partially moved")]
	public class TordeniaMoveOrderStatusConvertor : Fensanix.Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
	{
		/// <summary>
		/// Created once in the static constructor so callers can share it; the implicit public
		/// constructor still allows other instances.
		/// </summary>
		public static readonly Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaMoveOrderStatusConvertor Me;

		static TordeniaMoveOrderStatusConvertor()
		{
			Me = new Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors.TordeniaMoveOrderStatusConvertor();
		}

		public object ConvertColumnToBOProperty(object columnValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(columnValue, "columnValue");
			Fensanix.Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
			// A string whose length is not one makes Convert.ToChar throw; any other single
			// letter, 'N' included, reads as NothingMoved.
			switch (Convert.ToChar(columnValue))
			{
			case 'C':
				return TordeniaMoveOrderStatus.Closed;
			case 'P':
				return TordeniaMoveOrderStatus.PartiallyMoved;
			default:
				return TordeniaMoveOrderStatus.NothingMoved;
			}
		}

		public object ConvertBOPropertyToColumn(object propertyValue)
		{
			Fensanix.Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
			Fensanix.Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaMoveOrderStatus));
			switch ((TordeniaMoveOrderStatus)propertyValue)
			{
			case TordeniaMoveOrderStatus.Closed:
				return 'C'.ToString();
			case TordeniaMoveOrderStatus.PartiallyMoved:
				return 'P'.ToString();
			default:
				return 'N'.ToString();
			}
		}
	}
}
