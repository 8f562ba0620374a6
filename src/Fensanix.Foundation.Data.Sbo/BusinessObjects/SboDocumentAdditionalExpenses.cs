/*
 * Wraps one row of a document's additional-expenses COM collection as its own object with typed
 * accessors. Each wrapper holds the collection and a row number, and every property and the
 * user-field indexer first calls SetLineNumber to move the collection's shared cursor to that row.
 * Several wrappers can therefore share one collection and still read and write only their own row.
 * A wrapper must be bound through SetObjectAndLineNum or CreateNewDocAdditionalExpenses before
 * use; until then the collection is null and any accessor throws.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{

    /// <summary>
    /// Wraps <see cref="SAPbobsCOM.DocumentsAdditionalExpenses"/> to provide extended functionality.
    /// </summary>
    public class SboDocumentAdditionalExpenses : SboBusinessObject
    {
        #region Private members

        /// <summary>
        /// Shared COM collection; its current line is a cursor that other wrappers over the same
        /// collection also move.
        /// </summary>
        private SAPbobsCOM.IDocumentsAdditionalExpenses m_docAdditionalExpenses;
        /// <summary>
        /// Row this wrapper stands for; -1 until the wrapper is bound.
        /// </summary>
        private int m_lineNumber;

        #endregion
        protected internal SboDocumentAdditionalExpenses()
        {
            m_lineNumber = -1;
        }
       

        #region Internal methods

        /// <summary>
        /// Compares the cursor's LineNum with the stored number and calls SetCurrentLine only when
        /// they differ, which skips the COM call when the cursor is already in place. Example:
        /// wrapper A is on row 0 and wrapper B is on row 2; after B is read the cursor sits at 2,
        /// so reading A moves it back to 0.
        /// </summary>
        private void SetLineNumber()
        {
            if (m_docAdditionalExpenses.LineNum == m_lineNumber)
                return;

            m_docAdditionalExpenses.SetCurrentLine(m_lineNumber);
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Like every accessor below, repositions first so the value read or written belongs to
        /// this wrapper's row and not to whichever row another wrapper last selected.
        /// </summary>
        public int BaseDocEntry
        {
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.BaseDocEntry;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.BaseDocEntry = value;
            }
        }
        public int ExpenseCode
        {
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.ExpenseCode;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.ExpenseCode = value;
            }
        }

        public double LineTotal
        {
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.LineTotal;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.LineTotal = value;
            }
        }

        public int BaseDocLine
        {
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.BaseDocLine;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.BaseDocLine = value;
            }
        }

        public int BaseDocType
        {
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.BaseDocType;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.BaseDocType = value;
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
                return m_docAdditionalExpenses.LineNum;
            }
        }

        /// <summary>
        /// Gets or sets the value of the specified user field.
        /// </summary>
        public object this[string name]
        {
            // Reads or writes a user-defined field of this row; the name is passed straight to the
            // COM field lookup.
            get
            {
                SetLineNumber();
                return m_docAdditionalExpenses.UserFields.Fields.Item(name).Value;
            }
            set
            {
                SetLineNumber();
                m_docAdditionalExpenses.UserFields.Fields.Item(name).Value = value;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Binds to an existing row by storing the collection and row number; the cursor is not
        /// moved here but on the first access.
        /// </summary>
        [System.CLSCompliant(false)]
        protected internal void SetObjectAndLineNum(SAPbobsCOM.IDocumentsAdditionalExpenses lines, int lineNum, bool isNewLine)
        {

            m_docAdditionalExpenses = lines;
            m_lineNumber = lineNum;
        }

        [System.CLSCompliant(false)]
        protected internal void CreateNewDocAdditionalExpenses(SAPbobsCOM.IDocumentsAdditionalExpenses lines)
        {
            Validate.IsNotNull(lines, "SboDocumentLines");

            m_docAdditionalExpenses = lines;
            // Add appends a row and makes it the current one, so the LineNum read next is the
            // number of the new row.
            m_docAdditionalExpenses.Add();
            m_lineNumber = m_docAdditionalExpenses.LineNum;
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Gets a reference to the wrapped <see cref="SAPbobsCOM.DocumentsAdditionalExpenses"/> object.
        /// </summary>
        [System.CLSCompliant(false)]
        public SAPbobsCOM.IDocumentsAdditionalExpenses SboObject
        {
            get { return m_docAdditionalExpenses; }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Only delegates to the base class; the wrapped COM collection is not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion
    }
}
