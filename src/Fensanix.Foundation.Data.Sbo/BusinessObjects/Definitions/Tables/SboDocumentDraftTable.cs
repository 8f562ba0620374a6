/*
 * Names the draft header table; its Columns inherits all SboDocumentColumns entries unchanged.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboDocumentDraftTable
	{
		public const string NAME = "ODRF";
		public class Columns : SboDocumentColumns
		{
		}
	}
}
