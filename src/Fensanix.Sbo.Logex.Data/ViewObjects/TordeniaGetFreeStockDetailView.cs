/*
 * Adds the storage location, the Tordenia warehouse, a sequence and the pick-location flag of the
 * current row to the logistic-unit free stock view it extends.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Free stock per storage location and logistic unit.
    /// </summary>
    public class TordeniaGetFreeStockDetailView : TordeniaGetFreeStockLUIDView
    {
        public TordeniaGetFreeStockDetailView() : base()
        {
        }

        public string StorageLocation
        {
            // The property name differs from the column it reads, StorLocCode;
            // TordeniaWarehouseCode likewise reads TordeniaWhsCode.
            get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
        }

        public string TordeniaWarehouseCode
        {
            get { return Convert.ToString(this["TordeniaWhsCode"], CultureInfo.InvariantCulture); }
        }

        public int Sequence
        {
            // Convert.ToInt32 throws if Sequence is DBNull.
            get { return Convert.ToInt32(this["Sequence"], CultureInfo.InvariantCulture); }
        }

        public bool IsPickLocation
        {
            // Only the exact string "Y" is true; any other value of IsPickLoc reads as false.
            get { return Convert.ToString(this["IsPickLoc"], CultureInfo.InvariantCulture) == "Y"; }
        }
    }
}
