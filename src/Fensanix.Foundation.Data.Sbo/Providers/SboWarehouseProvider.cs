/*
 * Binds the generic warehouse provider to the SboWarehouse wrapper. ConvertSboObjectToBO turns a
 * raw COM warehouse object into that wrapper.
 */
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using SAPbobsCOM;
using Reflection = System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
	public class SboWarehouseProvider: SboWarehouseProvider<SboWarehouse>
	{
		#region Constructors
		public SboWarehouseProvider() : base()
		{}

		/// <summary>
		/// The given connection is assigned to Connection after the base constructor runs.
		/// </summary>
		public SboWarehouseProvider(SboConnection conn): base()
		{
			Connection = conn;
		}
		#endregion

		#region Methods
		#region Overrides
		/// <summary>
		/// Null gives null, and any object that does not implement IWarehouses is rejected before
		/// the cast.
		/// </summary>
		protected override SboWarehouse ConvertSboObjectToBO(object obj)
		{
			if (obj == null) return null;

			Validate.IsNotNull(obj, "SboObject");
			Validate.IsOfType(obj, "SboObject", typeof(IWarehouses));

			return new SboWarehouse((IWarehouses)obj);
		}

		#endregion
		#region Fields
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		#endregion
		#endregion
	}
}
