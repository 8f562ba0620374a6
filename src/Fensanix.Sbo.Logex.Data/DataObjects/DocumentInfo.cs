using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Holds information about a document (sales order and goods receipt PO for example) which is to be packed or loaded
    /// </summary>
    [Serializable]
    public class DocumentInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>The card code.</value>
        public string CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        /// <summary>
        /// Gets or sets the name of the driver.
        /// </summary>
        /// <value>The name of the driver.</value>
        public string DriverName
        {
            get { return m_driverName; }
            set { m_driverName = value; }
        }

        /// <summary>
        /// Gets or sets the license plate.
        /// </summary>
        /// <value>The license plate.</value>
        public string LicensePlate
        {
            get { return m_licensePlate; }
            set { m_licensePlate = value; }
        }

        /// <summary>
        /// Gets or sets the trailer number.
        /// </summary>
        /// <value>The trailer number.</value>
        public string TrailerNumber
        {
            get { return m_trailerNumber; }
            set { m_trailerNumber = value; }
        }
        
        /// <summary>
        /// Gets or sets the document rate.
        /// </summary>
        /// <value>The document rate.</value>
        public double? DocRate
        {
            // Null means no rate was supplied, which is distinct from a rate of 0.
            get { return m_docRate; }
            set { m_docRate = value; }
        }
        
        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>The comments.</value>
        public string Comments
        {
            get { return m_comments; }
            set { m_comments = value; }
        }
        
        /// <summary>
        /// Gets or sets the number of the group to which the payment belongs.
        /// </summary>
        /// <value>The group num.</value>
        public int? GroupNum
        {
            get { return m_groupNum; }
            set { m_groupNum = value; }
        }
        
        /// <summary>
        /// For a cash sales it represents the way of payment.
        /// </summary>
        /// <value>The payment group code.</value>
        public int? PaymentGroupCode
        {
            get { return m_paymentGroupCode; }
            set { m_paymentGroupCode = value; }
        }

        /// <summary>
        /// Gets or sets the document lines.
        /// </summary>
        /// <value>The document lines.</value>
        public Collection<DocumentLineInfo> DocumentLines
        {
            // Starts as an empty collection from the constructor, but the setter accepts null, so
            // callers replacing the list can reintroduce null.
            get { return m_documentLines; }
            set { m_documentLines = value; }
        }

        /// <summary>
        /// Gets or sets the production run.
        /// </summary>
        /// <value>The production run.</value>
        public int? ProductionRun { get; set; }

        /// <summary>
        /// Gets or sets the production run quantity.
        /// </summary>
        /// <value>The production run quantity.</value>
        public double? ProductionRunQuantity { get; set; }

        /// <summary>
        /// Gets or sets the PO number.
        /// </summary>
        /// <value>The PO number.</value>
        public string POINumber { get; set; }

        /// <summary>
        /// Gets or sets the folio number from.
        /// </summary>
        /// <value>The folio number from.</value>
        public int? FolioNumberFrom { get; set; }

        /// <summary>
        /// Gets or sets the folio number to.
        /// </summary>
        /// <value>The folio number to.</value>
        public int? FolioNumberTo { get; set; }

        /// <summary>
        /// Gets or sets the code of transportation type.
        /// </summary>
        /// <value>The transportation code.</value>
        public int? TrnspCode { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInfo" /> class.
        /// </summary>
        public DocumentInfo()
        {
            // Created eagerly so that lines can be added right after construction without a null
            // check.
            m_documentLines = new Collection<DocumentLineInfo>();
        }

        #endregion

        #region Private member variables

        private Collection<DocumentLineInfo> m_documentLines;        
        private string m_cardCode;
        private string m_licensePlate;
        private string m_driverName;
        private double? m_docRate;
        private string m_trailerNumber;
        private int? m_groupNum;
        private int? m_paymentGroupCode;
        private string m_comments;

        #endregion
    }    
}
