/*
 * Holds one scale reading linked to a document by ObjType and DocEntry, and to a line through
 * LineNum when that is set. It records the item and unit of measure, the gross, net and tare
 * quantities, the scale code, and an optional load cell number and alibi memory ID. The
 * business-object attribute names TordeniaWeightRegistrationProvider.
 */
#region Usings


using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Row of the TORDENIA_WREG table, one weight reading taken from a scale for a document, keyed
	/// internally through TordeniaDataInternalKey.
	/// </summary>
	[SboObjectType("TORDENIA_WREG")]
	[SboTableDefinition("TORDENIA_WREG")]
	[SboBusinessObject(typeof(TordeniaWeightRegistrationProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaWeightRegistration : TordeniaDataInternalKey
	{
		[SboColumnDefinition("ObjType")]
		public string ObjType { get; set; }

		[SboColumnDefinition("DocEntry")]
		public int DocEntry { get; set; }

		[SboColumnDefinition("LineNum", CanBeNull = true)]
		public int? LineNum { get; set; }

		[SboColumnDefinition("ItemCode", CanBeNull = false)]
		public string ItemCode { get; set; }

		[SboColumnDefinition("Uom", CanBeNull = false)]
		public string Uom { get; set; }

		/// <summary>
		/// The three quantities are stored independently, and nothing here derives net from gross
		/// and tare, so whoever fills them must keep them consistent.
		/// </summary>
		[SboColumnDefinition("GrossQuantity")]
		public double GrossQuantity { get; set; }

		[SboColumnDefinition("NetQuantity")]
		public double NetQuantity { get; set; }

		[SboColumnDefinition("TareQuantity")]
		public double TareQuantity { get; set; }

		[SboColumnDefinition("ScaleCode")]
		public string ScaleCode { get; set; }

		/// <summary>
		/// LoadCellNr and AlibiMemoryID are nullable, so a reading can leave them unset rather than
		/// storing 0.
		/// </summary>
		[SboColumnDefinition("LoadCellNr", CanBeNull = true)]
		public int? LoadCellNr { get; set; }

		[SboColumnDefinition("AlibiMemoryID", CanBeNull = true)]
		public int? AlibiMemoryID { get; set; }
	}
}
