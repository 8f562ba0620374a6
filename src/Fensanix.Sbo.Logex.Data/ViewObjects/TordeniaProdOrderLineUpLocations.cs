/*
 * Exposes one row of items lined up on production order locations as typed properties. The column
 * names come from the NAME constants of TordeniaProdOrderLineUpLocationsDefinition, so renaming a
 * column there updates these reads as well.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Items lined up on a production order's locations (the columns the production overview shows).
    /// </summary>
    public class TordeniaProdOrderLineUpLocations : SboRecordsetWrapper
    {
        public TordeniaProdOrderLineUpLocations() : base()
        {
        }

        public string TankName
        {
            get { return Convert.ToString(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.TankName.NAME], CultureInfo.InvariantCulture); }
        }

        public string ItemCode
        {
            // Text columns use Convert.ToString, which returns an empty string rather than null
            // for a null or DBNull value.
            get { return Convert.ToString(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.ItemCode.NAME], CultureInfo.InvariantCulture); }
        }

        public string ItemDescr
        {
            get { return Convert.ToString(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.ItemDescr.NAME], CultureInfo.InvariantCulture); }
        }

        public string Batch
        {
            get { return Convert.ToString(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.Batch.NAME], CultureInfo.InvariantCulture); }
        }

        public double Qty
        {
            get { return Convert.ToDouble(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.Qty.NAME], CultureInfo.InvariantCulture); }
        }

        public string ProdLine
        {
            get { return Convert.ToString(this[TordeniaProdOrderLineUpLocationsDefinition.Columns.ProdLine.NAME], CultureInfo.InvariantCulture); }
        }
    }
}
