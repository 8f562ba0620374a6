using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Reflection;
namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// Contains helper functions that work with attributes
    /// </summary>
    public static class SboAttributeHelper
    {
        /// <summary>
        /// Gets the Sbo business object attribute.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <returns>The Sbo business object attribute</returns>
        public static SboBusinessObjectAttribute GetSboBusinessObjectAttribute(Type boType)
        {
            // Every lookup here returns null when the type or member lacks the attribute. Callers
            // must handle null rather than expect an exception.
            return Attribute.GetCustomAttribute(boType, typeof(SboBusinessObjectAttribute)) as SboBusinessObjectAttribute;
        }

        #region Table Definitions

        /// <summary>
        /// Gets the table definition attribute.
        /// </summary>
        /// <param name="objectType">The object type.</param>
        /// <returns>The table definition attribute</returns>
        public static SboTableDefinitionAttribute GetSboTableDefinitionAttribute(Type objectType)
        {
            // Attribute.GetCustomAttribute throws AmbiguousMatchException if the attribute is
            // applied more than once.
            return Attribute.GetCustomAttribute(objectType, typeof(SboTableDefinitionAttribute)) as SboTableDefinitionAttribute;
        }

        /// <summary>
        /// Gets the name of the table for the given Object Type.
        /// </summary>
        /// <param name="objectType">The object type.</param>
        /// <returns>The table name</returns>
        public static string GetTableName(Type objectType)
        {
            // A type without a table definition yields a null table name, not an error.
            SboTableDefinitionAttribute attr = GetSboTableDefinitionAttribute(objectType);
            if (attr == null)
                return null;

            return attr.TableName;
        }

        /// <summary>
        /// Gets the name of the table for the given Object .
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>The table name</returns>
        public static string GetTableName(object obj)
        {
            // Validate.IsNotNull guards the overloads that take an instance; the Type overloads
            // pass the argument straight to reflection.
            Validate.IsNotNull(obj, "Object");

            // The runtime type is used, so a derived instance resolves through its own attributes,
            // which Attribute.GetCustomAttribute also inherits from base classes.
            return GetTableName(obj.GetType());
        }

        #endregion

        #region Column Definitions

        /// <summary>
        /// Gets the SBO column definition attribute.
        /// </summary>
        /// <param name="propInfo">PropertyInfo</param>
        /// <returns>
        ///   Attribute
        /// </returns>
        public static SboColumnDefinitionAttribute GetSboColumnDefinitionAttribute(PropertyInfo propInfo)
        {
            return Attribute.GetCustomAttribute(propInfo, typeof(SboColumnDefinitionAttribute)) as SboColumnDefinitionAttribute;
        }

        #endregion

        #region UDO Definitions

        /// <summary>
        /// Same lookup as the column definition, but for user-defined-object fields. It returns
        /// null when the property is not marked.
        /// </summary>
        public static SboUserDefinedObjectFieldAttribute GetSboUserDefinedObjectFieldAttribute(PropertyInfo propInfo)
        {
            return Attribute.GetCustomAttribute(propInfo, typeof(SboUserDefinedObjectFieldAttribute)) as SboUserDefinedObjectFieldAttribute;
        }

        /// <summary>
        /// Gets the SBO user defined object lines attribute.
        /// </summary>
        /// <param name="propInfo">PropertyInfo.</param>
        /// <returns>The tordenia lines definition attribute for a given property info</returns>
        public static TordeniaLinesAttribute GetSboUserDefinedObjectLinesAttribute(PropertyInfo propInfo)
        {
            // Despite the method name, this looks up TordeniaLinesAttribute.
            return Attribute.GetCustomAttribute(propInfo, typeof(TordeniaLinesAttribute)) as TordeniaLinesAttribute;
        }
        #endregion

        #region PropertyInfo Definitions

        /// <summary>
        /// Gets the properties with SBO column definition attribute.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <returns>A collection of propertyinfo objects with sbo column definition attribute</returns>
        public static Collection<PropertyInfo> GetPropertiesWithSboColumnDefinitionAttribute(Type boType)
        {
            // The result holds only properties carrying the attribute, so unmapped properties
            // never reach the column logic.
            return ReflectionHelper.GetPropertiesWithAttribute(boType, typeof(SboColumnDefinitionAttribute));
        }

        /// <summary>
        /// Gets the properties with SBO column definition attribute.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns>A collection of propertyinfo objects with sbo column definition attribute</returns>
        public static Collection<PropertyInfo> GetPropertiesWithSboColumnDefinitionAttribute(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            return GetPropertiesWithSboColumnDefinitionAttribute(bo.GetType());
        }

        /// <summary>
        /// Gets the properties with TORDENIA lines attribute.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <returns>A collection of propertyinfo objects with tordenia lines attribute</returns>
        public static Collection<PropertyInfo> GetPropertiesWithTordeniaLinesAttribute(Type boType)
        {
            return ReflectionHelper.GetPropertiesWithAttribute(boType, typeof(TordeniaLinesAttribute));
        }

        #endregion

        #region UDO Definitions
        /// <summary>
        /// Gets the UDO object code.
        /// </summary>
        /// <param name="boType">Type of the object.</param>
        /// <returns>The UDO object code</returns>
        public static string GetUdoCode(Type boType)
        {
            // GetUdoCode and GetUserDefinedObjectCode read the same attribute and return the same
            // code. Both return null for a type that is not a user-defined object.
            SboUserDefinedObjectAttribute attr = GetSboUserDefinedObjectAttribute(boType);
            if (attr == null)
                return null;

            return attr.Code; 
        }

        /// <summary>
        /// Gets the UDO object code.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns>The UDO object code</returns>
        public static string GetUdoCode(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            return GetUdoCode(bo.GetType());
        }

        #endregion

        #region SBO Definitions
        
        /// <summary>
        /// Gets the SBO user defined object attribute.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>The SBO user defined object attribute</returns>
        public static SboUserDefinedObjectAttribute GetSboUserDefinedObjectAttribute(Type objectType)
        {
            return Attribute.GetCustomAttribute(objectType, typeof(SboUserDefinedObjectAttribute)) as SboUserDefinedObjectAttribute;
        }

        /// <summary>
        /// Gets the SBO user defined object code.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The SBO user defined object code</returns>
        public static string GetUserDefinedObjectCode(Type type)
        {
            SboUserDefinedObjectAttribute attr = GetSboUserDefinedObjectAttribute(type);
            if (attr == null)
                return null;

            return attr.Code;
        }

        #endregion

        #region Get Attribute from SboBusinessObject
        /// <summary>
        /// Gets the SBO object type attribute.
        /// </summary>
        /// <param name="boType">Type of the bo.</param>
        /// <returns>The SBO object code attribute</returns>
        public static SboObjectTypeAttribute GetSboObjectCodeAttribute(Type boType)
        {
            // The method name says "code", but the attribute read is SboObjectTypeAttribute.
            // GetObjectType returns its ObjectType, or null when it is absent.
            return Attribute.GetCustomAttribute(boType, typeof(SboObjectTypeAttribute)) as SboObjectTypeAttribute;
        }

        /// <summary>
        /// Gets the SBO object code attribute.
        /// </summary>
        /// <param name="bo">The bo.</param>
        /// <returns>The SBO object code atribute</returns>
        public static SboObjectTypeAttribute GetSboObjectCodeAttribute(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            return GetSboObjectCodeAttribute(bo.GetType());
        }
        /// <summary>
        /// Gets the type of the object.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The object type</returns>
        public static string GetObjectType(Type type)
        {
            SboObjectTypeAttribute attribute = GetSboObjectCodeAttribute(type);
            if (attribute == null)
                return null;

            return attribute.ObjectType;
        }
        #endregion
    }
}
