using System;
using System.ComponentModel;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// - Defines properties and methods for SAP B1 User Table objects.
	/// - Should not be created directly. The <b>SboUserTableProvider class</b> provides methods for such operations.
	/// </summary>
	/// <seealso cref="SboBusinessObject" />
	/// <seealso cref="SboUserTableProvider"/>
	public abstract class SboUserTableNoObject : SboBusinessObject
	{
		/// <summary>
		/// The constructor is protected internal, so only derived types or this assembly create
		/// instances, in line with the provider-only rule.
		/// </summary>
		protected internal SboUserTableNoObject() { }
		/// <summary>
		/// OldCode keeps a Code value apart from Code itself, so a change of the primary key can be
		/// told from the stored key.
		/// </summary>
		private String m_oldCodeValue;

		private String m_code;

		/// <summary>
		/// The code column value
		/// </summary>
		[Description("The code column value")]
		[Category("SboUserTableNoObject Properties")]
		[ReadOnly(false)]
		[SboColumnDefinition("Code", IsPrimaryKey = true)]
		public String Code
		{
			get
			{
				return m_code;
			}
			set
			{
				m_code = value;
			}
		}

		private String m_name;

		/// <summary>
		/// The name column value
		/// </summary>
		[Description("The name column value")]
		[Category("SboUserTableNoObject Properties")]
		[SboColumnDefinition("Name")]
		public String Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		/// <summary>
		/// Hidden from property grids because it is internal bookkeeping and not a column; it has
		/// no SboColumnDefinition.
		/// </summary>
		[Browsable(false)]
		protected internal String OldCode
		{
			get
			{
				return this.m_oldCodeValue;
			}
			set
			{
				this.m_oldCodeValue = value;
			}
		}
	}
}
