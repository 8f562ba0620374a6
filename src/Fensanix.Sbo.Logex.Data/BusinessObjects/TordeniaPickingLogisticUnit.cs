/*
 * Maps a TORDENIA_PILU logistic unit that belongs to a document identified by ObjectType and
 * DocEntry. It carries weight, carrier, grouping and movable-location data. Its Lines, of type
 * TordeniaPickingLogisticUnitLine, give the document line numbers it covers.
 * TordeniaPickingLogisticUnitProvider is set as its provider.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboObjectType("TORDENIA_PILU")]
	[SboTableDefinition("TORDENIA_PILU")]
	[SboBusinessObject(typeof(TordeniaPickingLogisticUnitProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaPickingLogisticUnit : TordeniaDataInternalKey
	{

		#region Private properties		
		private CollectionWithDispose<TordeniaPickingLogisticUnitLine> m_lines;
		#endregion

		#region Constructor
		public TordeniaPickingLogisticUnit() 
		{
			// Created here and exposed without a setter, so callers add lines to this one
			// collection and never replace it.
			m_lines = new CollectionWithDispose<TordeniaPickingLogisticUnitLine>();
		}
		#endregion

		#region Public properties
		[TordeniaLines]
		public CollectionWithDispose<TordeniaPickingLogisticUnitLine> Lines
		{
			get
			{
				return m_lines;
			}
		}

		/// <summary>
		/// Nullable and updatable: null means no destination unit is set.
		/// </summary>
		[SboColumnDefinition("DestinationLUID", CanBeUpdated = true, CanBeNull = true)]
		public int? DestinationLUID { get; set; }

		[SboColumnDefinition("DocEntry", CanBeNull = false)]
		public int DocEntry { get; set; }

		/// <summary>
		/// Required, and SboBooleanConvertor maps the stored flag to bool.
		/// </summary>
		[SboColumnDefinition("HasBeenPrepared", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool HasBeenPrepared { get; set; }

		[SboColumnDefinition("LogisticCarrierCode", CanBeNull = true)]
		public string LogisticCarrierCode { get; set; }

		[SboColumnDefinition("ObjectType", CanBeNull = false)]
		public string ObjectType { get; set; }

		/// <summary>
		/// PackageWeight and WeightUom are both optional; nothing here requires a unit when a
		/// weight is given.
		/// </summary>
		[SboColumnDefinition("PackageWeight", CanBeNull = true)]
		public double? PackageWeight { get; set; }

		[SboColumnDefinition("WeightUom", CanBeNull = true)]
		public string WeightUom { get; set; }

		[SboColumnDefinition("GroupingNumber", CanBeNull = true)]
		public string GroupingNumber { get; set; }

		[SboColumnDefinition("MovableLocationCode", CanBeNull = true)]
		public string MovableLocationCode { get; set; }

		#endregion

		
	}
}
