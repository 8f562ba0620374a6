#region Usings


using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Row in TORDENIA_PLLO marking a pick list as locked; the lock is identified by the pick list's
	/// DocEntry.
	/// </summary>
	[SboObjectType("TORDENIA_PLLO")]
	[SboTableDefinition("TORDENIA_PLLO")]
	[SboBusinessObject(typeof(TordeniaPickListLockProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaPickListLock : TordeniaDataInternalKey
	{
		#region Variables

		private int m_pickListDocEntry;

		#endregion

		#region User fields

		[SboColumnDefinition("PickListDocEntry")]
		public int PickListDocEntry
		{
			get
			{
				return m_pickListDocEntry;
			}
			set
			{
				m_pickListDocEntry = value;
			}
		}

		#endregion

	}
}
