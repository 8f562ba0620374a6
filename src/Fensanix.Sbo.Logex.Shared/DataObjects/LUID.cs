using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// <para>Make ad-hoc move from logistic units identified by LUIDs.</para>
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MakeAdHocMoveForLUIDsResult : ResultBase
    {
        /// <summary>
        /// This collection stays null until it is assigned. Nothing here initializes it, so readers
        /// should handle both a null list and an empty list.
        /// </summary>
        public System.Collections.ObjectModel.Collection<DocumentRef> ListOfDocuments { get; set; }
    }

    /// <summary>
    /// <para>Make ad-hoc move for specified LUIDs.</para>
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MakeAdHocMoveForLUIDsParams : ParamsBase
    {
        /// <summary>
        /// <para>List of LUIDs to create transfers.</para>
        /// </summary>
        [Required]
        public IList<int> LUIDs { get; set; }
        /// <summary>
        /// <para>Code of the location where LUIDs will be moved.</para>
        /// </summary>
        [Required]
        public string DestinationLocationCode { get; set; }
        /// <summary>
        /// <para>Base Type.</para>
        /// </summary>
        public string BaseType { get; set; }
        /// <summary>
        /// <para>Base Entry.</para>
        /// </summary>
        public int? BaseEntry { get; set; }
        /// <summary>
        /// <para>List of move item infos.</para>
        /// </summary>
        public Dictionary<int, System.Collections.ObjectModel.Collection<MoveItemInfo>> ListOfMoveItemInfos { get; set; }
        /// <summary>
        /// <para>LUID of destination logistic unit into which items will be moved.</para>
        /// </summary>
        public int? MasterLuid { get; set; }
        /// <summary>
        /// <para>Information 1.</para>
        /// </summary>
        public string Information1 { get; set; }
        /// <summary>
        /// <para>Reason info.</para>
        /// </summary>
        public ReasonInfo ReasonInfo { get; set; }
    }

    /// <summary>
    /// <para>Move item info.</para>
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class MoveItemInfo
    {
        /// <summary>
        /// The backing fields are marked JsonIgnore so that each value is written and read only
        /// once, under its public property name. With MemberSerialization.OptOut, renaming a field
        /// would otherwise risk adding a second JSON member next to the property.
        /// </summary>
        [JsonIgnore]
        private string m_itemCode;
        [JsonIgnore]
        private int? m_itemTransactionalInfoKey;
        [JsonIgnore]
        private double m_quantity;
        [JsonIgnore]
        private string m_sourceLocationCode;
        [JsonIgnore]
        private string m_sourceQualityStatusCode;
        [JsonIgnore]
        private string m_destinationQualityStatusCode;
        [JsonIgnore]
        private int? m_sourceLogisticUnitIdentKey;
        [JsonIgnore]
        private string m_itemDescription;
        [JsonIgnore]
        private string m_destinationLocationCode;
        [JsonIgnore]
        private int? m_destinationLogisticUnitIdentKey;
        [JsonIgnore]
        private string m_uom;
        [JsonIgnore]
        private double m_quantityPerUom;
        [JsonIgnore]
        private bool m_isLogisticCarrier;
        [JsonIgnore]
        private string m_baseType;
        [JsonIgnore]
        private int? m_baseEntry;
        /// <summary>
        /// BaseType, BaseEntry and BaseLine are nullable. They stay null when the line has no
        /// source document, which keeps a missing reference distinct from entry 0 or line 0.
        /// </summary>
        [JsonIgnore]
        private int? m_baseLine;
        /// <summary>
        /// <para>List of serial numbers (some items may not have any serial number, e.g. batch items).</para>
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> ListOfSerialNumbers { get; set; }
        /// <summary>
        /// <para>Information on reason of the movement.</para>
        /// </summary>
        public ReasonInfo Reason { get; set; }
        /// <summary>
        /// <para>Code of the item to move.</para>
        /// </summary>
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
        /// <summary>
        /// <para>Item description.</para>
        /// </summary>
        public string ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }
        /// <summary>
        /// <para>Item transactional information key.</para>
        /// </summary>
        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }
        /// <summary>
        /// <para>Quantity to move in Base UoM (UnitMsr) mesure.</para>
        /// </summary>
        public double Quantity
        {
            // Quantity is a non-nullable double, so a request that leaves it out deserializes as 0
            // rather than failing. Callers cannot tell a missing quantity from an explicit zero.
            get { return m_quantity; }
            set { m_quantity = value; }
        }
        /// <summary>
        /// <para>Code of the location from which the item will be moved.</para>
        /// </summary>
        public string SourceLocationCode
        {
            get { return m_sourceLocationCode; }
            set { m_sourceLocationCode = value; }
        }
        /// <summary>
        /// <para>Code of the location to which the item will be moved.</para>
        /// </summary>
        public string DestinationLocationCode
        {
            // This value is set per line, independently of DestinationLocationCode on the request
            // parameters. Nothing in this class keeps the two values equal.
            get { return m_destinationLocationCode; }
            set { m_destinationLocationCode = value; }
        }
        /// <summary>
        /// <para>Code of the source quality status.</para>
        /// </summary>
        public string SourceQualityStatusCode
        {
            get { return m_sourceQualityStatusCode; }
            set { m_sourceQualityStatusCode = value; }
        }
        /// <summary>
        /// <para>Code of the destination quality status.</para>
        /// </summary>
        public string DestinationQualityStatusCode
        {
            // The source and destination quality status are kept as separate codes, so one move
            // can also change the quality status of an item.
            get { return m_destinationQualityStatusCode; }
            set { m_destinationQualityStatusCode = value; }
        }
        /// <summary>
        /// <para>Kay of logistic unit in source location.</para>
        /// </summary>
        public int? SourceLogisticUnitIdentKey
        {
            get { return m_sourceLogisticUnitIdentKey; }
            set { m_sourceLogisticUnitIdentKey = value; }
        }
        /// <summary>
        /// <para>Kay of logistic unit in destination location.</para>
        /// </summary>
        public int? DestinationLogisticUnitIdentKey
        {
            // When this is null, the line carries no destination unit of its own. The
            // parameter-level MasterLuid is the other place where a destination unit can be given.
            get { return m_destinationLogisticUnitIdentKey; }
            set { m_destinationLogisticUnitIdentKey = value; }
        }
        /// <summary>
        /// <para>Base UoM.</para>
        /// </summary>
        public string Uom
        {
            // Uom is the base unit that Quantity is expressed in. QuantityUom2 is measured in Uom2
            // instead and is nullable, so it may be absent.
            get { return m_uom; }
            set { m_uom = value; }
        }
        /// <summary>
        /// <para>Catch Weight UoM.</para>
        /// </summary>
        public string Uom2 { get; set; }
        /// <summary>
        /// <para>Factor of quantity per UoM.</para>
        /// </summary>
        public double QuantityPerUom
        {
            // QuantityPerUom defaults to 0 when it is absent from the JSON. Any code that divides
            // by this factor, or multiplies by it, gets zero or infinity unless the factor is
            // always sent. For example, a line with Quantity 12 and QuantityPerUom 6 stands for 2
            // units of Uom.
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }
        /// <summary>
        /// <para>Base Type.</para>
        /// </summary>
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }
        /// <summary>
        /// <para>Base Entry.</para>
        /// </summary>
        public int? BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }
        /// <summary>
        /// <para>Base Line.</para>
        /// </summary>
        public int? BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }
        /// <summary>
        /// <para>Fensanix Source Warehouse Code.</para>
        /// </summary>
        public string SourceTordeniaWhsCode { get; set; }
        /// <summary>
        /// <para>Fensanix Destination Warehouse Code.</para>
        /// </summary>
        public string DestinationTordeniaWhsCode { get; set; }
        /// <summary>
        /// <para>Is Logistic Carrier.</para>
        /// </summary>
        public bool IsLogisticCarrier
        {
            // This bool defaults to false when it is omitted, so every line counts as a normal
            // item unless the flag is sent explicitly.
            get { return m_isLogisticCarrier; }
            set { m_isLogisticCarrier = value; }
        }
        /// <summary>
        /// <para>Box Code.</para>
        /// </summary>
        public string BoxCode { get; set; }
        /// <summary>
        /// <para>Compartment.</para>
        /// </summary>
        public int? Compartment { get; set; }
        /// <summary>
        /// <para>Quantity in Alt. UoM (UomCode) measure.</para>
        /// </summary>
        public double? QuantityUom2 { get; set; }
        /// <summary>
        /// <para>Master LUID.</para>
        /// </summary>
        public int? MasterLUID { get; set; }
        /// <summary>
        /// <para>Information 1.</para>
        /// </summary>
        public string Information1 { get; set; }
        /// <summary>
        /// <para>Indicates whether to clear destination LUID.</para>
        /// </summary>
        public bool ClearDestinationLUID { get; set; }
    }
}
