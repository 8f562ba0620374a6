/*
 * Serializable document and document-line types that extend the shared DocumentInfo and
 * DocumentLineInfo with IXVIVAN fields. The line type carries the container, invoice and colli
 * number as plain strings that stay null until set, and the document type starts with an empty
 * line collection.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.IXVIVAN.DataObjects
{
    [Serializable]
    public class DocumentInfoIXVIVAN : DocumentInfo
    {
        /// <summary>
        /// Created empty in the constructor, so it is not null after construction.
        /// </summary>
        private Collection<DocumentLineInfoIXVIVAN> m_documentLines = null;

        public DocumentInfoIXVIVAN()
        {
            m_documentLines = new Collection<DocumentLineInfoIXVIVAN>();
        }
    }

    [Serializable]
    public class DocumentLineInfoIXVIVAN : DocumentLineInfo
    {
        private string m_containerIXVIVAN = null;
        private string m_invoiceIXVIVAN = null;
        private string m_colliNumberIXVIVAN = null;

        public string ContainerIXVIVAN
        {
            get { return m_containerIXVIVAN; }
            set { m_containerIXVIVAN = value; }
        }

        public string InvoiceIXVIVAN
        {
            get { return m_invoiceIXVIVAN; }
            set { m_invoiceIXVIVAN = value; }
        }

        public string ColliNumberIXVIVAN
        {
            get { return m_colliNumberIXVIVAN; }
            set { m_colliNumberIXVIVAN = value; }
        }

    }
}
