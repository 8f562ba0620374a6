/*
 * Serializable holder for one item line being returned: item code and description, batch numbers,
 * best-before date, and a quantity in up to two units of measure. It also carries quality status,
 * location, reason, an optional link to a source document line, an LUID, a transactional info key
 * and serial numbers. Both constructors set QuantityPerUom to 1 and LinkType to NoLink unless a
 * link type is passed; the full constructor chains to the empty one for these defaults. ReasonInfo
 * is created on demand, so its getter never returns null.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// The class represents a goods return item info.
    /// </summary>
    [Serializable]
    public class PurchaseReturnItemInfo
    {
        private string m_itemCode;
        private string m_itemDescription;
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber;
        private string m_batchNumber2;
        private double m_quantity;
        private ReasonInfo m_reasonInfo;
        private SboLinkDocumentType m_linkType;
        private int? m_linkDocEntry;
        private int? m_linkLineNum;
        private string m_qualityStatusCode;
        private int? m_luid;
        private string m_uom;
        private double m_quantityPerUom;
        private int? m_itemTransactionalInfoKey;
        private string m_locationCode;


        /// <summary>
        /// QuantityPerUom is stored as 1 here rather than substituted at read time, so assigning 0
        /// later makes the property return 0.
        /// </summary>
        public PurchaseReturnItemInfo()
        {
            m_linkType = SboLinkDocumentType.NoLink;
            m_quantityPerUom = 1;
        }

        /// <summary>
        /// Because of :this(), the linkType argument overwrites NoLink and QuantityPerUom stays 1;
        /// LocationCode, BatchNumber2, LUID, Uom, Uom2, QuantityUom2 and ListOfSerialNumbers are
        /// not set and stay null.
        /// </summary>
        public PurchaseReturnItemInfo(string itemCode, string itemDescription, ReasonInfo reasonInfo, DateTime? bestBeforeDate, string batchNumber, string qualityStatusCode, double quantity, SboLinkDocumentType linkType, int? linkDocEntry, int? linkLineNum, int? itemTransactionalInfoKey)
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
            m_qualityStatusCode = qualityStatusCode;
            m_itemTransactionalInfoKey = itemTransactionalInfoKey;
        }

        public string QualityStatusCode
        {
            get
            {
                return m_qualityStatusCode;
            }
            set
            {
                m_qualityStatusCode = value;
            }
        }

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        /// <summary>
        /// Together with LinkDocEntry and LinkLineNum this describes the source document line; the
        /// three are independent fields and no check ties the numbers to the link type.
        /// </summary>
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

        public ReasonInfo ReasonInfo
        {
            get
            {
                // Creates an empty ReasonInfo on first read, so callers can set its members
                // without a null check.
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                return m_reasonInfo;
            }
            set
            {
                // The new instance is replaced at once by value; assigning null stores null, and
                // the next read then creates a fresh empty ReasonInfo.
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                m_reasonInfo = value;
            }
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
            get
            {
                return m_batchNumber;
            }
            set
            {
                m_batchNumber = value;
            }
        }

        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        public double Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
            }
        }

        /// <summary>
        /// Quantity in the second unit named by Uom2; it stays null until assigned, since neither
        /// constructor sets it.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        public int? LUID
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        public string Uom
        {
            get { return m_uom; }
            set { m_uom = value; }
        }
        public string Uom2 { get; set; }

        /// <summary>
        /// Unlike the open-quantity classes, there is no fallback: the value is returned exactly as
        /// stored.
        /// </summary>
        public double QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }

        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Never initialised in this class; it is null until a caller assigns a collection.
        /// </summary>
        public Collection<string> ListOfSerialNumbers { get; set; }
    }
}
