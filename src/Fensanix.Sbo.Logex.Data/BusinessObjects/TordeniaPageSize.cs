namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Represents Page size master data record
    /// </summary>
    [SboObjectType("TORDENIA_PGSZ")]
    [SboTableDefinition("TORDENIA_PGSZ")]
	[SboBusinessObject(typeof(TordeniaPageSizeProvider), true)]
	public class TordeniaPageSize : TordeniaUserTableMasterData
    {
    }
}
