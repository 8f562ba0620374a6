using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// One row per element in the storage tree. ParentCode links an element to its parent, and
    /// TypeCode names its element type.
    /// </summary>
    [Serializable]
    [SboObjectType("TORDENIA_OSEL")]
    [SboTableDefinition("TORDENIA_OSEL")]
    [SboBusinessObject(typeof(TordeniaOseGeneralProvider), true)]
    public sealed class TordeniaOseGeneral : TordeniaUserTableMasterData
    {
        private string m_parentCode;
        private string m_typeCode;
        private string m_tordeniaWarehouseCode;
        private string m_tordeniaZoneCode;
        private bool m_isStorageLocation;
        private bool m_isWarehouse;
        private bool m_isDestinationForPicking;

        public TordeniaOseGeneral()
        {
        }

        #region public properties
        
        /// <summary>
        /// Gets or sets the parent code.
        /// </summary>
        /// <value>
        /// The parent code.
        /// </value>
        [System.ComponentModel.Description("Gets or sets the parent code.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("ParentCode")]
        public string ParentCode
        {
            get
            {
                return m_parentCode;
            }
            set
            {
                m_parentCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the typr code.
        /// </summary>
        /// <value>
        /// The type code.
        /// </value>
        [System.ComponentModel.Description("Gets or sets the type code.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("TypeCode", CanBeNull = false)]
        public string TypeCode
        {
            get
            {
                return m_typeCode;
            }
            set
            {
                m_typeCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the tordenia warehouse code.
        /// </summary>
        /// <value>
        /// The tordenia warehouse code.
        /// </value>
        [System.ComponentModel.Description("Gets or sets the tordenia warehouse code.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("TordeniaWhsCode")]
        public string TordeniaWarehouseCode
        {
            get
            {
                return m_tordeniaWarehouseCode;
            }
            // Internal setter: only this assembly may assign the warehouse code.
            internal set
            {
                m_tordeniaWarehouseCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the tordenia zone code.
        /// </summary>
        /// <value>
        /// The tordenia zone code.
        /// </value>
        [System.ComponentModel.Description("Gets or sets the tordenia zone code.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("TordeniaZoneCode")]
        public string TordeniaZoneCode
        {
            get
            {
                return m_tordeniaZoneCode;
            }
            // Internal setter: only this assembly may assign the zone code.
            internal set
            {
                m_tordeniaZoneCode = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a storage location.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a storage location; otherwise, <c>false</c>.
        /// </value>
        [System.ComponentModel.Description("Gets or sets a value indicating whether this instance is a storage location.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("IsStorageLocation", CanBeUpdated = false, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsStorageLocation
        {
            get
            {
                return m_isStorageLocation;
            }
            // Internal setter: outside the assembly this flag is read-only.
            internal set
            {
                m_isStorageLocation = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is a warehouse.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a warehouse; otherwise, <c>false</c>.
        /// </value>
        [System.ComponentModel.Description("Gets or sets a value indicating whether this instance is a warehouse.")]
        [System.ComponentModel.Category("TordeniaOse Properties")]
        [SboColumnDefinition("IsWarehouse", CanBeUpdated = false, CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsWarehouse
        {
            get
            {
                return m_isWarehouse;
            }
            internal set
            {
                m_isWarehouse = value;
            }
        }
        
        /// <summary>
        /// Determines whether this ose is used as destination for picking.
        /// </summary>
        /// <value>
        /// The destination for picking.
        /// </value>
        [System.ComponentModel.Description("Indicates whether this ose is used as destination for picking.")]
        [SboColumnDefinition("IsDestinationForPicking", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsDestinationForPicking
        {
            get { return m_isDestinationForPicking; }
            set { m_isDestinationForPicking = value; }
        }
        #endregion
    }
}
