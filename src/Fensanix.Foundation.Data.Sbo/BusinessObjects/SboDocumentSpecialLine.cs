/*
 * Wraps one special line of a document's special-lines COM collection, which has a single
 * current-line cursor shared by every wrapper of that collection. Each wrapper keeps its own line
 * number, and every property calls SetLineNumber first to move the cursor to that line before
 * reading or writing. SetObjectAndLineNum binds a wrapper to an existing line, and
 * CreateNewDocLine binds it to a newly appended line; until one of them runs, the collection field
 * is null and every property throws.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using SAPbobsCOM;
using Fensanix.Foundation;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// The DocumentSpecialLine Business Object wrapper for the equally named BO of the VisualCOM API.
    /// 
    /// Please see the related documentation of the API for SAP Business One.
    /// <see cref="SAPbobsCOM.Document_SpecialLines" />
    /// </summary>
    public class SboDocumentSpecialLine : SboBusinessObject
    {
        private SAPbobsCOM.IDocument_SpecialLines m_docSpecialLines = null;
        private int m_lineNumber = -1;

        protected internal SboDocumentSpecialLine()
        {
            m_lineNumber = -1;
        }
        private void SetLineNumber()
        {
            if (m_docSpecialLines.LineNum == m_lineNumber)
                return;

            m_docSpecialLines.SetCurrentLine(m_lineNumber);
        }

        public string LineText
        {
            get
            {
                SetLineNumber();
                return m_docSpecialLines.LineText;
            }
            set
            {
                SetLineNumber();
                m_docSpecialLines.LineText = value;
            }
        }

        public SboDocumentSpecialLineType LineType
        {
            get
            {
                SetLineNumber();
                // The cast goes by underlying number, so SboDocumentSpecialLineType and
                // BoDocSpecialLineType must keep matching member values.
                return (SboDocumentSpecialLineType)m_docSpecialLines.LineType;
            }
            set
            {
                SetLineNumber();
                m_docSpecialLines.LineType = (SAPbobsCOM.BoDocSpecialLineType)value;
            }

        }

        public int AfterLineNumber
        {
            get
            {
                SetLineNumber();
                return m_docSpecialLines.AfterLineNumber;
            }
            set
            {
                SetLineNumber();
                m_docSpecialLines.AfterLineNumber = value;
            }
        }

        public int LineNum
        {
            get
            {
                SetLineNumber();
                return m_docSpecialLines.LineNum;
            }
        }

        [CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IDocument_SpecialLines lines, int lineNum, bool isNewLine)
        {
            m_docSpecialLines = lines;
            m_lineNumber = lineNum;
        }

        [CLSCompliant(false)]
        protected internal void CreateNewDocLine(SAPbobsCOM.IDocument_SpecialLines lines)
        {
            Validate.IsNotNull(lines, "SboDocumentSpecialLines");
            m_docSpecialLines = lines;
            // Add appends a line and makes it current, so the LineNum read next is the new line's
            // number.
            m_docSpecialLines.Add();
            m_lineNumber = m_docSpecialLines.LineNum;

        }

        [CLSCompliant(false)]
        public SAPbobsCOM.IDocument_SpecialLines SboObject
        {
            get { return m_docSpecialLines; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
