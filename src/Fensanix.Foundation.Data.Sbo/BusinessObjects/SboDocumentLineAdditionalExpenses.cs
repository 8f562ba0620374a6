
/*
 * Wraps one additional-expense row that belongs to one line of a document. It keeps two positions,
 * the document line and the expense row within it. Before each access SetLineNumber selects the
 * document line first and then the expense row, because both cursors are shared with other
 * wrappers over the same document. The constructor binds the document lines and their expense
 * collection in one step.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{

    /// <summary>
    /// Wraps <see cref="SAPbobsCOM.Document_LinesAdditionalExpenses"/> to provide extended functionality.
    /// </summary>
    public class SboDocumentLineAdditionalExpenses : SboBusinessObject
    {
        #region Private members

        /// <summary>
        /// Expense collection taken from the document lines when the wrapper is constructed.
        /// </summary>
        private SAPbobsCOM.IDocument_LinesAdditionalExpenses m_documentLineAdditionalExpenses;
        private SAPbobsCOM.IDocument_Lines m_docLines = null;

        /// <summary>
        /// Expense row within the document line; the document line number below is also needed to
        /// reach it.
        /// </summary>
        private int m_lineNumber;
        private int m_docLineNumber;

        #endregion
       

        #region Internal methods

        [System.CLSCompliant(false)]
        protected internal SboDocumentLineAdditionalExpenses(SAPbobsCOM.IDocument_Lines lines, int docLineNumber, int additionalExpensesLineNumber)
        {
            Validate.IsNotNull(lines, "SboDocumentLines");

            m_docLines = lines;
            m_documentLineAdditionalExpenses = lines.Expenses;

            m_docLineNumber = docLineNumber;
            m_lineNumber = additionalExpensesLineNumber;

        }

        #endregion

        #region Public properties

        private void SetLineNumber()
        {
            if (m_docLines.LineNum != m_docLineNumber)
                m_docLines.SetCurrentLine(m_docLineNumber);

            if (m_documentLineAdditionalExpenses.LineNumber == m_lineNumber)
                return;
            
            m_documentLineAdditionalExpenses.SetCurrentLine(m_lineNumber);
        }
        public int BaseGroup
        {
            get
            {
                SetLineNumber();
                return m_documentLineAdditionalExpenses.BaseGroup;
            }
            set
            {
                SetLineNumber();
                m_documentLineAdditionalExpenses.BaseGroup = value;
            }
        }

        /// <summary>
        /// Gets the number of the line.
        /// </summary>
        public int LineNum
        {
            get
            {
                SetLineNumber();
                return m_documentLineAdditionalExpenses.LineNumber;
            }
        }

        /// <summary>
        /// Gets or sets the value of the specified user field.
        /// </summary>
        public object this[string name]
        {
            get
            {
                SetLineNumber();
                return m_documentLineAdditionalExpenses.UserFields.Fields.Item(name).Value;
            }
            set
            {
                SetLineNumber();
                m_documentLineAdditionalExpenses.UserFields.Fields.Item(name).Value = value;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Replaces the expense collection and row number but keeps the document lines and document
        /// line number given to the constructor.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IDocument_LinesAdditionalExpenses lines, int lineNum, bool isNewLine)
        {
            m_documentLineAdditionalExpenses = lines;
            m_lineNumber = lineNum;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a reference to the wrapped <see cref="SAPbobsCOM.Document_LinesAdditionalExpenses"/> object.
        /// </summary>
        [System.CLSCompliant(false)]
        public SAPbobsCOM.IDocument_LinesAdditionalExpenses SboObject
        {
            get { return m_documentLineAdditionalExpenses; }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Only delegates to the base class; neither COM object is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
