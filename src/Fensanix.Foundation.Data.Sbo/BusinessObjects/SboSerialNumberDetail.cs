/*
 * Wraps a single serial number detail COM object, which only this assembly can create through the
 * internal constructor. DocEntry and ItemCode are read-only and SerialNumber can be changed; each
 * reads or writes the COM object directly. Dispose releases the object.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public class SboSerialNumberDetail : SboBusinessObject
    {
        private ISerialNumberDetail m_serialNumberDetail;

        internal SboSerialNumberDetail(ISerialNumberDetail serialNumberDetail)
        {
            m_serialNumberDetail = serialNumberDetail;
        }

        /// <summary>
        /// Gives other classes in this assembly the raw COM object; it returns null after Dispose.
        /// </summary>
        internal ISerialNumberDetail SboObject
        {
            get
            {
                return m_serialNumberDetail;
            }
        }

        public int DocEntry
        {
            get
            {
                return m_serialNumberDetail.DocEntry;
            }
        }

        public string ItemCode
        {
            get
            {
                return m_serialNumberDetail.ItemCode;
            }
        }

        public string SerialNumber
        {
            get
            {
                return m_serialNumberDetail.SerialNumber;
            }
            set
            {
                m_serialNumberDetail.SerialNumber = value;
            }
        }

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (m_serialNumberDetail != null)
                {
                    Marshal.ReleaseComObject(m_serialNumberDetail);
                    m_serialNumberDetail = null;
                    // Forces a full garbage collection right after the release. It runs only when
                    // the field was still set, so repeated Dispose calls do not trigger it again.
                    GC.Collect();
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
