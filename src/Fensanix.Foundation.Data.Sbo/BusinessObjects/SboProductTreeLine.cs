/*
 * Wraps one line of a product tree's COM lines collection and exposes its fields as typed
 * properties. The lines object is shared with the parent tree, and this wrapper keeps only a
 * zero-based position in it. Every property except LineNum first moves the collection's cursor to
 * that position and then reads or writes the COM field. A wrapper is bound either by
 * SetObjectAndLineNum for an existing line or by CreateNewProductTreeLine, which appends one. One
 * of these must run before any other property is used, since m_lines starts out null.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   using Fensanix.Foundation.Data.Sbo.Attributes;
   using Fensanix.Foundation.Data.Sbo.Utilities;

   using SAPbobsCOM;

   #region Product Tree Line

   /// <summary>
   /// Product Tree Line business object.
   /// </summary>
   [SboTableDefinition("ITT1")]
   public class SboProductTreeLine : SboBusinessObject
   {
      /// <summary>
      /// Shared with the parent product tree, so the cursor must be re-positioned before each
      /// access.
      /// </summary>
      private SAPbobsCOM.IProductTrees_Lines m_lines;
      /// <summary>
      /// Zero-based position handed to SetCurrentLine, not a key that is looked up, so it points at
      /// whatever line sits at that position.
      /// </summary>
      private int m_lineNumber;

      public SboProductTreeLine()
      {
         // -1 means the line is not yet bound to a collection.
         m_lineNumber = -1;
      }

      /// <summary>
      /// Unlike the bank account wrapper, this moves the cursor on every access without first
      /// checking whether it is already on the right line.
      /// </summary>
      private void SetLineNumber()
      {
         m_lines.SetCurrentLine(m_lineNumber);
      }
      public int LineNum
      {
         get
         {  
            // Returns the stored index without moving the cursor, unlike every other property.
            return m_lineNumber;
         }
      }
      public string Comment
      {
         get
         {
            SetLineNumber();
            return m_lines.Comment;
         }
         set
         {
            SetLineNumber();
            m_lines.Comment = value;
         }
      }
      public string Currency
      {
         get
         {
            SetLineNumber();
            return m_lines.Currency;
         }
         set
         {
            SetLineNumber();
            m_lines.Currency= value;
         }
      }
      /// <summary>
      /// Read-only here: the unit of measure can be read but not set through this wrapper.
      /// </summary>
      public string InventoryUOM
      {
         get
         {
            SetLineNumber();
            return m_lines.InventoryUOM;
         }
      }
      /// <summary>
      /// The value is cast by number between SboIssueMethod and BoIssueMethod in both directions,
      /// with no range check.
      /// </summary>
      public SboIssueMethod IssueMethod
      {
         get
         {
            SetLineNumber();
            return (SboIssueMethod)m_lines.IssueMethod;
         }
         set
         {
            SetLineNumber();
            m_lines.IssueMethod = (SAPbobsCOM.BoIssueMethod)value;
         }
      }
      public string ItemCode
      {
         get
         {
            SetLineNumber();
            return m_lines.ItemCode;
         }
         set
         {
            SetLineNumber();
            m_lines.ItemCode = value;
         }
      }
      public string ParentItem
      {
         get
         {
            SetLineNumber();
            return m_lines.ParentItem;
         }
         set
         {
            SetLineNumber();
            m_lines.ParentItem = value;
         }
      }
      public double Price
      {
         get
         {
            SetLineNumber();
            return m_lines.Price;
         }
         set
         {
            SetLineNumber();
            m_lines.Price = value;
         }
      }
      public int PriceList
      {
         get
         {
            SetLineNumber();
            return m_lines.PriceList;
         }
         set
         {
            SetLineNumber();
            m_lines.PriceList = value;
         }
      }
      public double Quantity
      {
         get
         {
            SetLineNumber();
            return m_lines.Quantity;
         }
         set
         {
            SetLineNumber();
            m_lines.Quantity = value;
         }
      }
      public string Warehouse
      {
         get
         {
            SetLineNumber();
            return m_lines.Warehouse;
         }
         set
         {
            SetLineNumber();
            m_lines.Warehouse = value;
         }
      }

      /// <summary>
      /// Reaches user-defined fields of the current line by name, and the name goes straight to
      /// Fields.Item.
      /// </summary>
      public object this[string name]
      {
         get
         {
            SetLineNumber();
            return m_lines.UserFields.Fields.Item(name).Value;
         }
         set
         {
            SetLineNumber();
            m_lines.UserFields.Fields.Item(name).Value = value;
         }
      }

      /// <summary>
      /// Binds to an existing line by storing the shared collection and position; the cursor is not
      /// moved until the next property access.
      /// </summary>
      [CLSCompliant(false)]
      protected internal void SetObjectAndLineNum(SAPbobsCOM.IProductTrees_Lines lines, int lineNum, bool isNewLine)
      {
         m_lines = lines;
         m_lineNumber = lineNum;
      }

      /// <summary>
      /// Checks lines for null before storing it, then appends a new line to the shared collection
      /// and binds this wrapper to it.
      /// </summary>
      [CLSCompliant(false)]
      protected internal void CreateNewProductTreeLine(SAPbobsCOM.IProductTrees_Lines lines)
      {
         Validate.IsNotNull(lines, "SboProductTreeLines");
         m_lines = lines;
         m_lines.Add();
         // The new line is taken to be the last one, so with three existing lines the index
         // becomes 3.
         m_lineNumber = m_lines.Count - 1;
      }

      /// <summary>
      /// The lines object belongs to the parent product tree, so it is not released here.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         try
         {
         }
         finally
         {
            base.Dispose(disposing);
         }
      }
   }
   #endregion
}
