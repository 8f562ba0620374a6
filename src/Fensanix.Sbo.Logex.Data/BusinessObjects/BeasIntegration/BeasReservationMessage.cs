/*
 * Reservation message whose public properties become the body of a message of type "Reservation".
 * The nullable ints and any null strings are left out of the body, while BaseDocEntry,
 * BaseLineNumber and Quantity are always written, even when 0.
 */
using Fensanix.Foundation.Data.DbClient;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
	public class BeasReservationMessage : BeasCommonInputMessageBase
	{
		private string _distNumber;

		public string LinkType { get; set; }

		public int? LinkDocEntry { get; set; }

		public int? LinkLineNumber { get; set; }

		public string BaseType { get; set; }

		public int BaseDocEntry { get; set; }

		public int BaseLineNumber { get; set; }

		public int? BaseLineNumber2 { get; set; }

		public string ItemCode { get; set; }

		public string WhsCode { get; set; }

		public string DistNumber
		{
			get
			{
				return _distNumber;
			}
			set
			{
				// An empty string is stored as null, so an empty DistNumber is left out of the
				// body instead of being sent as an empty value.
				_distNumber = ((value != null && string.IsNullOrEmpty(value)) ? null : value);
			}
		}

		public string RFID { get; set; }

		public string BinCode { get; set; }

		public double Quantity { get; set; }

		public BeasReservationMessage()
			: base("Reservation")
		{
		}

		protected override System.Reflection.PropertyInfo[] PropertyInfos()
		{
			return typeof(BeasReservationMessage).GetProperties();
		}
	}
}
