/*
 * Fills the serial-number matrix of a serial-selection form with serial numbers handed over
 * through a static list, then confirms or rejects the form. A caller puts the serials into
 * SerialsToSelect before the form opens, and OnFormLoaded copies and clears that list and writes
 * one serial per matrix row. The open quantity of the first selected document row decides the
 * outcome: zero clicks OK; anything else throws an error that carries the item code, the needed
 * total and the created total.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Sbo.Logex.Data;
using FensanixFoundation = Fensanix.Foundation;
using Diagnostics = Fensanix.Foundation.Diagnostics;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
  [SboForm( SboFormLoadType.LogicOnly, "21" )]
  public class TordeniaSerialNumbersSetupForm : SboForm {

    /// <summary>
    /// Item IDs of the form's controls and matrix columns; the lookups match items by exactly these
    /// strings.
    /// </summary>
    private static class Definitions {
      public const string BTN_OK_ID = "1";
      public const string BTN_CANCEL_ID = "2";
      public const string ROWS_FROM_DOC_MATRIX_ID = "43";
      public const string COLUMN_ITEM_CODE = "5";
      public const string COLUMN_TOTAL_NEEDED = "37";
      public const string COLUMN_TOTAL_CREATED = "36";
      public const string COLUMN_OPEN_QTY = "40";
      public const string COLUMN_ROW_ID = "0";
      public const string SERIALS_MATRIX_ID = "3";
      public const string COLUMN_SERIAL = "54";
    }

    private static readonly Diagnostics.ILog s_log = Diagnostics.LogProvider.GetLogger( System.Reflection.MethodBase.GetCurrentMethod( ).DeclaringType );
    /// <summary>
    /// Shared handoff from the caller, consumed and emptied by SelectSerials; it is static, so
    /// every instance of this form reads the same list.
    /// </summary>
    public static List<string> SerialsToSelect = new List<string>( );
    public static SboForm KnownParentForm = null;

    private SboMatrix m_serialsMatrix;
    private SboMatrix m_rowsFromDocumentMatrix;
    private SboButton m_btnOk;
    private SboButton m_btnCancel;
    private List<string> m_serials;

    public override void Initialize( ) {
      base.Initialize( );
      m_serialsMatrix = Controls.Get<SboMatrix>( Definitions.SERIALS_MATRIX_ID );
      m_rowsFromDocumentMatrix = Controls.Get<SboMatrix>( Definitions.ROWS_FROM_DOC_MATRIX_ID );
      m_btnOk = Controls.Get<SboButton>( Definitions.BTN_OK_ID );
      m_btnCancel = Controls.Get<SboButton>( Definitions.BTN_CANCEL_ID );
      OnResize( );
    }

    public TordeniaSerialNumbersSetupForm( SboAddOn parent, string formUID, SboForm parentForm )
      : base( parent, formUID, parentForm ) {
    }

    protected override void OnFormLoaded( SboForm sender ) {
      base.OnFormLoaded( sender );
      // An empty or null list leaves the form untouched for manual entry.
      if( SerialsToSelect != null && SerialsToSelect.Count > 0 ) {
        SelectSerials( );
      }
    }

    private void SelectSerials( ) {
      m_serials = new List<string>( SerialsToSelect );
      // The list is copied before clearing, so the serials serve this load only and a later open
      // without new serials fills nothing.
      SerialsToSelect.Clear( );

      // Zero-based selection index shifted to the 1-based row number used by GetCell, e.g. index 2
      // becomes row 3.
      int rowIndex = m_rowsFromDocumentMatrix.GetFirstSelectedMatrixRow( ) + 1;

      int i;
      using( new Freezer( this ) ) {
        for( i = 0; i < m_serials.Count; i++ ) {
          // Serial i is written to row i + 1, so the list order becomes the row order.
          SAPbouiCOM.EditText serialColumn = (SAPbouiCOM.EditText)m_serialsMatrix.GetCellSpecific( Definitions.COLUMN_SERIAL, i + 1 );
          serialColumn.Value = m_serials[i];
        }
      }
      // Success here depends on an open quantity of exactly 0 after the serials are entered,
      // parsed with the invariant culture; needed and created totals are read only for the error.
      if( Convert.ToDouble( m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_OPEN_QTY, rowIndex ).Value, CultureInfo.InvariantCulture ) == 0 ) {
        // Clicks go to the underlying OK item, so the form's own OK handling runs as for user
        // clicks.
        m_btnOk.InternalSboItemObject.Click( );
        m_btnOk.InternalSboItemObject.Click( );
        return;
      } else {
        var itemCode = m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_ITEM_CODE, rowIndex ).Value;
        var totalToCollect = Convert.ToDouble( m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_TOTAL_NEEDED, rowIndex ).Value, CultureInfo.InvariantCulture );
        var totalCreated = Convert.ToDouble( m_rowsFromDocumentMatrix.GetCell<SboMatrixEditTextCell>( Definitions.COLUMN_TOTAL_CREATED, rowIndex ).Value, CultureInfo.InvariantCulture );

        // The created total is passed as an integer through Convert.ToInt32, which rounds, e.g.
        // 4.0 becomes 4.
        throw new FensanixFoundation.FensanixException( FensanixErrors.SerialNumberQuantityDoesNotMatch( s_log, itemCode, totalToCollect, Convert.ToInt32( totalCreated ) ) );
      }
    }
  }
}
