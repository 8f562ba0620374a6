/*
 * Names the payment terms table. Its GroupNum has the same SQL name as the document header column
 * GroupNum.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboPaymentTermsTypeTable
	{
		public const string NAME = "OCTG";

		public class Columns
		{
			public class GroupNum
			{
				public const string NAME = "GroupNum";
			}

			public class PymntGroup
			{
				public const string NAME = "PymntGroup";
			}
		}
	}
}
