/*
 * Represents one production order line as a pair: the SDK lines collection and a position in it.
 * The collection has a single cursor, so each property first calls SetLineNumber to move the
 * cursor to the stored position and then reads or writes that line. This lets several wrappers
 * share one collection. A wrapper is bound either by SetObjectAndLineNum to an existing position
 * or by CreateNewProductionOrderLine, which appends a line. Until one of them runs, the collection
 * field is null and any property access fails.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
   using Fensanix.Foundation.Data.Sbo.Attributes;
   using Fensanix.Foundation.Data.Sbo.Utilities;

   using SAPbobsCOM;

   #region Production Order Line

   /// <summary>
   /// Production Order Line business object.
   /// </summary>
   [SboTableDefinition("WOR1")]
   public class SboProductionOrderLine : SboBusinessObject
   {
      private SAPbobsCOM.IProductionOrders_Lines m_productionOrderLine;
      /// <summary>
      /// A zero-based position in the collection as taken by SetCurrentLine, not the line's
      /// LineNumber value. It is -1 while the wrapper is unbound.
      /// </summary>
      private int m_lineNumber;

      public SboProductionOrderLine()
      {
         m_lineNumber = -1;
      }

      private void SetLineNumber()
      {
         // Moves the cursor on every access with no check, because another wrapper sharing the
         // collection may have moved it since this one last read.
         m_productionOrderLine.SetCurrentLine(m_lineNumber);
      }

      /// <summary>
      /// DocEntry of the document where the line belong to.
      /// </summary>
      public int DocEntry
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.DocumentAbsoluteEntry;
         }
      }

      /// <summary>
      /// Reference LineNum of the line.
      /// </summary>
      public int LineNum
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.LineNumber;
         }
      }

      public string ItemCode
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.ItemNo;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.ItemNo = value;
         }
      }

      public string Warehouse
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.Warehouse;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.Warehouse = value;
         }
      }

      public double BaseQuantity
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.BaseQuantity;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.BaseQuantity = value;
         }
      }

      public double PlannedQuantity
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.PlannedQuantity;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.PlannedQuantity = value;
         }
      }
      
      public double IssuedQuantity
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.IssuedQuantity;
         }
      }

      public SboIssueMethod IssueType
      {
         get
         {
            SetLineNumber();
            // Casts between SboIssueMethod and BoIssueMethod by numeric value, so the two enums
            // must keep matching values.
            return (SboIssueMethod)m_productionOrderLine.ProductionOrderIssueType;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.ProductionOrderIssueType = (SAPbobsCOM.BoIssueMethod)value;
         }
      }

      [CLSCompliant(false)]
      public ProductionItemType ItemType
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.ItemType;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.ItemType = value;
         }
      }

      /// <summary>
      /// Reads or writes a user-defined field of this line by field name after positioning the
      /// cursor. The value passes through as object with no conversion.
      /// </summary>
      public object this[string name]
      {
         get
         {
            SetLineNumber();
            return m_productionOrderLine.UserFields.Fields.Item(name).Value;
         }
         set
         {
            SetLineNumber();
            m_productionOrderLine.UserFields.Fields.Item(name).Value = value;
         }
      }

      [CLSCompliant(false)]
      protected internal void SetObjectAndLineNum(SAPbobsCOM.IProductionOrders_Lines lines, int lineNum, bool isNewLine)
      {
         // Stores the collection and position as given without moving the cursor. The move happens
         // on the next property access.
         m_productionOrderLine = lines;
         m_lineNumber = lineNum;
      }

      [CLSCompliant(false)]
      protected internal void CreateNewProductionOrderLine(SAPbobsCOM.IProductionOrders_Lines lines)
      {
         Validate.IsNotNull(lines, "SboProductionOrderLine");
         m_productionOrderLine = lines;
         // Add appends a line and moves the cursor to it, so the new line sits at the last
         // position of the collection.
         m_productionOrderLine.Add();
         // For example, with two lines already present, Count becomes 3 after Add and the stored
         // position is 2.
         m_lineNumber = m_productionOrderLine.Count - 1;
      }

      protected override void Dispose(bool disposing)
      {
         try
         {
         }
         finally
         {
            // The lines collection is not released here, so only the base cleanup runs in the
            // finally block.
            base.Dispose(disposing);
         }
      }
   }
   #endregion
}
