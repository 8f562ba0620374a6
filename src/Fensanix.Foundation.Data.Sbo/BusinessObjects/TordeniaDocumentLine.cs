/*
 * Models one line of a document as an abstract base whose properties are bound to table columns
 * through SboColumnDefinition attributes. A string indexer reads or writes any of those mapped
 * properties by column name. It scans the per-type property list from BusinessObjectsInfo.Instance
 * and goes through PropertyInfo, so properties that subclasses declare can be reached the same
 * way. VersionHashed derives an MD5 hash from Version on first read and caches it. Key and status
 * columns have protected internal setters, so only subclasses or this assembly assign them.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	[Serializable]
	public abstract class TordeniaDocumentLine : TordeniaBusinessObjectLine, ITordeniaVersionedObject
	{
		private int? m_docEntry;
		private int? m_lineNum;
		private string m_baseType;
		private int? m_baseEntry;
		private int? m_baseLine;
		private string m_itemCode;
		private string m_itemDescription;
		private double m_quantity;
		private double m_openQuantity;
		private double? m_openQuantityUom2;
		private TordeniaDocumentLineStatus m_lineStatus;
		private int m_version;
		private string m_uom;
		private double m_quantityPerUom;
		private double? m_quantityUom2;
		private string m_uom2;
		private string m_versionHashed;

		/// <summary>
		/// Matches the requested name against ColumnDefinition.ColumnName, not the property name,
		/// with a case-sensitive string comparison. The first match wins. For example,
		/// this["Dscription"] returns ItemDescription, while this["ItemDescription"] finds no match
		/// and throws.
		/// </summary>
		public object this[string name]
		{
			get
			{
				foreach (var item in BusinessObjectsInfo.Instance[GetType()].Properties)
				{
					if (item.ColumnDefinition.ColumnName == name)
						return item.PropertyInfo.GetValue(this);
				}

				// An unknown or wrongly cased column name ends here with the type name and the
				// requested name, rather than yielding null.
				throw new System.MissingFieldException(GetType().Name, name);
			}
			set
			{
				foreach (var item in BusinessObjectsInfo.Instance[GetType()].Properties)
				{
					if (item.ColumnDefinition.ColumnName == name)
					{
						// The value goes through the property's setter, so it has to fit the
						// property's type, for example an int or null for DocEntry.
						item.PropertyInfo.SetValue(this, value);
						// Stops at the first property with this column name, so any later property
						// mapped to the same name is left untouched.
						return;
					}
				}

				throw new System.MissingFieldException(GetType().Name, name);
			}
		}

		#region Column Definition
		/// <summary>
		/// Ties the line to its parent document. The column definition declares it non-null and not
		/// updatable after creation.
		/// </summary>
		[SboColumnDefinition("DocEntry", CanBeNull = false,
			 FieldFunctionType = TordeniaFieldFunctionType.LinkToParent, CanBeUpdated = false)]
		public int? DocEntry
		{
			get { return m_docEntry; }
			protected internal set { m_docEntry = value; }
		}

		[SboColumnDefinition("LineNum", CanBeNull = false, CanBeUpdated = false)]
		public int? LineNum
		{
			get { return m_lineNum; }
			protected internal set { m_lineNum = value; }
		}

		[SboColumnDefinition("LineStatus", CanBeNull = false,
			 SboBOColumnConverterType = typeof(TordeniaDocumentLineStatusConvertor))]
		public TordeniaDocumentLineStatus LineStatus
		{
			get { return m_lineStatus; }
			protected internal set { m_lineStatus = value; }
		}

		[SboColumnDefinition("BaseType", CanBeUpdated = false)]
		public string BaseType
		{
			get { return m_baseType; }
			set { m_baseType = value; }
		}

		[SboColumnDefinition("BaseEntry", CanBeUpdated = false)]
		public int? BaseEntry
		{
			get { return m_baseEntry; }
			set { m_baseEntry = value; }
		}

		[SboColumnDefinition("BaseLine", CanBeUpdated = false)]
		public int? BaseLine
		{
			get { return m_baseLine; }
			set { m_baseLine = value; }
		}

		[SboColumnDefinition("ItemCode")]
		public string ItemCode
		{
			get { return m_itemCode; }
			set { m_itemCode = value; }
		}

		/// <summary>
		/// The column name is spelled "Dscription", and the indexer must be given exactly that
		/// spelling.
		/// </summary>
		[SboColumnDefinition("Dscription")]
		public string ItemDescription
		{
			get { return m_itemDescription; }
			protected internal set { m_itemDescription = value; }
		}

		[SboColumnDefinition("Quantity", CanBeNull = false)]
		public virtual double Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		[SboColumnDefinition("OpenQty", CanBeNull = false)]
		public double OpenQuantity
		{
			get { return m_openQuantity; }
			set { m_openQuantity = value; }
		}

		[SboColumnDefinition("OpenQtyUom2", CanBeNull = true)]
		public double? OpenQuantityUom2
		{
			get { return m_openQuantityUom2; }
			set { m_openQuantityUom2 = value; }
		}
	  	[SboColumnDefinition("Version", CanBeNull = false,
			 FieldFunctionType = TordeniaFieldFunctionType.Version)]
		public int Version
		{
			get { return m_version; }
			protected internal set { m_version = value; }
		}

		/// <summary>
		/// Carries no column definition. On a read where the cache is null or empty, it hashes the
		/// decimal text of Version, for example "3" for Version 3. It then returns the cached text
		/// until the setter stores a null or empty string, which makes the next read recompute the
		/// hash from the current Version.
		/// </summary>
		public string VersionHashed
		{
			get
			{
				if(string.IsNullOrEmpty(m_versionHashed))
				{
					m_versionHashed = CryptographyHelper.GetMd5Hash(Version.ToString());
				}
				return m_versionHashed;
			}
			set
			{
				m_versionHashed = value;
			}
		}

		[SboColumnDefinition("Uom")]
		public string Uom { 
			get { return m_uom; }
			set { m_uom = value; }
		}

		[SboColumnDefinition("QuantityPerUom", CanBeNull = false)]
		public double QuantityPerUom
		{
			get { return m_quantityPerUom; }
			set { m_quantityPerUom = value; }
		}

		[SboColumnDefinition("Uom2", CanBeNull = true)]
		public string Uom2
		{
			get { return m_uom2; }
			set { m_uom2 = value; }
		}

		/// <summary>
		/// Nullable and declared CanBeNull, so a line without a second unit keeps null here;
		/// subclasses may override it, as with Quantity.
		/// </summary>
		[SboColumnDefinition("QuantityUom2", CanBeNull = true)]
		public virtual double? QuantityUom2
		{
			get { return m_quantityUom2; }
			set { m_quantityUom2 = value; }
		}

		#endregion Column Definition

		/// <summary>
		/// The class is abstract, so only subclasses call this constructor.
		/// </summary>
		protected TordeniaDocumentLine()
			: base()
		{  }

	}
}
