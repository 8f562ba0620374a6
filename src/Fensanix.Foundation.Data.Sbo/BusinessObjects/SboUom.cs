/*
 * Wraps one unit of measure COM object and forwards Code, Name and AbsEntry straight to it, so
 * reads and writes reach that object with no local copy. The wrapper owns the object it is given
 * and releases it once in Dispose.
 */
using System;

using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Maps to the units of measure table; AbsEntry is the internal key that barcodes refer to.
    /// </summary>
    [SboObjectType(SboObjectType.oUnitOfMeasures)]
    [SboTableDefinition("OUOM")]
    [SboBusinessObject(typeof(SboUomProvider), false)]
    public class SboUom : SboBusinessObject
    {
        private UnitOfMeasurement m_uom;

        [CLSCompliant(false)]
        protected internal SboUom(UnitOfMeasurement Uom)
        {
            // Stored without a null check, so a null object fails only on the first property
            // access.
            m_uom = Uom;
        }

        [CLSCompliant(false)]
        protected internal UnitOfMeasurement SboObject
        {
            get
            {
                return m_uom;
            }
        }

        public string Code
        {
            get
            {
                return SboObject.Code;
            }
            set
            {
                SboObject.Code = value;
            }
        }

        public string Name
        {
            get
            {
                return SboObject.Name;
            }
            set
            {
                SboObject.Name = value;
            }
        }

        /// <summary>
        /// Has no setter, so of the three properties only Code and Name can be changed here.
        /// </summary>
        public int AbsEntry
        {
            get
            {
                return SboObject.AbsEntry;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the unit's COM object. Every property throws after disposal because SboObject
        /// is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The null check makes a second Dispose skip the release.
                if (m_uom != null)
                {
                    Marshal.ReleaseComObject(m_uom);
                    m_uom = null;
                }
            }
            finally
            {
                // Runs in finally, so base disposal happens even when the release throws.
                base.Dispose(disposing);
            }
        }

        #endregion
    }
}
