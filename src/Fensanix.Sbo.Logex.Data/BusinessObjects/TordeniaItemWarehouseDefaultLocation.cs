/*
 * Maps one TORDENIA_ITWL row that gives an item, within a warehouse, a default location zone.
 * Fields back the properties directly, with no checks. The attributes set
 * TordeniaItemWarehouseDefaultLocationProvider as its provider and style version 2.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	[SboObjectType("TORDENIA_ITWL")]
	[SboTableDefinition("TORDENIA_ITWL")]
	[SboBusinessObject(typeof(TordeniaItemWarehouseDefaultLocationProvider), true, TordeniaBoStyleVersion = 2)]
	public class TordeniaItemWarehouseDefaultLocation : TordeniaDataInternalKey
	{
		private string m_itemCode;
		private string m_tordeniaWhsCode;
		private string m_defaultLocationZone;
		#region Public properties


		/// <summary>
		/// ItemCode is fixed once the row exists (CanBeUpdated = false), so moving a rule to
		/// another item means writing a new row; it is limited to 50 characters.
		/// </summary>
		[SboColumnDefinition("ItemCode", FieldSize=50,CanBeUpdated=false, CanBeNull =false )]
		public string ItemCode
		{
			get { return m_itemCode; }
			set { m_itemCode = value; }
		}


		/// <summary>
		/// TordeniaWhsCode must match a row of TORDENIA_OSWH, unlike ItemCode it may be updated.
		/// </summary>
		[SboColumnDefinition("TordeniaWhsCode", FieldSize=50,LinkedTable = "TORDENIA_OSWH"
			, CanBeUpdated = true, CanBeNull=false)]
		public string TordeniaWhsCode
		{
			get { return m_tordeniaWhsCode; }
			set { m_tordeniaWhsCode = value; }
		}

		/// <summary>
		/// Required and updatable, up to 50 characters; the value is stored as given and is not
		/// checked against any linked table.
		/// </summary>
		[SboColumnDefinition("DefaultLocationZone", FieldSize=50, CanBeUpdated = true, CanBeNull=false)]
		public string DefaultLocationZone
		{
			get { return m_defaultLocationZone; }
			set { m_defaultLocationZone = value; }
		}
		
		#endregion

		public TordeniaItemWarehouseDefaultLocation() 
		{ }
	}
}
