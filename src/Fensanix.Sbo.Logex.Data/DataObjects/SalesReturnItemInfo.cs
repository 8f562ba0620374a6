/*
 * Holds one sales return line as plain mutable data: the item, its batch and best-before date, the
 * quantity with its units of measure, the return reason, and an optional link to a source document
 * line. The full constructor calls the parameterless one first. As a result, QuantityPerUom starts
 * at 1, and the link type is replaced from NoLink by the argument. BatchNumber2, Uom, Uom2,
 * QuantityUom2 and the serial number list are left for the caller to set through properties. Every
 * property reads or writes its backing field directly, with no checks.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// The class represents a goods return item info.
    /// </summary>
    [Serializable]
    public class SalesReturnItemInfo
    {
        private string m_itemCode;
        private string m_itemDescription;
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber;
        /// <summary>
        /// A second batch number held apart from BatchNumber; neither constructor assigns it.
        /// </summary>
        private string m_batchNumber2;
        private double m_quantity;
        private ReasonInfo m_reasonInfo;
        private SboLinkDocumentType m_linkType;
        /// <summary>
        /// The entry and line number are nullable and are not tied to LinkType by this class, so
        /// the caller keeps all three consistent.
        /// </summary>
        private int? m_linkDocEntry;
        private int? m_linkLineNum;
        private string m_uom;
        private double m_quantityPerUom;

        public SalesReturnItemInfo()
        {
            // The item starts unlinked and with a unit factor of 1 until the caller sets other
            // values.
            m_linkType = SboLinkDocumentType.NoLink;
            m_quantityPerUom = 1;
        }

        /// <summary>
        /// No argument is validated, so null strings, a null reason, a null best-before date or a
        /// zero or negative quantity are stored as given. QuantityPerUom keeps the 1 set by the
        /// chained constructor.
        /// </summary>
        public SalesReturnItemInfo(string itemCode, string itemDescription, ReasonInfo reasonInfo, DateTime? bestBeforeDate, string batchNumber, double quantity, SboLinkDocumentType linkType, int? linkDocEntry, int? linkLineNum)
            :this()
        {
            m_itemCode = itemCode;
            m_bestBeforeDate = bestBeforeDate;
            m_batchNumber = batchNumber;
            m_quantity = quantity;
            m_itemDescription = itemDescription;
            m_reasonInfo = reasonInfo;
            m_linkType = linkType;
            m_linkDocEntry = linkDocEntry;
            m_linkLineNum = linkLineNum;
        }

        /// <summary>
        /// Not created by any constructor, so it is null until the caller assigns a collection.
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> ListOfSerialNumbers { get; set; }

        public SboLinkDocumentType LinkType
        {
            get
            {
                return m_linkType;
            }
            set
            {
                m_linkType = value;
            }
        }

        public int? LinkDocEntry
        {
            get
            {
                return m_linkDocEntry;
            }
            set
            {
                m_linkDocEntry = value;
            }
        }

        public int? LinkLineNum
        {
            get
            {
                return m_linkLineNum;
            }
            set
            {
                m_linkLineNum = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return m_itemCode;
            }
            set
            {
                m_itemCode = value;
            }
        }

        /// <summary>
        /// Unlike the purchase return item, the getter does not create an instance and can return
        /// null.
        /// </summary>
        public ReasonInfo ReasonInfo
        {
            get { return m_reasonInfo; }
            set { m_reasonInfo = value; }
        }

        public string ItemDescription
        {
            get
            {
                return m_itemDescription;
            }
            set
            {
                m_itemDescription = value;
            }
        }

        public DateTime? BestBeforeDate
        {
            get
            {
                return m_bestBeforeDate;
            }
            set
            {
                m_bestBeforeDate = value;
            }
        }

        public string BatchNumber
        {
            get { return m_batchNumber; }
            set { m_batchNumber = value; }
        }

        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// QuantityUom2 is null until set, whereas Quantity defaults to 0, so a missing second-unit
        /// quantity can be told apart from zero.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }

        /// <summary>
        /// Uom2 pairs with QuantityUom2 as an optional second unit alongside Uom and Quantity.
        /// </summary>
        public string Uom2 { get; set; }

        /// <summary>
        /// Number of inventory units in one Uom; it defaults to 1 from the parameterless
        /// constructor.
        /// </summary>
        public double QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }
    }
}
