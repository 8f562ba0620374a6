/*
 * Declares the @TORDENIA_SCWR master-data user table and its user-defined object, which stores a
 * named weight reading with its unit; records can be deleted.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboTableDefinition("@TORDENIA_SCWR", "Scale weigh result", SboUserTableType.MasterData)]
	[SboUserDefinedObject("@TORDENIA_SCWR", "Scale weigh result", CanCreateDefaultForm = true, CanDelete = true)]
	public class TordeniaScaleWeighResult : SboUserTableMDGeneral
	{

		[SboColumnDefinition("Name", "Name", SboFieldType.Alpha, 100, SboFieldSubType.None, IsUserField = false)]
		[SboUserDefinedObjectField(true)]
		public string Name { get; set; }

		/// <summary>
		/// A Float of the Quantity subtype with a declared size of 0; its unit is kept separately
		/// in Uom, up to 10 characters.
		/// </summary>
		[SboColumnDefinition("U_TORDENIA_WEIGH", "Weigh", SboFieldType.Float, 0, SboFieldSubType.Quantity)]
		[SboUserDefinedObjectField(true)]
		public double Weigh { get; set; }

		[SboColumnDefinition("U_TORDENIA_WUOM", "Uom", SboFieldType.Alpha, 10, SboFieldSubType.None)]
		[SboUserDefinedObjectField(true)]
		public string Uom { get; set; }
	}
}
