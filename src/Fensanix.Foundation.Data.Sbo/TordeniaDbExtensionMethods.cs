namespace Fensanix.Foundation.Data.Sbo
{
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// Contains extension methods for base classes that are not part of the FCL (Framework Class Libraries) or MAI (Managed Addon Integration)
    /// </summary>
    public static class TordeniaDbExtensionMethods
    {
        /// <summary>
        /// Loads all rows of the reader into a new table. A constraint violation stops the load and
        /// returns the table as filled so far, without throwing.
        /// </summary>
        public static DataTable ExecuteDataTable(this System.Data.Common.DbCommand dbCmd)
        {
            var dataTable = new DataTable();
            using (var drCompleteData = dbCmd.ExecuteReader())
            {
                try
                {
                    dataTable.Load(drCompleteData);
                }
                catch (ConstraintException)
                {
                    // constraints are not handled at all.
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Validate.HasOnlyOneRecord on the recordset: throws unless it holds exactly one row.
        /// </summary>
        public static void HasOnlyOneRecord(this BusinessObjects.ISboRecordset recordset, string parameterName)
        {
            Validate.HasOnlyOneRecord(recordset, parameterName);
        }

        /// <summary>
        /// SboRecordsetHelper.ConvertRecordsetToDataSet on the recordset.
        /// </summary>
        public static DataSet ConvertRecordsetToDataSet(this BusinessObjects.ISboRecordset recordset, Fensanix.Foundation.Diagnostics.ILog log)
        {
            return Utilities.SboRecordsetHelper.ConvertRecordsetToDataSet(log, recordset);
        }
    }
}
