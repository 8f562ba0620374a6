using System;
using System.Reflection;
using Fensanix.Foundation.Collections;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	/// <summary>
	/// Metadata for one business object type, built from its attributes once and then read by
	/// history logging.
	/// </summary>
	public class BusinessObjectInfo
	{
		public BusinessObjectInfo()
		{
			m_primaryKeys = new Collection<BusinessObjectPropertyInfo>();
			m_properties = new Collection<BusinessObjectPropertyInfo>();
			m_functionProperties = new TordeniaDictionary<TordeniaFieldFunctionType, Collection<BusinessObjectPropertyInfo>>();
			m_lineProperties = new Collection<PropertyInfo>();
		}

		#region Public methods

		/// <summary>
		/// True only once all three log lists have been assigned; a fresh instance leaves them
		/// null, so this is false until they are set.
		/// </summary>
		public bool HasHistoryLogPropertiesSet
		{
			get { return m_propertiesToLogWhenAdd != null && m_propertiesToLogWhenDelete != null && m_propertiesToLogWhenUpdate != null; }
		}

		public Collection<BusinessObjectPropertyInfo> Properties
		{
			get { return m_properties; }
		}

		public Collection<BusinessObjectPropertyInfo> PropertiesToLogWhenAdd
		{
			get { return m_propertiesToLogWhenAdd; }
			internal set { m_propertiesToLogWhenAdd = value; }
		}
		public Collection<BusinessObjectPropertyInfo> PropertiesToLogWhenUpdate
		{
			get { return m_propertiesToLogWhenUpdate; }
			internal set { m_propertiesToLogWhenUpdate = value; }
		}
		public Collection<BusinessObjectPropertyInfo> PropertiesToLogWhenDelete
		{
			get { return m_propertiesToLogWhenDelete; }
			internal set { m_propertiesToLogWhenDelete = value; }
		}

		/// <summary>
		/// Gets the properties which have a function type of the specified functionType (e.g AddingDate)
		/// </summary>
		public Collection<BusinessObjectPropertyInfo> GetFunctionProperties(TordeniaFieldFunctionType functionType)
		{
			// Asking for a type that has no entries adds an empty collection for it, so the result
			// is never null and later adds go into the same instance.
			Collection<BusinessObjectPropertyInfo> propertyInfos;
			if (!m_functionProperties.TryGetValue(functionType, out propertyInfos))
			{
				propertyInfos = new Collection<BusinessObjectPropertyInfo>();
				m_functionProperties.Add(functionType, propertyInfos);
			}

			return propertyInfos;
		}

		/// <summary>
		/// Appends in call order; the same property added twice appears twice.
		/// </summary>
		public void AddFunctionProperty(TordeniaFieldFunctionType functionType, BusinessObjectPropertyInfo propInfo)
		{
			Collection<BusinessObjectPropertyInfo> propertyInfos = GetFunctionProperties(functionType);
			// GetFunctionProperties never returns null, so this branch does not run.
			if (propertyInfos == null)
			{
				propertyInfos = new Collection<BusinessObjectPropertyInfo>();
				m_functionProperties.Add(functionType, propertyInfos);
			}

			propertyInfos.Add(propInfo);
		}

		public Collection<BusinessObjectPropertyInfo> PrimaryKeys
		{
			get { return m_primaryKeys; }
		}

		public Collection<PropertyInfo> LineProperties
		{
			get { return m_lineProperties; }
			set { m_lineProperties = value; }
		}

		public Type BusinessObjectType
		{
			get { return m_boType; }
			set { m_boType = value; }
		}

		public bool LogHistoryAllowed
		{
			get { return m_logHistoryAllowed; }
			set { m_logHistoryAllowed = value; }
		}

		/// <summary>
		/// table name of the object
		/// </summary>
		public string TableName
		{
			get { return m_tableName; }
			set { m_tableName = value; }
		}

		/// <summary>
		/// table name of the archive associated with the object, null if the object has no archive.
		/// </summary>
		public string ArchiveTableName { get; set; }

		/// <summary>
		/// objecttype (code) of the object updated with da (@PP_STOCK_TAKING has no objectType)
		/// </summary>
		public string ObjectType
		{
			get { return m_objectType; }
			set { m_objectType = value; }
		}

		/// <summary>
		/// type of the providers. f.e. SboDocumentProvider
		/// </summary>
		public Type ProviderType
		{
			get { return m_providerType; }
			set { m_providerType = value; }
		}

		/// <summary>
		/// version of the TORDENIA_BO which described the BO style and attributes <see cref="SboBusinessObjectAttribute.TordeniaBoStyleVersion"/>
		/// </summary>
		public int TordeniaBoStyleVersion { get; set; }

		#endregion

		#region Private fields

		private Type m_boType;
		private Type m_providerType;
		private string m_objectType;
		private string m_tableName;
		private bool m_logHistoryAllowed;
		private Collection<BusinessObjectPropertyInfo> m_primaryKeys;
		private Collection<BusinessObjectPropertyInfo> m_properties;
		private TordeniaDictionary<TordeniaFieldFunctionType, Collection<BusinessObjectPropertyInfo>> m_functionProperties;
		private Collection<PropertyInfo> m_lineProperties;
		private Collection<BusinessObjectPropertyInfo> m_propertiesToLogWhenAdd;
		private Collection<BusinessObjectPropertyInfo> m_propertiesToLogWhenUpdate;
		private Collection<BusinessObjectPropertyInfo> m_propertiesToLogWhenDelete;

		#endregion


	}

	public class BusinessObjectPropertyInfo
	{
		#region Private fields
		private PropertyInfo m_propertyInfo;
		private SboColumnDefinitionAttribute m_columnDefinition;
		private SboUserDefinedObjectFieldAttribute m_userDefinedObjectField;
		#endregion

		#region Public methods
		public override string ToString()
		{
			return string.Format("Property: {0}, Column: {1}",
				(m_propertyInfo != null ? m_propertyInfo.Name : ""),
				(m_columnDefinition != null ? m_columnDefinition.ColumnName : ""));
		}
		#endregion

		#region Public properties

		public PropertyInfo PropertyInfo
		{
			get { return m_propertyInfo; }
			set { m_propertyInfo = value; }
		}

		public SboColumnDefinitionAttribute ColumnDefinition
		{
			get { return m_columnDefinition; }
			set { m_columnDefinition = value; }
		}

		public SboUserDefinedObjectFieldAttribute UserDefinedObjectField
		{
			get { return m_userDefinedObjectField; }
			set { m_userDefinedObjectField = value; }
		}


		#endregion

	}

	/// <summary>
	/// Process-wide cache of BusinessObjectInfo keyed by Type, reached through Instance.
	/// </summary>
	public class BusinessObjectsInfo
	{
		#region Private fields
		private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private TordeniaDictionary<Type, BusinessObjectInfo> m_businessObjectInfos;
		#endregion

		#region Private constructor
		private BusinessObjectsInfo()
		{
			m_businessObjectInfos = new TordeniaDictionary<Type, BusinessObjectInfo>();
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets the business object info for the specified business object type.
		/// </summary>
		public BusinessObjectInfo this[Type type]
		{
			get
			{
				BusinessObjectInfo businessObjectInfo;
				// Every lookup runs under the lock, so only one thread builds and adds the info
				// for a given type and no read overlaps an add.
				lock (m_businessObjectInfos)
				{
					if (!m_businessObjectInfos.TryGetValue(type, out businessObjectInfo))
					{
						businessObjectInfo = AddBusinessObjectInfo(type);
					}
				}
				// A type without any of the attributes still gets an info, with null names and
				// empty key and property lists.
				return businessObjectInfo;
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Adds the business object info of the specified business object type to the business object infos
		/// </summary>
		private BusinessObjectInfo AddBusinessObjectInfo(Type type)
		{
			// Runs under the lock in the indexer and adds to the cache, so it must not be called
			// anywhere else.
			s_log.DebugFormat("Adding the business object info of the type '{0}' to the business object infos", type);

			// Get information about the business object
			BusinessObjectInfo businessObjectInfo = new BusinessObjectInfo();
			businessObjectInfo.BusinessObjectType = type;

			SboTableDefinitionAttribute tableDefinition = SboAttributeHelper.GetSboTableDefinitionAttribute(type);
			if (tableDefinition != null)
			{
				businessObjectInfo.TableName = tableDefinition.TableName;
				if (tableDefinition.TableDefType != null)
				{
					// SBO standard does not have the archive name and we don't want to use reflexction at runtime.
					businessObjectInfo.ArchiveTableName = tableDefinition.TableDefType.GetField("ARCHIVE_NAME")?.GetValue(null).ToString();
				}
			}

			SboBusinessObjectAttribute businessObjectAttribute = SboAttributeHelper.GetSboBusinessObjectAttribute(type);
			if (businessObjectAttribute != null)
			{
				businessObjectInfo.ProviderType = businessObjectAttribute.TypeProvider;
				businessObjectInfo.LogHistoryAllowed = businessObjectAttribute.LogHistoryAllowed;
				businessObjectInfo.TordeniaBoStyleVersion = businessObjectAttribute.TordeniaBoStyleVersion;
			}

			SboObjectTypeAttribute objectCodeAttribute = SboAttributeHelper.GetSboObjectCodeAttribute(type);
			if (objectCodeAttribute != null)
			{
				businessObjectInfo.ObjectType = objectCodeAttribute.ObjectType;
			}

			// Line properties are collected separately from column properties and take no part in
			// key ordering.
			businessObjectInfo.LineProperties = SboAttributeHelper.GetPropertiesWithTordeniaLinesAttribute(type);

			// First we need to retrieve the properties with a column definition flagged as a primary key
			// Then we need to retrieve the properties which are not a primary key is so that we can add them to a collection afterwards
			Collection<BusinessObjectPropertyInfo> columnDefinitionPropertyInfos = new Collection<BusinessObjectPropertyInfo>();
			// Properties ends up with primary keys first, in reflection order, followed by the
			// other columns in their own order.
			foreach (PropertyInfo propInfo in SboAttributeHelper.GetPropertiesWithSboColumnDefinitionAttribute(type))
			{
				BusinessObjectPropertyInfo columnDefinitionPropLog = new BusinessObjectPropertyInfo();
				SboColumnDefinitionAttribute columnDefinition = SboAttributeHelper.GetSboColumnDefinitionAttribute(propInfo);
				columnDefinitionPropLog.ColumnDefinition = columnDefinition;
				columnDefinitionPropLog.UserDefinedObjectField = SboAttributeHelper.GetSboUserDefinedObjectFieldAttribute(propInfo);
				columnDefinitionPropLog.PropertyInfo = propInfo;
				// Every property returned here is expected to have a column definition; a null one
				// would throw at this point.
				if (columnDefinition.IsPrimaryKey)
				{
					businessObjectInfo.Properties.Add(columnDefinitionPropLog);
					businessObjectInfo.PrimaryKeys.Add(columnDefinitionPropLog);
				}
				else
				{
					columnDefinitionPropertyInfos.Add(columnDefinitionPropLog);
				}

				// Function properties are registered whether or not they are primary keys.
				if (columnDefinition.FieldFunctionType != TordeniaFieldFunctionType.None)
				{
					businessObjectInfo.AddFunctionProperty(columnDefinition.FieldFunctionType, columnDefinitionPropLog);
				}
			}

			// Add the SBO column definitions which are not the primary key to the collection lately, so that they come after
			foreach (BusinessObjectPropertyInfo columnDefinitionPropLog in columnDefinitionPropertyInfos)
			{
				businessObjectInfo.Properties.Add(columnDefinitionPropLog);
			}

			// Add rather than assignment: a second build for the same type would throw, which the
			// double check in the indexer prevents.
			m_businessObjectInfos.Add(type, businessObjectInfo);

			return businessObjectInfo;
		}

		#endregion

		#region Instance


		/// <summary>
		/// Built when the type is initialised, so every caller shares the one cache.
		/// </summary>
		public static readonly BusinessObjectsInfo Instance = new BusinessObjectsInfo();
		#endregion
	}
}
