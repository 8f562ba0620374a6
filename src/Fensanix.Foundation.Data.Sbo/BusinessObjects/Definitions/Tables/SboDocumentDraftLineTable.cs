/*
 * Names the draft line table and reuses every line column by inheriting SboDocumentLineColumns.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboDocumentDraftLineTable
	{
		public const string NAME = "DRF1";
		
		public class Columns : SboDocumentLineColumns
		{
			
		}
	}
}
