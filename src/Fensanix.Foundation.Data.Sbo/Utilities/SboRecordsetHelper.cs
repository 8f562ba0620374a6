using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using SAPbobsCOM;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Resources;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using System.ComponentModel;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    /// <summary>
    /// A helper class that executes all the queries needed by Fensanix
    /// </summary>
    public static partial class SboRecordsetHelper
    {
        /// <summary>
        /// Runs before the first use of any SboRecordsetHelper or SboRecordsetHelperCommon member.
        /// </summary>
        static SboRecordsetHelper()
        {
            SboRecordsetHelperCommon.s_SboRunQueryMethod = RunQuery;
            SboRecordsetHelperCommon.s_SboCopyRecordsetMethod = SboCopyRecordset;
        }

        private static DataSet SboCopyRecordset(ILog log, ISboRecordset sboRs)
        {
            DataSet ds = new DataSet();
            // EnforceConstraints is off, so constraint rules are not checked when rows are added.
            // The invariant locale keeps the DataSet's formatting independent of the current
            // culture.
            ds.EnforceConstraints = false; //we don't validate chechConstrains in the DataSet. This is a throw away DataSet. The application logic must do the validation if needed.
            ds.Locale = System.Globalization.CultureInfo.InvariantCulture;
            // Throws unless sboRs is an SboRecordset, so the cast below is never null.
            Validate.IsOfType(sboRs, "sboRs", typeof(SboRecordset));
            DataTable dt = ds.Tables.Add("Recordset");
            SboRecordset rsSource = sboRs as SboRecordset;
            int numberOfColumns = rsSource.FieldCount;

            for (int i = 0; i < numberOfColumns; i++)
            {
                Field currentField = rsSource.Fields.Item(i);
                string curremtColumnName = currentField.Name;
                //Here we check if the query returns the _IsNull special columns
                if (SboRecordsetHelper.IsColumnThatChecksNullValue(curremtColumnName))
                {
                    string normalColumnName = SboRecordsetHelper.GetColumnNameFromSpecialColumnName(curremtColumnName);
                    DataColumn normalColumn = dt.Columns[normalColumnName];
                    if (normalColumn != null)
                    {
                        log.DebugFormat("Column '{0}' found for special column '{1}'. The column '{0}' is set that it allow to be DBNull.", normalColumnName, curremtColumnName);
                        normalColumn.AllowDBNull = true;
                    }
                    else
                        log.WarnFormat("No column '{0}' found for the special column '{1}'. " +
                            "The special columns must always be after the normal column in a SELECT statement. " +
                            "This means that the '{0}' is not marked as AllowedDBNull because it can not be found.", normalColumnName, curremtColumnName);
                }
                else
                {
                    // Columns are typed from the SBO field type, so values must be convertible to
                    // that type when rows are added.
                    DataColumn currentDataColumn = dt.Columns.Add(curremtColumnName, ConvertSboFieldTypeToType(currentField.Type));
                    currentDataColumn.AllowDBNull = false;//the default is that we don't allow null values. Also we cannot set allow DBnull for special columns.
                    log.DebugFormat("Column with name '{0}' added to the dataSet. By default DBNull values are not allowed for this column.", curremtColumnName);
                }
            }

            //load the records from the Recordset into the dataSet
            while (!rsSource.EoF)
            {
                object[] values = new object[dt.Columns.Count];
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    DataColumn currentDc = dt.Columns[i];
                    // Null is turned into DBNull only for columns flagged by an "_IsNull" partner.
                    // For other columns a null value goes in as it is.
                    if (currentDc.AllowDBNull)
                    {
                        object val;
                        val = rsSource[currentDc.ColumnName];
                        if (val == null)
                        {
                            values[i] = DBNull.Value;
                        }
                        else
                        {
                            values[i] = val;
                        }
                    }
                    else
                    {
                        values[i] = rsSource[currentDc.ColumnName];
                    }
                }
                // Each row is added through the column list of dt, so the "_IsNull" fields are
                // never copied into it.
                dt.Rows.Add(values);
                // Reads forward to the end. The source recordset is left at EoF afterwards.
                rsSource.MoveNext();
            }

            //mark all columns that AllowDBNull. because we don't run any queries from here, there is now use setting it to non null.
            //The dataSet is used as a source for datatable.
            foreach (DataColumn dc in dt.Columns)
            {
                // The NOT NULL rule applies only while loading. Afterwards every column accepts
                // DBNull and can be edited.
                dc.AllowDBNull = true;
                dc.AutoIncrement = false;
                dc.ReadOnly = false;
            }

            return ds;
        }

    }
}
