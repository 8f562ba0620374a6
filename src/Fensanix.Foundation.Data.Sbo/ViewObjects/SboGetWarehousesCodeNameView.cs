/*
 * Reads the code and name of each warehouse row from a recordset, one typed property per column.
 * The column keys are constants of SboGetWarehousesCodeNameViewDefinition, whose NAME the class
 * attribute also takes.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects.Definitions.Views;

namespace Fensanix.Foundation.Data.Sbo.ViewObjects
{
    /// <summary>
    /// Code and name of the warehouses (OWHS).
    /// </summary>
    [SboTableDefinition(SboGetWarehousesCodeNameViewDefinition.NAME)]
    public class SboGetWarehousesCodeNameView
        : SboRecordsetWrapper
    {
        public SboGetWarehousesCodeNameView() { }

        public string Code
        {
            // Convert.ToString turns a null value from the indexer into an empty string instead of
            // null.
            get { return Convert.ToString(this[SboGetWarehousesCodeNameViewDefinition.Columns.Code.NAME], CultureInfo.InvariantCulture); }
        }

        public string Name
        {
            get { return Convert.ToString(this[SboGetWarehousesCodeNameViewDefinition.Columns.Name.NAME], CultureInfo.InvariantCulture); }
        }
    }
}
