using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// Represents a move order BO; its lines are TordeniaMoveOrderLine rows.
	/// </summary>
	[SboObjectType("TORDENIA_MOHE")]
	[SboTableDefinition("TORDENIA_MOHE", TableDefType = typeof(TordeniaMoveOrderTable))]
	[SboBusinessObject(typeof(TordeniaMoveOrderProvider), true)]
	public class TordeniaMoveOrder : TordeniaDocument<TordeniaMoveOrderLine>
	{
		private int m_priority;
		private TordeniaMoveOrderType m_moveOrderType;
		private TordeniaMoveOrderStatus m_moveOrderStatus;
		private DateTime? m_dueDate;
		private int? m_lockedBy;
		private TordeniaMoveInOneTime m_moveLogUnitIn1Time;
		private string m_fromTordeniaWhsCode;
		private string m_toTordeniaWhsCode;
		private string m_remarks;

		/// <summary>
		/// Gets or sets the priority (100 high, 200 normal, 300 low).
		/// </summary>
		[SboColumnDefinitionAttribute("Priority")]
		public int Priority
		{
			get { return this.m_priority; }
			set { this.m_priority = value; }
		}

		/// <summary>
		/// Gets or sets the move order type.
		/// </summary>
		[SboColumnDefinitionAttribute("MoveOrderType", SboBOColumnConverterType = typeof(TordeniaMoveOrderTypeConvertor))]
		public TordeniaMoveOrderType MoveOrderType
		{
			get { return this.m_moveOrderType; }
			set { this.m_moveOrderType = value; }
		}

		/// <summary>
		/// Gets or sets how much of the move order is moved.
		/// </summary>
		[SboColumnDefinitionAttribute("MoveOrderStatus", SboBOColumnConverterType = typeof(TordeniaMoveOrderStatusConvertor))]
		public TordeniaMoveOrderStatus MoveOrderStatus
		{
			get { return this.m_moveOrderStatus; }
			set { this.m_moveOrderStatus = value; }
		}

		/// <summary>
		/// Gets or sets the due date.
		/// </summary>
		[SboColumnDefinitionAttribute("DueDate", CanBeNull = true)]
		public DateTime? DueDate
		{
			get { return this.m_dueDate; }
			set { this.m_dueDate = value; }
		}

		/// <summary>
		/// Gets or sets the user who locked the move order; null when it is not locked.
		/// </summary>
		[SboColumnDefinitionAttribute("LockedBy", CanBeNull = true)]
		public int? LockedBy
		{
			get { return this.m_lockedBy; }
			set { this.m_lockedBy = value; }
		}

		/// <summary>
		/// Gets or sets whether the logistic units can or must be moved in one time.
		/// </summary>
		[SboColumnDefinitionAttribute("MoveLogUnitIn1Time", SboBOColumnConverterType = typeof(TordeniaMoveInOneTimeConvertor))]
		public TordeniaMoveInOneTime MoveLogUnitIn1Time
		{
			get { return this.m_moveLogUnitIn1Time; }
			set { this.m_moveLogUnitIn1Time = value; }
		}

		/// <summary>
		/// Gets or sets the source TORDENIA warehouse code.
		/// </summary>
		[SboColumnDefinitionAttribute("FromTordeniaWhsCode")]
		public string FromTordeniaWhsCode
		{
			get { return this.m_fromTordeniaWhsCode; }
			set { this.m_fromTordeniaWhsCode = value; }
		}

		/// <summary>
		/// Gets or sets the destination TORDENIA warehouse code.
		/// </summary>
		[SboColumnDefinitionAttribute("ToTordeniaWhsCode")]
		public string ToTordeniaWhsCode
		{
			get { return this.m_toTordeniaWhsCode; }
			set { this.m_toTordeniaWhsCode = value; }
		}

		/// <summary>
		/// Gets or sets the remarks.
		/// </summary>
		[SboColumnDefinitionAttribute("Remarks")]
		public string Remarks
		{
			get { return this.m_remarks; }
			set { this.m_remarks = value; }
		}
	}
}
