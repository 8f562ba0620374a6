/*
 * Maps a document line's columns to properties through SboColumnDefinition. These cover the parent
 * DocEntry and LineNum, the status, the BaseType, BaseEntry and BaseLine reference, item code and
 * description, quantity and open quantity, a quantity per unit of measure, and nullable quantities
 * for a second unit. A Version number is mapped too. The string indexer reads or writes any of
 * them by column name through the property list BusinessObjectsInfo.Instance keeps for the runtime
 * type. VersionHashed lazily caches a hash of Version's text.
 */
using System;

using Fensanix.Foundation.Data.Common.Enums;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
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
        private double? m_openQuantityUom2 = null;
        private TordeniaDocumentLineStatus m_lineStatus;
        private int m_version;

        private string m_uom;
        private double m_quantityPerUom;

        private double? m_quantityUom2;
        private string m_uom2;


        /// <summary>
        /// Looks up by column name, not property name: this["Dscription"] returns ItemDescription
        /// and this["OpenQty"] sets OpenQuantity, while this["ItemDescription"] throws
        /// MissingFieldException. The scan is linear and case-sensitive on every call. The value
        /// must already have the property's type, since reflection rejects, for example, a boxed
        /// int for a double property.
        /// </summary>
        public object this[string name]
        {
            get
            {
                foreach (var info in BusinessObjectsInfo.Instance[this.GetType()].Properties)
                {
                    if (info.ColumnDefinition.ColumnName == name)
                    {
                        return info.PropertyInfo.GetValue(this, null);
                    }
                }

                throw new MissingFieldException(this.GetType().Name, name);
            }
            set
            {
                foreach (var info in BusinessObjectsInfo.Instance[this.GetType()].Properties)
                {
                    if (info.ColumnDefinition.ColumnName == name)
                    {
                        info.PropertyInfo.SetValue(this, value, null);
                        return;
                    }
                }

                throw new MissingFieldException(this.GetType().Name, name);
            }
        }

        /// <summary>
        /// DocEntry and LineNum are marked not updatable, and their setters are limited to derived
        /// types and this assembly, so outside code cannot change them.
        /// </summary>
        [SboColumnDefinition("DocEntry", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.LinkToParent, CanBeUpdated=false)]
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

        [SboColumnDefinition("LineStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentLineStatusConvertor))]
        public TordeniaDocumentLineStatus LineStatus
        {
            get { return m_lineStatus; }
            protected internal set { m_lineStatus = value; }
        }


        /// <summary>
        /// The reference columns are marked not updatable in the mapping, yet their setters are
        /// public, so within this class a change only alters the in-memory object.
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeUpdated=false)]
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

        /// <summary>
        /// The second-unit values are nullable and marked CanBeNull, so null can stand for no value
        /// rather than 0. Quantity and QuantityUom2 are virtual so derived lines can add behaviour
        /// on set.
        /// </summary>
        [SboColumnDefinition("OpenQtyUom2", CanBeNull = true)]
        public double? OpenQuantityUom2
        {
            get { return m_openQuantityUom2; }
            set { m_openQuantityUom2 = value; }
        }

        [SboColumnDefinition("Version", CanBeNull = false, FieldFunctionType = TordeniaFieldFunctionType.Version)]
        public int Version
        {
            get { return m_version; }
            protected internal set { m_version = value; }
        }
        
        private string m_versionHashed;
        public string VersionHashed
        {
            get
            {
                // Null and empty both count as no cache; assigning Version does not clear it, so
                // assign null here after changing Version.
                if (string.IsNullOrEmpty(m_versionHashed))
                {
                    m_versionHashed = CryptographyHelper.GetMd5Hash(this.Version.ToString());
                }

                return m_versionHashed;
            }
            set
            {
                m_versionHashed = value;
            }
        }


        [SboColumnDefinition("Uom")]
        public string Uom
        {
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

        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public virtual double? QuantityUom2
        {
            get { return m_quantityUom2; }
            set { m_quantityUom2 = value; }
        }
    }
}
