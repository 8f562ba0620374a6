/*
 * Holds the optional filters that GetPOLines reads when it builds its query, with each property a
 * plain wrapper over one field. A null or empty value leaves that filter out, and each To value
 * only takes effect together with its From value.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.SolnoNex.SearchParams
{
	public class LinkPoSoManagerParams
	{
		/// <summary>
		/// VendorFrom and VendorTo are stored in m_customerFrom and m_customerTo, and GetPOLines
		/// compares them with OPOR.CardCode.
		/// </summary>
		private String m_customerFrom;
		private String m_customerTo;
		private String m_sboWarehouse;
		private String m_itemCodeFrom;
		private String m_itemCodeTo;
		private IList<int> m_itemGroups;
		private DateTime? m_dueDateTo;

		public String VendorFrom
		{
			get { return m_customerFrom; }
			set { m_customerFrom = value; }
		}

		public String VendorTo
		{
			get { return m_customerTo; }
			set { m_customerTo = value; }
		}

		public String SboWarehouse
		{
			get { return m_sboWarehouse; }
			set { m_sboWarehouse = value; }
		}

		public String ItemCodeFrom
		{
			get { return m_itemCodeFrom; }
			set { m_itemCodeFrom = value; }
		}

		public String ItemCodeTo
		{
			get { return m_itemCodeTo; }
			set { m_itemCodeTo = value; }
		}

		public IList<int> ItemGroups
		{
			get { return m_itemGroups; }
			set { m_itemGroups = value; }
		}

		public DateTime? DueDateTo
		{
			get { return m_dueDateTo; }
			set { m_dueDateTo = value; }
		}
		public LinkPoSoManagerParams()
		{
			this.m_customerFrom = null;
			this.m_customerTo = null;
			this.m_sboWarehouse = null;
			this.m_itemCodeFrom = null;
			this.m_itemCodeTo = null;
			this.m_itemGroups = null;
			this.m_dueDateTo = null;
		}
	}
}
