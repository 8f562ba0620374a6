/*
 * Exposes the row describing the next item on a pick list. It covers the item and its quantities,
 * the stock to pick from (batch, storage location, SSCC and keys), the pick list line and its due
 * date, and destination and route data. Each property converts its column on every read. Nullable
 * keys and the best-before date use explicit null checks, so a missing value stays null. Plain
 * Convert calls turn null into an empty string, 0 or DateTime.MinValue.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetNextItemOnPickListView : SboRecordsetWrapper
	{
	    public TordeniaGetNextItemOnPickListView() : base()
		{
 
		}

        public string ItemCode
        {
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public double QuantityPicked
        {
            // A null QuantityPicked reads as 0, the same as nothing picked, and Quantity below
            // behaves the same way.
            get { return Convert.ToDouble(this["QuantityPicked"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
        }

        public double? QuantityUom2
        {
            // Both second-unit quantities go through Convertor.ConvertToDoubleNullable, whose
            // nullable result allows an absent value instead of 0.
            get { return Convertor.ConvertToDoubleNullable(this["QuantityUom2"]); }
        }

        public double? QuantityPickedUom2
        {
            get { return Convertor.ConvertToDoubleNullable(this["QuantityPickedUom2"]); }
        }

        public string BatchNumber
        {
            get
            {
                object value = this["BatchNumber"];
                // A null column is returned as null, so a line with no batch differs from one with
                // a blank batch number.
                return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

	    public string StorageLocation
	    {
            // The property name differs from its column, which is StorLocCode.
            get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
	    }

        public DateTime? BestBeforeDate
	    {
	        get
	        {
                object value = this["BestBeforeDate"];
                return value == null ? (DateTime?)null : Convert.ToDateTime(value, CultureInfo.InvariantCulture); 
	        }
	    }

        public string QualityStatusCode
        {
            get { return GetTypedValue<string>("QualityStatusCode"); }
        }

        public string SSCC
        {
            // SSCC is read with Convert.ToString, so a null column gives an empty string rather
            // than null, and MasterSSCC below does the same.
            get { return Convert.ToString(this["SSCC"], CultureInfo.InvariantCulture); }
        }

        public int? LogisticUnitIdentKey
        {
            get
            {
                // The null guard keeps a missing key as null, where Convert.ToInt32 alone would
                // give 0, and ItemTransactionalInfoKey and MasterLUID follow the same pattern.
                object value = this["LogisticUnitIdentKey"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }

        public int? ItemTransactionalInfoKey
        {
            get
            {
                object value = this["ItemTransactionalInfoKey"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture); 
            }
        }

        public int PickListLineID
        {
            // This key is non-nullable, so a null column reads as 0.
            get { return Convert.ToInt32(this["PickListLineID"], CultureInfo.InvariantCulture); }
        }

        public DateTime PickListDueDate
        {
            // Unlike BestBeforeDate, this date is non-nullable, so a null due date reads as
            // DateTime.MinValue.
            get { return Convert.ToDateTime(this["PickListDueDate"], CultureInfo.InvariantCulture); }
        }

        public int Sequence
        {
            get { return GetTypedValue<int>("Sequence"); }
        }

        public string Uom
        {
            get { return GetTypedValue<string>("Uom"); }
        }

        public string Uom2
        {
            get { return GetTypedValue<string>("Uom2"); }
        }

        public double QuantityPerUom
        {
            get { return GetTypedValue<double>("QuantityPerUom"); }
        }

        public string ItemBarcode
        {
            get { return GetTypedValue<string>("ItemBarcode"); }
        }

        public string ItemDescription
        {
            get { return GetTypedValue<string>("ItemDescription"); }
        }

        public string CustomItemDescription
        {
            get { return GetTypedValue<string>("CustomItemDescription"); }
        }

        public string InventoryUom
        {
            get { return GetTypedValue<string>("InventoryUom"); }
        }

        public string CustomerCode
        {
            get { return GetTypedValue<string>("CustomerCode"); }
        }

        public int DocEntry
        {
            get { return GetTypedValue<int>("DocEntry"); }
        }

        public string ShipToAddress
        {
            get { return GetTypedValue<string>("ShipToAddress"); }
        }

        public string MoveToWarehouse
        {
            get { return GetTypedValue<string>("MoveToWarehouse"); }
        }

        public int? RouteKey
        {
            get { return GetTypedValue<int?>("RouteKey"); }
        }

        public string DestinationStorLocCode
        {
            get { return GetTypedValue<string>("DestinationStorLocCode"); }
        }

        public bool IsLogisticCarrier
        {
            // This flag is read as a bool through GetTypedValue instead of being compared to "Y",
            // as TordeniaActiveStorageLocationsView does.
            get { return GetTypedValue<bool>("IsLogisticCarrier"); }
        }

        public string MasterSSCC
        {
            get { return Convert.ToString(this["MasterSSCC"], CultureInfo.InvariantCulture); }
        }

        public int? MasterLUID
        {
            get
            {
                object value = this["MasterLUID"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }

        public string PickListType
        {
            get { return Convert.ToString(this["PickListType"], CultureInfo.InvariantCulture); }
        }

        public string PickListTypeDescription
        {
            get { return Convert.ToString(this["PickListTypeDescription"], CultureInfo.InvariantCulture); }
        }
    }
}
