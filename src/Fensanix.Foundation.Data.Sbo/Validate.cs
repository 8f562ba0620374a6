/*
 * Adds recordset checks to the base Validate guards: each method first hands the recordset to
 * IsNotNull, then throws a FensanixException built by FensanixErrors, with this class's logger,
 * when RecordCount is wrong.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System.Reflection;

namespace Fensanix.Foundation.Data.Sbo
{
	public class Validate : Foundation.Validate
	{
		#region Variables

		private static ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Methods

		/// <summary>
		/// checks recordsets for records
		/// </summary>
		/// <param name="recordsetToCheck"></param>
		public static void HasRecords(ISboRecordset recordsetToCheck, string parameterName)
		{
			IsNotNull(recordsetToCheck, "recordsetToCheck");
			// A count of 0 fails and 1 or more passes; the error names parameterName, while the
			// null check passes the fixed name recordsetToCheck.
			if (recordsetToCheck.RecordCount < 1) throw new FensanixException(FensanixErrors.NoRecordsInRecordset(s_log, parameterName));
		}

		/// <summary>
		/// checks if the records in the set is only one
		/// </summary>
		/// <param name="recordsetToCheck"></param>
        public static void HasOnlyOneRecord(ISboRecordset recordsetToCheck, string parameterName)
		{
			IsNotNull(recordsetToCheck, "recordsetToCheck");
			// Both 0 and 2 or more records fail here, unlike HasRecords.
			if (recordsetToCheck.RecordCount != 1) throw new FensanixException(FensanixErrors.NumberOfRecordsInRecordsetIsNotOne(s_log, parameterName));
		}

		#endregion
	}
}
