/*
 * Finds the document series for a new document by querying the Velsario document-series table with
 * the object type and the first item code. The setup program stores it as an extension under
 * IDs.ExtCode. It runs on the Connection of its SboProvider base, which the parameterless
 * constructor leaves unset until assigned.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.DocumentSeriesController;

namespace Fensanix.Sbo.Logex.Velsario.Generators.DocumentSeriesController
{
    public class VelsarioDocumentSeriesController : SboProvider, IDocumentSeriesController
    {
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        public static class IDs
        {
            public const string ExtCode = "DSCTRLSF";
        }


        public VelsarioDocumentSeriesController()
        {
        }

        public VelsarioDocumentSeriesController(SboConnection conn)
        {
            Connection = conn;
        }

		/// <summary>
		/// Reads U_Series from the recordset's current row and maps both null and 0 to null, so
		/// callers get only a real series. For example, U_Series 0 gives null and U_Series 14 gives
		/// 14.
		/// </summary>
		public int? GetDocumentSeries(TordeniaDictionary<string, TordeniaParameterValue> parameters, string objectType, string firstItemCode)
		{
            int? res = null;

            string sql = SboCommands.GetDocumentSeriesSFAndItemTableOnObjectCodeAndItemCode(objectType, firstItemCode);

			using(ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, this.Connection))
            {
                if (rs.FieldCount > 0)
                {
                    res = rs.GetTypedValue<int?>("U_Series");
                }
            }

            if (!res.HasValue || res.Value == 0)
                return null;
            else
                return res;
		}
	}
}
