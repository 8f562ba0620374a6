/*
 * Binds a form grid item to its SboGrid control and, when a data table id is given, to that form
 * data table; otherwise SboDataTable stays null.
 */
namespace Fensanix.Foundation.SboGui.Controls.Grid
{
    using Fensanix.Foundation.SboGui.Data;
    using Fensanix.Foundation.Reflection;

    public class FormGrid : FormItem
    {
        public SboGrid SboGrid;
        public SboDataTable SboDataTable;

        public FormGrid(SboForm form, string gridId, string dataTableId)
            : base(gridId)
        {
            this.DataTableId = dataTableId;
            SboGrid = form.Controls.Get<SboGrid>(ItemId);

            if (!string.IsNullOrEmpty(this.DataTableId))
            {
                SboDataTable = form.DataTables.Get(DataTableId);
            }
        }

        public string DataTableId { get; }
    }
}
