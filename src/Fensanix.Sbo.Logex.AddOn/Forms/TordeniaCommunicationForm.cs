/*
 * Creates a picklist proposal for one production order from parameters that another part of the
 * add-on packs into the form's UDS_PAR user data source. Initialize binds that data source and the
 * BTN_PLPB button. Pressing the button splits the stored value into a doc entry, a warehouse code
 * and a production line. A numeric doc entry is wrapped as a production-order reference and
 * passed, with the warehouse and line, to the proposal provider, and the result goes to
 * ShowCreatedProposals. A missing warehouse or line shows a localized status-bar error instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using SAPbouiCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0074", "TORDENIA_0067", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaCommunicationForm.srf")]
  public class TordeniaCommunicationForm : TordeniaPicklistProposalGeneratorFormBase
  {
    #region Constructors and Destructors

    public TordeniaCommunicationForm(SboAddOn parent, SboForm parentForm) : base(parent, parentForm)
    { }

    public TordeniaCommunicationForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm)
    { }

    #endregion

    #region Methods

    /// <summary>
    /// Method reserved for defining the initialization of the form.
    /// </summary>
    public override void Initialize()
    {
      // Both fields set below are read when the button is pressed, so Initialize must run before
      // any press is handled.
      base.Initialize();

      //#PMXALMT-123 sending parameters from Fensanix App location or production line id.to proposal form.
      m_parametersUserDataSource = UserDataSources["UDS_PAR"];
      m_createPicklistProposalForBeasProductionOrderButton = AddButton("BTN_PLPB");
    }

    protected override void OnItemPressed(string itemUID, bool beforeAction)
    {
      // Base handling runs for every item. This form reacts only in the before-action phase, so
      // the proposal is created before the platform finishes the press.
      base.OnItemPressed(itemUID, beforeAction);
      if (beforeAction)
      {
        if (itemUID == m_createPicklistProposalForBeasProductionOrderButton.ItemId)
        {
          OnCreatePicklistProposalForBeasProductionOrderButtonPressed();
        }
      }
    }

    //#PMXALMT-123 split parameters, and send it to proposal creator ( Production order document entry, warehouse code, production line)
    private void OnCreatePicklistProposalForBeasProductionOrderButtonPressed()
    {
      // StringSplitOptions.None keeps empty parts, so "12=||==||=L1" gives "12", "" and "L1", and
      // the empty warehouse reaches the check below. The value must hold at least two separators,
      // because parts 0 to 2 are read by index; any extra parts are ignored.
      string[] parameters = m_parametersUserDataSource.Value.Split(new string[] {PARAMETER_SEPARATOR}, System.StringSplitOptions.None);

      string docEntryString = parameters[0];
      string whsCode = parameters[1];
      string productionLineCode = parameters[2];

      int docEntry;
      // An empty or non-numeric doc entry skips proposal creation without any message.
      if (int.TryParse(docEntryString, out docEntry))
      {
        CreatePicklistProposalForBeasProductionOrder(docEntry, whsCode, productionLineCode);
      }
    }

    //#PMXALMT-123 Production line and warehouse not null, if it is null show a SBO error. else create a picklist proposal for production orders
    private void CreatePicklistProposalForBeasProductionOrder(int productionOrderDocEntry, string whsCode, string productionLine)
    {
      // The warehouse is checked before the production line, so when both are empty only the
      // warehouse error is shown.
      if (String.IsNullOrEmpty(whsCode))
      {
        Parent.SetStatusBarErrorMessageLocalized(Data.FensanixErrors.PickListProposalCanOnlyBeCreatedIfWarehouseIsSet(s_log));
        return;
      }

      if (String.IsNullOrEmpty(productionLine))
      {
        Parent.SetStatusBarErrorMessageLocalized(Data.FensanixErrors.PickListProposalCanOnlyBeCreatedIfProductionLineIsSet(s_log));
        return;
      }

      // The provider takes a collection of references, so a single production-order reference is
      // wrapped in a one-element collection.
      Collection<DocumentRef> docRefs = new Collection<DocumentRef>();
      docRefs.Add(new DocumentRef(Foundation.Data.Sbo.BusinessObjects.Definitions.SboObjectType.ProductionOrders, productionOrderDocEntry));

      ShowCreatedProposals(TordeniaPickListProposalProvider.CreatPicklistProposalForProductionOrders(whsCode, productionLine, docRefs));
    }

    #endregion

    #region Fields

    //#PMXALMT-123
    private const string PARAMETER_SEPARATOR = "=||=";

    /// <summary>
    /// Passed to the error builders so that they can log the failures they report.
    /// </summary>
    static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Holds the packed "docEntry=||=whsCode=||=productionLine" string that the button handler
    /// splits.
    /// </summary>
    private SboUserDataSource m_parametersUserDataSource;
    private FormButton m_createPicklistProposalForBeasProductionOrderButton;

    #endregion
  }
}
