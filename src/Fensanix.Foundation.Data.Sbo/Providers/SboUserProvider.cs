/*
 * Binds the generic user provider to the SboUser wrapper. ConvertSboObjectToBO turns a raw COM
 * user object into an SboUser.
 */
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class SboUserProvider: SboUserProvider<SboUser>
	{
		#region Constructors
		public SboUserProvider() : base()
		{}

		/// <summary>
		/// The given connection is assigned to Connection after the base constructor runs.
		/// </summary>
		public SboUserProvider(SboConnection conn): base()
		{
			Connection = conn;
		}
		#endregion

		#region Methods
		#region Overrides
		/// <summary>
		/// Null gives null, and any object that does not implement IUsers is rejected before the
		/// cast.
		/// </summary>
		protected override SboUser ConvertSboObjectToBO(object obj)
		{
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(IUsers));

			return new SboUser((IUsers)obj);
		}

		#endregion
		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#endregion
	}
}
