/*
 * Maps one row of the TORDENIA_CUDS table, tying a client code and a user id to a default scale.
 * It inherits from TordeniaDataInternalKey, and TordeniaClientUserDefaultScaleProvider is named as
 * its data provider.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboObjectType("TORDENIA_CUDS")]
	[SboTableDefinition("TORDENIA_CUDS")]
	[SboBusinessObject(typeof(TordeniaClientUserDefaultScaleProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaClientUserDefaultScale : TordeniaDataInternalKey
	{
		public TordeniaClientUserDefaultScale()
		{
		}

		[SboColumnDefinition("ClientCode", CanBeNull = false)]
		public string ClientCode { get; set; }

		/// <summary>
		/// UserId is a short, so it holds ids from -32768 to 32767 only; all three columns are
		/// declared non-null.
		/// </summary>
		[SboColumnDefinition("UserId", CanBeNull = false)]
		public short UserId { get; set; }

		[SboColumnDefinition("DefaultScale", CanBeNull= false)]
		public string DefaultScale { get; set; }

	}
}
