/*
 * Looks up a matrix control and, when a data-table id is given, a data table on the same form.
 * BindColumnsToDataTable then binds matrix columns to that table. With a null or empty table id,
 * SboDataTable stays null and binding does nothing.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.SboGui.Data;

namespace Fensanix.Foundation.SboGui.Controls.Matrix
{
    public class FormMatrix : FormItem
    {

        public SboMatrix SboMatrix;
        public SboDataTable SboDataTable;

        public FormMatrix(SboForm form, string matrixId, string dataTableId)
            : base(matrixId)
        {
            DataTableId = dataTableId;
            SboMatrix = form.Controls.Get<SboMatrix>(ItemId);
            if (!string.IsNullOrEmpty(DataTableId))
            {
                SboDataTable = form.DataTables.Get(DataTableId);
            }
        }

        public string DataTableId { get; }

        public virtual void BindColumnsToDataTable()
        {
            if (SboDataTable != null)
            {
                int columnCounter = SboMatrix.Columns.Count;
                for (int i = 0; i < columnCounter; i++)
                {
                    SboMatrixColumn column = SboMatrix.Columns[i];
                    if (!string.IsNullOrEmpty(column.GetDataBindColumnName()))
                    {
                        // Only columns that report a data-bind column name are bound. The same
                        // name is used for both arguments, so the data-table column must carry
                        // that name.
                        SboDataTable.BindColumn(column.GetDataBindColumnName(), column.GetDataBindColumnName());
                    }
                }
            }
        }
    }
}
