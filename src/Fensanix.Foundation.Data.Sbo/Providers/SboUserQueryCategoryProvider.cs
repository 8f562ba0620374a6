/*
 * Binds the generic query-category provider to the SboUserQueryCategory wrapper.
 * ConvertSboObjectToBO turns a raw COM query-category object into that wrapper.
 */
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class SboUserQueryCategoryProvider: SboUserQueryCategoryProvider<SboUserQueryCategory>
	{
		#region Constructors
		public SboUserQueryCategoryProvider() : base()
		{}

		/// <summary>
		/// The given connection is assigned to Connection after the base constructor runs.
		/// </summary>
		public SboUserQueryCategoryProvider(SboConnection conn): base()
		{
			Connection = conn;
		}
		#endregion

		#region Methods
		#region Overrides
		/// <summary>
		/// Null gives null, and any object that does not implement IQueryCategories is rejected
		/// before the cast.
		/// </summary>
		protected override SboUserQueryCategory ConvertSboObjectToBO(object obj)
		{
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(IQueryCategories));

			return new SboUserQueryCategory((IQueryCategories)obj);
		}

		#endregion
		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#endregion
	}
}
