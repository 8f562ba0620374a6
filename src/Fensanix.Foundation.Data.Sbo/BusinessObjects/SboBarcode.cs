/*
 * Wraps one item barcode COM object, registered as object type oBarCode on table OBCD with
 * SboBarcodeProvider as its provider. Every property reads or writes the COM object directly with
 * no caching. The wrapper owns that object, and Dispose releases it.
 */
using System;

using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboObjectType(SboObjectType.oBarCode)]
    [SboTableDefinition("OBCD")]
    [SboBusinessObject(typeof(SboBarcodeProvider), false)]
    public class SboBarcode : SboBusinessObject
    {
        /// <summary>
        /// Set once by the constructor and cleared in Dispose. After disposal SboObject returns
        /// null, so any property access throws NullReferenceException.
        /// </summary>
        private BarCode m_barcode;

        [CLSCompliant(false)]
        protected internal SboBarcode(BarCode barcode)
        {
            m_barcode = barcode;
        }

        [CLSCompliant(false)]
        protected internal BarCode SboObject
        {
            get
            {
                return m_barcode;
            }
        }

        public string BarCode
        {
            get
            {
                return SboObject.BarCode;
            }
            set
            {
                SboObject.BarCode = value;
            }
        }

        public string FreeText
        {
            get
            {
                return SboObject.FreeText;
            }
            set
            {
                SboObject.FreeText = value;
            }
        }

        public int AbsEntry
        {
            get
            {
                return SboObject.AbsEntry;
            }
        }

        /// <summary>
        /// Maps to the COM field UoMEntry; the casing differs between the two names.
        /// </summary>
        public int UomEntry
        {
            get
            {
                return SboObject.UoMEntry;
            }
            set
            {
                SboObject.UoMEntry = value;
            }
        }

        /// <summary>
        /// Exposed as ItemCode but stored in the COM field ItemNo.
        /// </summary>
        public string ItemCode
        {
            get
            {
                return SboObject.ItemNo;
            }
            set
            {
                SboObject.ItemNo = value;
            }
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_barcode != null)
                {
                    // Releasing the object and then nulling the field makes a repeated Dispose
                    // skip the release, because the null check fails the second time.
                    Marshal.ReleaseComObject(m_barcode);
                    m_barcode = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion                
    }
}
