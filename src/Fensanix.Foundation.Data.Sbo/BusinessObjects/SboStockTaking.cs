using System.Runtime.InteropServices;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Defines the <see cref="BusinessObjects.SboStockTaking"/> class.
    /// </summary>
    [SboObjectType(SboObjectType.oStockTaking)]
    [SboTableDefinition("OITW")]
    public class SboStockTaking : SboBusinessObject
    {
        /// <summary>
        /// Holds the wrapped <see cref="SAPbobsCOM.StockTaking"/> object.
        /// </summary>
        private SAPbobsCOM.IStockTaking m_stockTaking;

        /// <summary>
        /// Takes ownership of the given COM object; it is released when this wrapper is disposed.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal SboStockTaking(SAPbobsCOM.IStockTaking stockTaking)
        {
            m_stockTaking = stockTaking;
        }

        [System.CLSCompliant(false)]
        protected internal SAPbobsCOM.IStockTaking SboObject
        {
            get
            {
                return m_stockTaking;
            }
        }
        
        /// <summary>
        /// Gets or sets the value of the specified field.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The value of the field.</returns>
        public object this[string name]
        {
            // Reads a user-defined field by name; the name must exist on the object.
            get
            {
                return m_stockTaking.UserFields.Fields.Item(name).Value;
            }
            set
            {
                m_stockTaking.UserFields.Fields.Item(name).Value = value;
            }
        }

        /// <summary>
        /// Releases the COM object once and clears the field, so repeated Dispose calls are
        /// harmless; base disposal always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_stockTaking != null)
                {
                    Marshal.ReleaseComObject(m_stockTaking);
                    m_stockTaking = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
