/*
 * Maps one TORDENIA_OVER row that records an overrule of a given type for a single base document
 * line. The line is identified by BaseType, BaseEntry and BaseLine, and TordeniaOverruleProvider
 * is set as its provider.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboObjectType("TORDENIA_OVER")]
	[SboTableDefinition("TORDENIA_OVER")]
	[SboBusinessObject(typeof(TordeniaOverruleProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaOverrule : TordeniaDataInternalKey
	{
		#region Private fields

		private string m_baseType;
		private int m_baseEntry;
		private int m_baseLine;

		#endregion

		#region Public properties
		
		/// <summary>
		/// BaseType, BaseEntry and BaseLine are required and cannot be updated, so a saved overrule
		/// stays tied to its base line; pointing it elsewhere means creating a new row.
		/// </summary>
		[SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
		public string BaseType
		{
			get { return m_baseType; }
			set { m_baseType = value; }
		}
		[SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
		public int BaseEntry
		{
			get { return m_baseEntry; }
			set { m_baseEntry = value; }
		}
		[SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = false)]
		public int BaseLine
		{
			get { return m_baseLine; }
			set { m_baseLine = value; }
		}

		/// <summary>
		/// Stored through TordeniaOverruleTypeConvertor, so the enum and converter must be changed
		/// together.
		/// </summary>
		[SboColumnDefinition("OverruleType", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaOverruleTypeConvertor))]
		public TordeniaOverruleType OverruleType { get; set; }
		#endregion
	}
}
