/*
 * Defines the unit-of-measurement master-data record: each property carries attributes that point
 * at its column in TordeniaUomTable, so names, descriptions, field types, sizes and subtypes come
 * from that one set of constants. Code is a standard, non-user field; the measure type and
 * conversion quantity map to the U_-prefixed user columns.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Fensanix unit of measurement business object.
    /// </summary>
    [SboUserDefinedObject(Definitions.Tables.TordeniaUomTable.NAME, Definitions.Tables.TordeniaUomTable.DESCR, CanCreateDefaultForm = true)]
    [SboTableDefinition(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaUomTable.NAME, Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaUomTable.DESCR, SboUserTableType.MasterData)]
    public class TordeniaUom
    {
        /// <summary>
        /// Code.
        /// </summary>
        /// <remarks>
        /// Primary key.
        /// </remarks>
        [SboUserDefinedObjectField(true, true), SboColumnDefinition(Definitions.Tables.TordeniaUomTable.Columns.Code.NAME, Definitions.Tables.TordeniaUomTable.Columns.Code.DESCR, Definitions.Tables.TordeniaUomTable.Columns.Code.TYPE, IsUserField = false)]
        public String Code { get; set; }

        /// <summary>
        /// Backing field for MeasureTypeCode; the property stores and returns it unchanged, with no
        /// check against the column's non-null setting.
        /// </summary>
        private String m_measureTypeCode;
        /// <summary>
        /// Measure type code.
        /// </summary>
        /// <remarks>
        /// Reference to <see cref="TordeniaMeasureType.Code"/>.
        /// Foreign key.
        /// </remarks>
        [SboUserDefinedObjectField(true), SboColumnDefinition(Definitions.Tables.TordeniaUomTable.Columns.MeasureTypeCode.NAME, Definitions.Tables.TordeniaUomTable.Columns.MeasureTypeCode.DESCR, Definitions.Tables.TordeniaUomTable.Columns.MeasureTypeCode.TYPE, Definitions.Tables.TordeniaUomTable.Columns.MeasureTypeCode.SIZE, Definitions.Tables.TordeniaUomTable.Columns.MeasureTypeCode.SUB_TYPE, CanBeNull = false)]
        public String MeasureTypeCode
        {
            get { return m_measureTypeCode; }
            set { m_measureTypeCode = value; }
        }

        /// <summary>
        /// Backing field for QuantityToBase; as a double it starts at 0.0 on a new object, even
        /// though the column allows null. A value of 12 means one of this unit equals 12 base
        /// units, so 5 of this unit equal 60 base units.
        /// </summary>
        private double m_quantityToBase;
        /// <summary>
        /// Conversion multipler.
        /// </summary>
        /// <remarks>
        /// Nubmer of base units (<see cref="TordeniaMeasureType.UnitBase"/>) for one of this UOM.
        /// </remarks>
        [SboUserDefinedObjectField(true), SboColumnDefinition(Definitions.Tables.TordeniaUomTable.Columns.QuantityToBase.NAME, Definitions.Tables.TordeniaUomTable.Columns.QuantityToBase.DESCR, Definitions.Tables.TordeniaUomTable.Columns.QuantityToBase.TYPE, Definitions.Tables.TordeniaUomTable.Columns.QuantityToBase.SIZE, Definitions.Tables.TordeniaUomTable.Columns.QuantityToBase.SUB_TYPE, CanBeNull = true)]
        public double QuantityToBase
        {
            get { return m_quantityToBase; }
            set { m_quantityToBase = value; }
        }
    }
}
