namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Table that contains payment terms.
	/// </summary>
	public class SboPaymentTermsTypeTable
	{
		/// <summary>
		/// Payment terms table. Document headers refer to its rows through their own GroupNum
		/// column.
		/// </summary>
		public const string NAME = "OCTG";

		/// <summary>
		/// Constructor.
		/// </summary>
		public SboPaymentTermsTypeTable()
		{
		}

		/// <summary>
		/// Columns contained by the table.
		/// </summary>
		public class Columns
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			public Columns()
			{
			}

			/// <summary>
			/// Group number.
			/// </summary>
			public class GroupNum
			{
				/// <summary>
				/// Key of a payment terms row. It is referenced by GroupNum on OINV, OPCH, ORIN and
				/// ORPC.
				/// </summary>
				public const string NAME = "GroupNum";
			}

			/// <summary>
			/// Payment group name.
			/// </summary>
			public class PymntGroup
			{
				/// <summary>
				/// Readable name of the payment terms, shown in place of the number.
				/// </summary>
				public const string NAME = "PymntGroup";
			}
		}
	}
}
