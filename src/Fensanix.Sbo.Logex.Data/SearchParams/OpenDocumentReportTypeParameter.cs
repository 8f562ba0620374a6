namespace Fensanix.Sbo.Logex.Data.SearchParams
{
	/// <summary>
	/// Kinds of open-document report a search can request.
	/// </summary>
	public enum OpenDocumentReportTypeParameter
	{
		Route,
		PickList,
		PickListProposal,
		MoveOrder,
		TordeniaSalesShipping,
		Container
	}
}
