/*
 * Counts rows in a data set's first table, returning zero for a null or table-less set.
 */
using System.Data;

namespace Fensanix.Foundation.Utilities
{
    public static class DataSetHelper
    {
        public static int GetNumberOfRows(DataSet ds)
        {
            if (ds != null && ds.Tables.Count > 0)
                return ds.Tables[0].Rows.Count;
        
            return 0;
        }
    }
}
