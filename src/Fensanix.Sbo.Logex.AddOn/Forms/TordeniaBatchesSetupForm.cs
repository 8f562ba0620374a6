/*
 * Fills the batch matrix of a batch-selection form with batch and quantity pairs handed over
 * through a static dictionary, then confirms or rejects the form. A caller puts the pairs into
 * BatchQuantitiesToSelect before the form opens. Initialize looks up the two matrices and the
 * buttons. OnFormLoaded then copies and clears the dictionary and writes one matrix row per pair.
 * It compares the needed and created totals of the first selected document row and clicks OK when
 * they are equal, otherwise it throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.Data;
using FensanixFoundation = Fensanix.Foundation; // alias
using Diagnostics = Fensanix.Foundation.Diagnostics;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
  [SboForm( SboFormLoadType.LogicOnly, "41" )]
  public class TordeniaBatchesSetupForm : SboForm {

    /// <summary>
    /// Item IDs of the form's controls and matrix columns; Controls.Get and the cell lookups find
    /// items by exactly these strings.
    /// </summary>
    private static class Definitions {
      public const string BTN_OK_ID = "1";
      public const string BTN_CANCEL_ID = "2";
      public const string ROWS_FROM_DOC_MATRIX_ID = "35";
      public const string COLUMN_ITEM_CODE = "5";
      public const string COLUMN_TOTAL_NEEDED = "234000020";
      public const string COLUMN_TOTAL_CREATED = "234000021";
      public const string COLUMN_ROW_ID = "0";
      public const string BATCHES_MATRIX_ID = "3";
      public const string COLUMN_BATCH = "2";
      public const string COLUMN_QTY = "234000024";
    }

    private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger( System.Reflection.MethodBase.GetCurrentMethod( ).DeclaringType );
    /// <summary>
    /// Shared handoff from the caller, filled before the form loads and emptied by
    /// SelectBatchQuantities; being static, it is the same dictionary for every instance of this
    /// form.
    /// </summary>
    public static TordeniaDictionary<string, double> BatchQuantitiesToSelect = new TordeniaDictionary<string, double>( );
    public static SboForm KnownParentForm = null;

    private SboMatrix m_batchesMatrix;
    private SboMatrix m_rowsFromDocumentMatrix;
    private SboButton m_btnOk;
    private SboButton m_btnCancel;
    /// <summary>
    /// Private copy of the handed-over pairs, so the static dictionary can be cleared before the
    /// matrix is filled.
    /// </summary>
    private TordeniaDictionary<string, double> m_batchQuantities;

    public override void Initialize( ) {
      base.Initialize( );
      m_batchesMatrix = Controls.Get<SboMatrix>( Definitions.BATCHES_MATRIX_ID );
      m_rowsFromDocumentMatrix = Controls.Get<SboMatrix>( Definitions.ROWS_FROM_DOC_MATRIX_ID );
      m_btnOk = Controls.Get<SboButton>( Definitions.BTN_OK_ID );
      m_btnCancel = Controls.Get<SboButton>( Definitions.BTN_CANCEL_ID );
      OnResize( );
    }

    public TordeniaBatchesSetupForm( SboAddOn parent, string formUID, SboForm parentForm )
      : base( parent, formUID, parentForm ) {
    }

    protected override void OnFormLoaded( SboForm sender ) {
      base.OnFormLoaded( sender );
      // With no pairs handed over, nothing is filled or confirmed and the form is left to the
      // user.
      if( BatchQuantitiesToSelect != null && BatchQuantitiesToSelect.Count > 0 ) {
        SelectBatchQuantities( );
      }
    }

    private void SelectBatchQuantities( ) {
      m_batchQuantities = new TordeniaDictionary<string, double>( BatchQuantitiesToSelect );
      // Clearing right after the copy means one set of pairs serves one form load; a later open
      // without new pairs fills nothing.
      BatchQuantitiesToSelect.Clear( );

      // The selection index is taken as zero-based while matrix rows start at 1, so a first
      // selected row at index 0 is read as row 1.
      int rowIndex = m_rowsFromDocumentMatrix.GetFirstSelectedMatrixRow( ) + 1;

      using( new Freezer( this ) ) {
        int i = 0;
        foreach( KeyValuePair<string, double> kv in m_batchQuantities ) {
          // Pair number i goes to matrix row i + 1, so three pairs fill rows 1, 2 and 3 in the
          // dictionary's enumeration order.
          SAPbouiCOM.EditText batchColumn = (SAPbouiCOM.EditText)m_batchesMatrix.GetCellSpecific( Definitions.COLUMN_BATCH, i + 1 );
          batchColumn.Value = kv.Key;
          SAPbouiCOM.EditText qtyColumn = (SAPbouiCOM.EditText)m_batchesMatrix.GetCellSpecific( Definitions.COLUMN_QTY, i + 1 );
          // The quantity is written as text produced by the foundation double convertor rather
          // than by ToString.
          qtyColumn.Value = new FensanixFoundation.Convertors.SystemDoubleConvertor( ).ConvertObjectToString( kv.Value );
          i++;
        }
      }
      // Both totals are parsed with the invariant culture, so "12.5" reads as twelve and a half;
      // the test is exact equality, e.g. needed 10 and created 10 passes, 10 and 9.5 does not.
      if( Convert.ToDouble( m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_TOTAL_NEEDED, rowIndex ).Value, CultureInfo.InvariantCulture ) ==
          Convert.ToDouble( m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_TOTAL_CREATED, rowIndex ).Value, CultureInfo.InvariantCulture ) ) {
        // The clicks go to the underlying UI item, so whatever handling the form attaches to its
        // OK button runs as it would for user clicks.
        m_btnOk.InternalSboItemObject.Click( );
        m_btnOk.InternalSboItemObject.Click( );
        return;
      } else {
        // On a mismatch the batches already written stay in the matrix and loading ends with this
        // exception.
        throw new FensanixFoundation.FensanixException( FensanixErrors.TotalNeededColumnNotEqualsZero( s_log ) );
      }
    }
  }
}
