/*
 * Presents one recordset row as read-only typed properties covering an item, its stock
 * identifiers, pick list line, move and sales document references, and destination warehouse data.
 * Nothing is cached, so each getter converts its column on every read. Three reading styles are
 * mixed here. Plain Convert calls turn a null column into an empty string, 0 or DateTime.MinValue.
 * Explicit null checks keep a missing value as null. GetTypedValue leaves null handling to the
 * base class.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
	public class TordeniaGetAddSalesDeliveryNoteView : SboRecordsetWrapper
	{
	    public TordeniaGetAddSalesDeliveryNoteView() : base()
		{
 
		}

	    public string ItemCode
	    {
	        get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
	    }

	    public string ItemDescription
	    {
	        get { return Convert.ToString(this["ItemDescription"], CultureInfo.InvariantCulture); }
	    }

	    public string SalesItemItemDescription
	    {
	        get { return Convert.ToString(this["SalesItemItemDescription"], CultureInfo.InvariantCulture); }
	    }

	    public string SalesItemUom
	    {
	        get { return Convert.ToString(this["SalesItemUom"], CultureInfo.InvariantCulture); }
	    }

	    public string QualityStatusCode
	    {
	        get { return Convert.ToString(this["QualityStatusCode"], CultureInfo.InvariantCulture); }
	    }

	    public double Quantity
	    {
	        get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
	    }

	    public double? QuantityUom2
	    {
            // The nullable result type leaves room for an absent second-unit quantity, unlike
            // Quantity, where a null column reads as 0.
            get { return Convertor.ConvertToDoubleNullable(this["QuantityUom2"]); }
	    }

        public double QuantityPerUom
        {
            get { return GetTypedValue<double>("QuantityPerUom"); }
        }

	    public string Uom
	    {
            get { return GetTypedValue<string>("Uom"); }
	    }

	    public int? ItriKey
	    {
	        get { return GetTypedValue<int?>("ItriKey"); }
	    }

	    public string BatchNumber1
	    {
            get 
            { 
                // A null column is passed on as null rather than through Convert.ToString, which
                // would return an empty string, so callers can tell a missing batch number from a
                // blank one.
                object value = this["BatchNumber1"]; 
                return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture); 
            }
	    }

        public string BatchNumber2
        {
            get { return GetTypedValue<string>("BatchNumber2"); }
        }

        public DateTime? BestBeforeDate
        {
            get 
            { 
                // Without this check, Convert.ToDateTime would turn a null column into
                // DateTime.MinValue instead of null.
                object value = this["BestBeforeDate"];
                return value == null ? (DateTime?)null :Convert.ToDateTime(value, CultureInfo.InvariantCulture); 
            }
        }

        public int? LogUnitIdentKey
        {
            get { return GetTypedValue<int?>("LogUnitIdentKey"); }
        }

        public int? MasterLUID
        {
            get { return GetTypedValue<int?>("MasterLUID"); }
        }

	    public string StorLocCode
	    {
	        get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
	    }

        public int? SalesDeliveryNoteLineDocEntry
        {
            get
            {
                // This uses the same null guard as BatchNumber1, because Convert.ToInt32 alone
                // would turn a null column into 0, which would look like a real document entry.
                object value = this["SalesDeliveryNoteLineDocEntry"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }

        public int? SalesDeliveryNoteLineLineNum
        {
            get
            {
                object value = this["SalesDeliveryNoteLineLineNum"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }

        public string SboWhsCode
        {
            get { return Convert.ToString(this["SboWhsCode"], CultureInfo.InvariantCulture); }
        }

        public int PickListLineDocEntry
	    {
            // This property is not nullable, unlike PickListLineLineNum below, so a null column
            // reads as 0 here, while a non-numeric string throws FormatException.
            get { return Convert.ToInt32(this["PickListLineDocEntry"], CultureInfo.InvariantCulture); }
	    }

        public int? PickListLineLineNum
        {
            get
            {
                object value = this["PickListLineLineNum"];
                return value == null ? (int?)null : Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
        }

        public int? MoveDocEntry
        {
            // The move references and most sales document keys come through GetTypedValue as int?,
            // so their null handling follows the base class rather than the explicit checks above.
            get { return GetTypedValue<int?>("MoveDocEntry"); }
        }

        public int? MoveLineNum
        {
            get { return GetTypedValue<int?>("MoveLineNum"); }
        }

        public string SalesDocType
        {
            get { return Convert.ToString(this["SalesDocType"], CultureInfo.InvariantCulture); }
        }

        public int? SalesDocEntry
        {
            get { return GetTypedValue<int?>("SalesDocEntry"); }
        }

        public int? SalesDocLineNum
        {
            get { return GetTypedValue<int?>("SalesDocLineNum"); }
        }

        public double ComponentQuantity
        {
            get { return GetTypedValue<double>("ComponentQuantity"); }
        }

        public string SalesItemItemCode
        {
            get { return GetTypedValue<string>("SalesItemItemCode"); }
        }

        /// <summary>
        /// This is read as a non-nullable int, so what a null column gives depends on
        /// GetTypedValue.
        /// </summary>
        public int SalesItemLineNum
        {
            get { return GetTypedValue<int>("SalesItemLineNum"); }
        }

        public double SalesItemQuantity
        {
            get { return GetTypedValue<double>("SalesItemQuantity"); }
        }

        public SboItemTreeType? SalesItemTreeType       
        {
            get
            {
                // The column is read as a string, and a null string gives a null tree type.
                // Otherwise SboItemTreeTypeConvertor maps it, and the cast then throws if the
                // convertor returns anything other than an SboItemTreeType.
                string value = GetTypedValue<string>("SalesItemTreeType");
                if (value == null) return (SboItemTreeType?)null;
                return (SboItemTreeType)(new SboItemTreeTypeConvertor().ConvertColumnToBOProperty(value));
            }
        }

        public string CardCode
        {
            get { return Convert.ToString(this["CardCode"], CultureInfo.InvariantCulture); }
        }
        public string SalesDocTypeLogCar
        {
            get { return Convert.ToString(this["SalesDocTypeLogCar"], CultureInfo.InvariantCulture); }
        }

        public int? SalesDocEntryLogCar
        {
            get { return GetTypedValue<int?>("SalesDocEntryLogCar"); }
        }

        public string SalesItemSboWhsCode
        {
            get { return GetTypedValue<string>("SalesItemSboWhsCode"); }
        }

        /// <summary>
        /// DLPLKey is read as a plain int, unlike the int? keys around it.
        /// </summary>
        public int DLPLKey
        {
            get { return GetTypedValue<int>("DLPLKey"); }
        }

        public string MoveToWarehouse
        {
            get { return GetTypedValue<string>("MoveToWarehouse"); }
        }

        public string MoveToLocationCode
        {
            get { return GetTypedValue<string>("MoveToLocationCode"); }
        }

        public string MoveToSboWarehouse
        {
            get { return GetTypedValue<string>("MoveToSboWarehouse"); }
        }

        public double UnitPrice
        {
            get { return GetTypedValue<double>("UnitPrice"); }
        }
	}
}
