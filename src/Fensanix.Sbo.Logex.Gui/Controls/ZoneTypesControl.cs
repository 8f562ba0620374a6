/*
 * Fills in the zone-type hooks of BaseListUserControl. LoadBOs reloads every record through the
 * provider into BindingListBO, which the grid shows through its binding source. LoadDetailsBO
 * copies a chosen record into the code and name boxes and the two check boxes, and CopyInputData
 * writes those inputs back. ValidateOnAdd rejects a new record whose code is already in the list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.WinGui.Sbo;
using FensanixErrors = Fensanix.Foundation.Data.Sbo.FensanixErrors;

namespace Fensanix.Sbo.Logex.Gui.Controls
{
  public partial class ZoneTypesControl : BaseListUserControl
  {
    private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public ZoneTypesControl()
    {
      this.InitializeComponent();
      this.BusinessObjectType = typeof(TordeniaZoneType);
    }

    /// <summary>
    /// Wired to the grid in the designer; only forwards to the base GridSelectionChanged.
    /// </summary>
    private void m_grdBOs_SelectionChanged_1(object sender, EventArgs e)
    {
      this.GridSelectionChanged(sender, e);
    }

    protected override void LoadBOs(TordeniaDbConnection connection)
    {
      // A new provider is built on the given connection for each load, and the whole set is
      // fetched again.
      Collection<TordeniaZoneType> boList = (new TordeniaZoneTypeProvider(connection)).GetAllZoneTypes();
      // Replaces the previous list with a new BindingList rather than updating it in place.
      this.BindingListBO = new System.ComponentModel.BindingList<TordeniaZoneType>(boList);
    }

    protected override void LoadDetailsBO(SboBusinessObject bo)
    {
      // bo must be a TordeniaZoneType; any other type gives null here and the next line throws.
      var selectedBO = bo as TordeniaZoneType;

      this.m_txtCode.Text = selectedBO.Code;
      this.m_txtName.Text = selectedBO.Name;
      this.m_cbNeedsReason.Checked = selectedBO.NeedsReason;
      this.m_cbShowZoneTypes.Checked = selectedBO.ShowZoneType;
    }

    protected override void RefreshGrid()
    {
      this.m_grdBOs.Refresh();
    }

    protected override bool CopyInputData(SboBusinessObject bo)
    {
      var zoneTypesBO = bo as TordeniaZoneType;

      // An empty code marks a new record, so the code is taken from the text box. An existing code
      // must match the text: for example, code "Z1" with text "Z2" throws.
      if (string.IsNullOrEmpty(zoneTypesBO.Code))
      {
        zoneTypesBO.Code = this.m_txtCode.Text;
      }
      else if (zoneTypesBO.Code != this.m_txtCode.Text)
      {
        throw new FensanixException(FensanixErrors.CodeValueUserTableMasterDataChanged(s_log, bo.GetType().ToString(), zoneTypesBO.Code, this.m_txtCode.Text));
      }

      // Name and both flags are always overwritten from the inputs, even when unchanged.
      zoneTypesBO.Name = this.m_txtName.Text;
      zoneTypesBO.NeedsReason = this.m_cbNeedsReason.Checked;
      zoneTypesBO.ShowZoneType = this.m_cbShowZoneTypes.Checked;

      // Never returns false; a code mismatch is reported only by the exception above.
      return true;
    }

    protected override bool ValidateOnAdd(IBindingList bindingList, SboBusinessObject bo)
    {
      var newBO = bo as TordeniaZoneType;

      // The list must be a BindingList<TordeniaZoneType>, and the match is exact and case-sensitive, so
      // "A1" and "a1" both pass.
      foreach (var existingBO in bindingList as BindingList<TordeniaZoneType>)
      {
        // Stops at the first match. An empty list gives true.
        if (existingBO.Code == newBO.Code)
        {
          return false;  // Not valid if there are other objects with the same value
        }
      }

      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
