/*
 * Serializable invoice header with a customer code and reference date; the constructor creates
 * Lines as an empty List.
 */
using System;
using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ThreePLInvoice
    {
        public ThreePLInvoice()
        {
            m_lines = new List<ThreePLInvoiceLine>();
        }

        private IList<ThreePLInvoiceLine> m_lines;
        public string CustomerCode { get; set; }
        public DateTime ReferenceDate { get; set; }

        /// <summary>
        /// Can be replaced with any IList, including null or a read-only list.
        /// </summary>
        public IList<ThreePLInvoiceLine> Lines
        {
            get { return m_lines; }
            set { m_lines = value; }
        }

    }
}
