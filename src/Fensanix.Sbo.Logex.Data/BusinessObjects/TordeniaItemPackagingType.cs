using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    ///     Business object wrapper for an item packaging type.
    /// </summary>
    [SboObjectType("TORDENIA_IPTY")]
    [SboTableDefinition("TORDENIA_IPTY")]
    [SboBusinessObject(typeof(TordeniaItemPackagingTypeProvider),
        true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemPackagingType : TordeniaDataInternalKey
    {
        ///<summary>
        /// The item code.
        ///</summary>
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode
        {
            // ItemCode is declared with CanBeUpdated = false, so it is fixed once the record
            // exists; a different item means a new packaging-type record rather than an edit.
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
        private string m_itemCode;
        ///<summary>
        /// The packaging type code.
        ///</summary>
        [SboColumnDefinition("PackagingTypeCode", CanBeNull = false)]
        public string PackagingTypeCode
        {
            // PackagingTypeCode is non-nullable in the column definition, so it must be set before
            // the object is saved.
            get { return m_packagingTypeCode; }
            set { m_packagingTypeCode = value; }
        }
        private string m_packagingTypeCode;

        ///<summary>
        /// The quantity.
        ///</summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double Quantity
        {
            // Quantity is stored as a double and declared non-nullable, so an unset value is saved
            // as 0 rather than as empty.
            get { return m_quantity; }
            set { m_quantity = value; }
        }
        private double m_quantity;

        /// <summary>
        /// The barcode.
        /// </summary>
        [SboColumnDefinition("Barcode")]
        public string Barcode
        {
            get { return m_barcode; }
            set { m_barcode = value; }
        }

        /// <summary>
        /// The barcode type.
        /// </summary>
        [SboColumnDefinition("BarcodeType", SboBOColumnConverterType = typeof(TordeniaBarcodeTypeConvertor))]
        public TordeniaBarcodeTypes BarcodeType
        {
            // Stored and read through TordeniaBarcodeTypeConvertor, so the column holds the converter's
            // representation and not the enum value itself.
            get { return m_barcodeType; }
            set { m_barcodeType = value; }
        }


        /// <summary>
        /// The ask during reception or not
        /// </summary>
        [SboColumnDefinition("AskDuringReception", SboBOColumnConverterType = typeof(Foundation.Data.Sbo.BusinessObjects.Convertors.SboBooleanConvertor))]
        public bool AskDuringReception
        {
            // The stored flag goes through SboBooleanConvertor, so the column holds that
            // converter's text form rather than a native boolean.
            get { return m_askDuringReception; }
            set { m_askDuringReception = value; }
        }
        private TordeniaBarcodeTypes m_barcodeType;
        private string m_barcode;
        private bool m_askDuringReception;
        private bool m_hideDuringEnteringQuantity;

        /// <summary>
        /// The hide during entering quantity or not
        /// </summary>
        [SboColumnDefinition("HideDuringEnteringQuantity", SboBOColumnConverterType = typeof(Foundation.Data.Sbo.BusinessObjects.Convertors.SboBooleanConvertor))]
        public bool HideDuringEnteringQuantity
        {
            get { return m_hideDuringEnteringQuantity; }
            set { m_hideDuringEnteringQuantity = value; }
        }

        /// <summary>
        /// Item label report key
        /// </summary>
        [SboColumnDefinition("ItemLabelReportKey", CanBeNull = true)]
        public int? ItemLabelReportKey { get; set; }

        /// <summary>
        /// Item label report - number of copies
        /// </summary>
        [SboColumnDefinition("ItemLabelReportNumberOfCopies")]
        public int ItemLabelReportNumberOfCopies { get; set; }
    }
}
