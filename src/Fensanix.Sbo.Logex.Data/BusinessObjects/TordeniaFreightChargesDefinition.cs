/*
 * Maps a master-data user table of freight charge definitions to a plain class that is exposed as
 * a findable user-defined object. Each row links a freight code and a shipping type code to a cost
 * and a minimum document price. The numeric and price columns are held in private fields behind
 * simple accessors, and the attributes supply the whole column schema.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// CanFind is set, so records of this object can be searched in addition to using the default
    /// form.
    /// </summary>
    [SboTableDefinition("@TORDENIA_FCDE", "Freight charges definitions", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_FCDE", "Freight charges definitions", CanCreateDefaultForm = true, CanFind = true)]
    public class TordeniaFreightChargesDefinition
    {
        /// <summary>
        /// Code is a built-in column. Unlike most other tables here, it does not set IsPrimaryKey,
        /// and its object-field attribute passes a second true argument.
        /// </summary>
        [SboColumnDefinition("Code", "Freight charges definition code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Freight charges definition name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// This backing field and the ones below are only read and written through their
        /// properties; the setters store values without any check.
        /// </summary>
        private int m_freightCode;
        [SboColumnDefinition("U_TORDENIA_FCDE", "Freight Code", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public int FreightCode 
        { 
            get { return m_freightCode; }
            set { m_freightCode = value; }
        }

        private int m_shippingTypeCode;
        [SboColumnDefinition("U_TORDENIA_SHTY", "Shipping type code", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public int ShippingTypeCode
        {
            get { return m_shippingTypeCode; }
            set { m_shippingTypeCode = value; }
        }

        private double m_cost;
        /// <summary>
        /// Cost is a float column with the Price subtype, and fieldSize is given as 0.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_COST", "Cost", SboFieldType.Float, fieldSize: 0, fieldSubType: SboFieldSubType.Price)]
        [SboUserDefinedObjectField(true)]
        public double Cost
        {
            get { return m_cost; }
            set { m_cost = value; }
        }

        private double m_minDocPrice;
        /// <summary>
        /// The minimum document price uses the same float Price column layout as Cost.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_MDPR", "Min. document price", SboFieldType.Float, fieldSize: 0, fieldSubType: SboFieldSubType.Price)]
        [SboUserDefinedObjectField(true)]
        public double MinDocPrice 
        {
            get { return m_minDocPrice; }
            set { m_minDocPrice = value; }
        }
    }
}
