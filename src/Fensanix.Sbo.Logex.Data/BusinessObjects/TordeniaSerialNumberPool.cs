/*
 * Maps a TORDENIA_SNPL serial number pool for an item, storing its sort order, status, prefix and
 * suffix, length and randomization settings, disallowed characters and the last generated number.
 * The class only holds values; TordeniaSerialNumberPoolProvider is set as its provider.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Serial number pool per item, with its own table definition in TordeniaSerialNumberPoolTable.
	/// </summary>
	[SboObjectType("TORDENIA_SNPL")]
	[SboTableDefinition("TORDENIA_SNPL", TableDefType = typeof(TordeniaSerialNumberPoolTable))]
	[SboBusinessObject(typeof(TordeniaSerialNumberPoolProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaSerialNumberPool : TordeniaUserTableMasterData
	{
		#region Constructor
		public TordeniaSerialNumberPool() { }
		#endregion


		/// <summary>
		/// SortingSequence, ItemCode and DocStatus are required; all other settings below may be
		/// null.
		/// </summary>
		[SboColumnDefinition("SortingSequence", CanBeNull = false)]
		public int SortingSequence { get; set; }

		[SboColumnDefinition("ItemCode", CanBeNull = false)]
		public string ItemCode { get; set; }

		/// <summary>
		/// Stored through TordeniaDocumentStatusConvertor, so the enum and converter must stay in
		/// step.
		/// </summary>
		[SboColumnDefinition("DocStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentStatusConvertor))]
		public TordeniaDocumentStatus DocStatus { get; set; }

		[SboColumnDefinition("Prefix", CanBeNull = true)]
		public string Prefix { get; set; }

		[SboColumnDefinition("Suffix", CanBeNull = true)]
		public string Suffix { get; set; }

		/// <summary>
		/// Nullable ints, so "not set" is stored as null rather than zero.
		/// </summary>
		[SboColumnDefinition("RandomizationNumber", CanBeNull = true)]
		public int? RandomizationNumber { get; set; }

		[SboColumnDefinition("TotalLength", CanBeNull = true)]
		public int? TotalLength { get; set; }

		[SboColumnDefinition("DisallowedCharacters", CanBeNull = true)]
		public string DisallowedCharacters { get; set; }

		/// <summary>
		/// Stored as a string and not derived here; whatever saves the pool must set it.
		/// </summary>
		[SboColumnDefinition("LastGeneratedSerialNumber", CanBeNull = true)]
		public string LastGeneratedSerialNumber { get; set; }
	}
}
