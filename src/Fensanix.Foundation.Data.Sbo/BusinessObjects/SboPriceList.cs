using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="BusinessObjects.SboPriceList"/> class.
    /// </summary>
    [SboObjectType(SboObjectType.oPriceLists)]
    [SboTableDefinition("OPLN")]
    public class SboPriceList : SboBusinessObject
    {
        /// <summary>
        /// Holds the wrapped <see cref="SAPbobsCOM.PriceLists"/> object.
        /// </summary>
        private SAPbobsCOM.IPriceLists m_priceLists;

        /// <summary>
        /// Takes ownership of the given COM object; it is released when this wrapper is disposed,
        /// so the caller must not release it separately.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal SboPriceList(SAPbobsCOM.IPriceLists priceLists)
        {
            m_priceLists = priceLists;
        }

        /// <summary>
        /// Returns the live COM object, which becomes null after disposal.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal SAPbobsCOM.IPriceLists SboObject
        {
            get
            {
                return m_priceLists;
            }
        }

        /// <summary>
        /// Gets the price list number.
        /// </summary>
        /// <value>Returns the price list number.</value>
        [SboColumnDefinition("ListNum", IsPrimaryKey = true)]
        public int ListNum
        {
            get
            {
                return SboObject.PriceListNo;
            }
        }

        /// <summary>
        /// Gets or sets the name of the price list.
        /// </summary>
        /// <value>Returns the name of the price list.</value>
        [SboColumnDefinition("ListName")]
        public string ListName
        {
            get
            {
                return SboObject.PriceListName;
            }
            set
            {
                SboObject.PriceListName = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the specified field.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The value of the field.</returns>
        public object this[string name]
        {
            // Reads a user-defined field by name; the name must exist on the price list or the DI
            // API call fails.
            get
            {
                return m_priceLists.UserFields.Fields.Item(name).Value;
            }
            set
            {
                m_priceLists.UserFields.Fields.Item(name).Value = value;
            }
        }

        /// <summary>
        /// The COM object is released before the base disposal runs, and the field is cleared so a
        /// second Dispose does nothing; base disposal runs even if the release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_priceLists != null)
                {
                    Marshal.ReleaseComObject(m_priceLists);
                    m_priceLists = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
