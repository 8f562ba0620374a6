namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using Fensanix.Foundation.Data.Sbo;
  using Fensanix.Foundation.Data.Sbo.DataObjects;
  using Fensanix.Foundation.SboGui;
  using Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators;
  using Fensanix.Sbo.Logex.Data.Providers;

  /// <summary>
  /// Base class for picklist proposal generators.
  /// </summary>
  public abstract class TordeniaPicklistProposalGeneratorFormBase : SboForm
  {
    public TordeniaPicklistProposalGeneratorFormBase(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) { }

    public TordeniaPicklistProposalGeneratorFormBase(SboAddOn parent, SboForm parentForm) : base(parent, parentForm) { }

    #region Auxiliary methods

    /// <summary>
    /// If needed, first open the created pick up list proposals, then check and show the proposals info screen.
    /// </summary>
    /// <param name="listOfDocEntries">List of doc entries.</param>
    /// <param name="listOfDocumentLines">List of document lines.</param>
    /// <param name="pickListProposals">List of pick up list proposals.</param>
    protected void ShowCreatedProposalsAndInfo(Collection<DocumentRef> listOfDocEntries, List<DocumentLineRef> listOfDocumentLines, List<int> pickListProposals)
    {
      this.ShowCreatedProposals(pickListProposals);
      // This runs whatever ShowCreatedProposals returns, so the info check also happens when no
      // proposals were created.
      this.ShowProposalsInfo(listOfDocEntries, listOfDocumentLines, pickListProposals);
    }

    /// <summary>
    /// Check and show the proposals info screen.
    /// </summary>
    /// <param name="listOfDocEntries">List of doc entries.</param>
    /// <param name="listOfDocumentLines">List of document lines.</param>
    /// <param name="pickListProposals">List of pick up list proposals.</param>
    protected void ShowProposalsInfo(Collection<DocumentRef> listOfDocEntries, List<DocumentLineRef> listOfDocumentLines, List<int> pickListProposals)
    {
      // The provider and helper share one connection, which is disposed when this block ends,
      // including after an exception.
      using (TordeniaDbConnection dbConnection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
      {
        TordeniaPickListProposalProviderBase proposalProvider = new TordeniaPickListProposalProviderBase(dbConnection);
        if (proposalProvider.ShowProposalsInfoScreen())
        {
          PickListProposalHelper proposalHelper = new PickListProposalHelper(dbConnection);
          var checkProposalInfo = proposalHelper.ShowInfoOfProposal(listOfDocEntries, listOfDocumentLines, pickListProposals);

          // A null result makes this comparison false, so no info form opens when the helper
          // returns null or an empty list.
          if (checkProposalInfo?.Count > 0)
          {
            // This form is passed as the parent of the info form.
            var xmlData = new TordeniaPickListProposalInfoForm(this.Parent, this) { DocumentLines = checkProposalInfo };
            this.Parent.AddUserForm(xmlData);
          }
        }
      }
    }

    /// <summary>
    /// If needed, first open the created pick up list proposals.
    /// </summary>
    /// <param name="pickListProposals">List of pick up list proposals.</param>
    protected bool ShowCreatedProposals(List<int> pickListProposals)
    {
      // Several proposals open in a list form, while exactly one opens directly in its own form.
      if (pickListProposals.Count > 1)
      {
        TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(this, false, null, pickListProposals);
      }
      else if (pickListProposals.Count == 1)
      {
        TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(this, null, pickListProposals[0]);
      }
      else
      {
        // An empty list opens no form, only shows this localized status bar message, and returns
        // false.
        this.Parent.SetStatusBarMessageLocalized("Logex.AddOn.Errors.NoPickListProposalsCreated");
        return false;
      }

      return true;
    }
    #endregion
  }
}
