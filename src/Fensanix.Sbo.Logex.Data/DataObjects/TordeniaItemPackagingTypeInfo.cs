using System;
using System.Collections.ObjectModel;

using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Item packaging type info
    /// </summary>
    [Serializable]
    public class TordeniaItemPackagingTypeInfo
    {
        #region Public member variables

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        /// <value>The item code.</value>
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Gets or sets the packaging type code.
        /// </summary>
        /// <value>The packaging type code.</value>
        public string PackagingTypeCode
        {
            get { return m_packagingTypeCode; }
            set { m_packagingTypeCode = value; }
        }

        /// <summary>
        /// Gets or sets the name of the packaging type.
        /// </summary>
        /// <value>The name of the packaging type.</value>
        public string PackagingTypeName
        {
            get { return m_packagingTypeName; }
            set { m_packagingTypeName = value; }
        }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>The quantity.</value>
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Gets or sets the barcodes.
        /// </summary>
        /// <value>The barcodes.</value>
        public Collection<string> Barcodes
        {
            get
            {
                // Created lazily, so reading Barcodes never returns null. A null assignment is
                // undone by the next read.
                if (m_barcodes == null)
                {
                    m_barcodes = new Collection<string>();
                }
                return m_barcodes;
            }

            set
            {
                m_barcodes = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the barcode.
        /// </summary>
        /// <value>The type of the barcode.</value>
        public TordeniaBarcodeTypes BarcodeType
        {
            get { return m_barcodeType; }
            set { m_barcodeType = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [ask during reception].
        /// </summary>
        /// <value><c>true</c> if [ask during reception]; otherwise, <c>false</c>.</value>
        public bool AskDuringReception
        {
            get { return m_askDuringReception; }

            set { m_askDuringReception = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [hide during entering quantity].
        /// </summary>
        /// <value><c>true</c> if [hide during entering quantity]; otherwise, <c>false</c>.</value>
        public bool HideDuringEnteringQuantity
        {
            get { return m_hideDuringEnteringQuantity; }

            set { m_hideDuringEnteringQuantity = value; }
        }

        /// <summary>
        /// Gets or sets the item label report key.
        /// </summary>
        /// <value>The item label report key.</value>
        public int? ItemLabelReportKey { get; set; }

        /// <summary>
        /// Gets or sets the number of copies.
        /// </summary>
        /// <value>The item label report copy.</value>
        public int ItemLabelNumberOfCopies { get; set; }

        #endregion

        #region Public member functions

        /// <summary>
        /// Gets the item transactional packaging type information.
        /// </summary>
        /// <returns>Returns transactional packaging type info</returns>
        public ItemTransactionalPackagingTypeInfo GetItemTransactionalPackagingTypeInfo()
        {
            // Only the item code, packaging type code and quantity are carried over. Barcodes,
            // name and label settings are not part of the transactional info.
            var info = new ItemTransactionalPackagingTypeInfo()
                        {
                            ItemCode = this.ItemCode,
                            PackagingTypeCode = this.PackagingTypeCode,
                            Quantity = this.Quantity
                        };

            return info;
        }
        #endregion

        #region Private member variables

        private string m_itemCode;
        private string m_packagingTypeCode;
        private double m_quantity;
        private TordeniaBarcodeTypes m_barcodeType;
        private Collection<string> m_barcodes;
        private bool m_askDuringReception;
        private string m_packagingTypeName;
        private bool m_hideDuringEnteringQuantity;

        #endregion
    }
}
