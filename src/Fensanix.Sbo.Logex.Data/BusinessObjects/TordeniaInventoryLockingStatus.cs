namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Foundation.Data.Sbo.Attributes;
    using Foundation.Data.Sbo.BusinessObjects;
    using Providers;

    /// <summary>
    /// Provides functionality for the inventory locking status BO.
    /// </summary>
    [SboObjectType("TORDENIA_INLS")]
    [SboTableDefinition("TORDENIA_INLS")]
	[SboBusinessObject(typeof(TordeniaInventoryLockingStatusProvider), true)]
    public class TordeniaInventoryLockingStatus: TordeniaUserTableMasterData
    {
		#region constructors

		/// <summary>  
		/// Constructor. 
		/// </summary>  
		public TordeniaInventoryLockingStatus()
			: base()
		{
		}

		#endregion constructors
	}
}
