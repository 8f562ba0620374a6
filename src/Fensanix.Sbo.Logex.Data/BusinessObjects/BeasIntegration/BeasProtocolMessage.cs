/*
 * Protocol message: the base class writes this type's public properties, read by reflection, as
 * the body of a message of type "Protocol". The int properties are always written, even when 0,
 * while Quantity is left out when null. DocType and Area start with fixed defaults.
 */
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
	public class BeasProtocolMessage : BeasCommonInputMessageBase
	{
		public int DocEntry { get; set; }

		public int LineNumber { get; set; }

		public string ItemCode { get; set; }

		public int Prior { get; set; }

		public string RFID { get; set; }

		public string BinCode { get; set; }

		public double? Quantity { get; set; }

		public string Info { get; set; }

		public string DocType { get; set; } = "WMS_PROPOSALPICKING";

		public string Area { get; set; } = "WMS_PICKING ";

		public BeasProtocolMessage()
			: base("Protocol")
		{
		}

		protected override System.Reflection.PropertyInfo[] PropertyInfos()
		{
			return typeof(BeasProtocolMessage).GetProperties();
		}
	}
}
