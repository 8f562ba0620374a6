/*
 * Maps one row of the BEAS_COMMON_INPUT table to an object: the class attribute names the table,
 * each property's column attribute names its column, and each property only reads and writes its
 * own private field.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.BeasIntegration
{
	[Fensanix.Foundation.Data.Sbo.Attributes.SboTableDefinitionAttribute("BEAS_COMMON_INPUT")]
	public class BeasCommonInput : Fensanix.Foundation.Data.Sbo.BusinessObjects.SboBusinessObject
	{
		private int m_countId;

		private string m_commonType;

		private string m_parameter1;

		private string m_textParameter;

		private System.DateTime m_createDate;

		private string m_requestId;

		/// <summary>
		/// The non-null, auto-incremented primary key, and the only column here with any of these
		/// flags set.
		/// </summary>
		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("COUNTID", IsPrimaryKey = true, IsAutoIncrement = true, CanBeNull = false)]
		public int CountId
		{
			get
			{
				return m_countId;
			}
			set
			{
				m_countId = value;
			}
		}

		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("COMMONTYP")]
		public string CommonType
		{
			get
			{
				return m_commonType;
			}
			set
			{
				m_commonType = value;
			}
		}

		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("PARAMETER1")]
		public string Parameter1
		{
			get
			{
				return m_parameter1;
			}
			set
			{
				m_parameter1 = value;
			}
		}

		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("TEXTPARAMETER")]
		public string TextParameter
		{
			get
			{
				return m_textParameter;
			}
			set
			{
				m_textParameter = value;
			}
		}

		/// <summary>
		/// The property name and its column differ: CreateDateTime is stored in DATEPARAM1 and is
		/// backed by m_createDate.
		/// </summary>
		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("DATEPARAM1")]
		public System.DateTime CreateDateTime
		{
			get
			{
				return m_createDate;
			}
			set
			{
				m_createDate = value;
			}
		}

		[Fensanix.Foundation.Data.Sbo.Attributes.SboColumnDefinitionAttribute("REQUESTID")]
		public string RequestId
		{
			get
			{
				return m_requestId;
			}
			set
			{
				m_requestId = value;
			}
		}
	}
}
