/*
 * Serializable holder of an item's code, description, unit, quantities and prices; CustomerPrice
 * and ItemCost are nullable so they can stay unset, and Price, CustomerPrice and ItemCost each
 * have their own currency string.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects
{
	[Serializable()]
	public class ProductInfo
	{
		public ProductInfo()
		{
		}

		public string ItemCode { get; set; }
		public string ItemDescription { get; set; }
		public string Uom { get; set; }
		public double NumberOfItems { get; set; }
		public double AvailableQuantity { get; set; }
		public double Price { get; set; }
		public double? CustomerPrice { get; set; }

		/// <summary>
		/// Cena kosztowa historyczna i ewidencyjna
		/// </summary>
		public double? ItemCost { get; set; }
		public string Currency { get; set; }
		public string CustomerCurrency { get; set; }
		public string ItemCostCurrency { get; set; }
	}

}
