using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics
{
    /// <summary>
    /// Generic SboSalesOrder.
    /// </summary>
    [SboObjectType(SboObjectType.SalesOrder)]
    [SboTableDefinitionAttribute("ORDR")]
    public abstract class SboSalesOrder<T> : SboDocument<T> where T : SboSalesOrderLine, new()
    {
        #region Public properties
        /// <summary>
        /// Gets or sets the remark for a pick and pack operation.
        /// </summary>
        [CLSCompliant(false)]
        public String PickPackRemark
        {
            // The getter and setter work directly on the document's PickRemark field, with no
            // local copy in this class.
            get { return base.InternalSboDocument.PickRemark; }
            set { base.InternalSboDocument.PickRemark = value; }
        }

        /// <summary>
        /// Gets the address extension object from the SBO object.
        /// </summary>
        [CLSCompliant(false)]
        public AddressExtension AddressExtension
        {
            // Each call reads the extension from the wrapped document.
            get { return base.InternalSboDocument.AddressExtension; }
        }

        /// <summary>
        /// Gets the invoice tax extension object from the SBO object.
        /// </summary>
        [CLSCompliant(false)]
        public TaxExtension TaxExtension
        {
            // The tax extension is also read fresh from the wrapped document on each call.
            get { return base.InternalSboDocument.TaxExtension; }
        }
        #endregion Public properties

        #region Constructors
        /// <summary>
        /// Creates an instance of <see cref="SboSalesOrder{T}"/>.
        /// </summary>
        protected SboSalesOrder()
        { }
        #endregion
    }
}
