/*
 * Defines the zone type master data record on TordeniaUserTableMasterData, bound by attributes to
 * the TORDENIA_ZOTY object type and table and to TordeniaZoneTypeProvider. Its two flags are plain
 * bool auto-properties with no "Y"/"N" handling of their own. Their attributes name
 * SboBooleanConvertor, a one-character size and an "N" default.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Zone type.
	/// </summary>
	[SboObjectType("TORDENIA_ZOTY")]
	[SboTableDefinition("TORDENIA_ZOTY")]
	[SboBusinessObject(typeof(TordeniaZoneTypeProvider), true)]
	public class TordeniaZoneType : TordeniaUserTableMasterData
	{
        public TordeniaZoneType()
        { }

		[SboColumnDefinition("NeedsReason", ColumnDescription = "If the zone type needs a reason to be entered", FieldSize = 1, DefaultValue = "N",
			SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool NeedsReason { get; set; }

		[SboColumnDefinition("ShowZoneType", ColumnDescription = "If ZoneType is to be shown", FieldSize = 1, DefaultValue = "N",
			SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool ShowZoneType { get; set; }
	}
}
