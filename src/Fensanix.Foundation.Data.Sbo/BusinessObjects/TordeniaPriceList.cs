/*
 * Adds five user-defined fields to the price list business object. Each property reads and writes
 * a U_TORDENIA_ column through the base indexer, and each attribute gives that column's
 * definition: name, description, type and size. The three text fields come back through
 * Convert.ToString with the invariant culture, so a null column value reads as an empty string.
 * The two Y/N flags are mapped to bool in both directions.
 */
using System;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System.Globalization;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects {
    public class TordeniaPriceList : SboPriceList {
        [CLSCompliant(false)]
        protected internal TordeniaPriceList(IPriceLists priceLists)
            : base(priceLists) {

        }

        [SboColumnDefinition("U_TORDENIA_UOM2PRICEUDF", "UOM2 Item Price UDF", SboFieldType.Alpha, 20)]
        public string Uom2PriceUDF {
            get { return Convert.ToString(this["U_TORDENIA_UOM2PRICEUDF"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_UOM2PRICEUDF"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_UOM2PRUD_UDF", "UOM2 Item Price update date UDF", SboFieldType.Alpha, 20)]
        public string Uom2PrudUDF {
            get { return Convert.ToString(this["U_TORDENIA_UOM2PRUD_UDF"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_UOM2PRUD_UDF"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_SALDOC_VIS", "Visible in Sales Line Detail Form", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(Convertors.SboBooleanConvertor))]
        public bool SalesDocVisible {
            // Only the exact string "Y" gives true, so null, "y" or any other value reads as
            // false.
            get { return "Y".Equals(this["U_TORDENIA_SALDOC_VIS"]) ? true : false; }
            // Writes "Y" or "N", the same form as the column's DefaultValue of "N".
            set { this["U_TORDENIA_SALDOC_VIS"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_SALDOC_DEF", "Default in Sales Line Detail Form", SboFieldType.Alpha, 1, DefaultValue = "N", SboBOColumnConverterType = typeof(Convertors.SboBooleanConvertor))]
        public bool SalesDocDefault
        {
            get { return "Y".Equals(this["U_TORDENIA_SALDOC_DEF"]) ? true : false; }
            set { this["U_TORDENIA_SALDOC_DEF"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_VALIDFROM_UDF", "Pricelist valid from UDF", SboFieldType.Alpha, 20)]
        public string ValidFromUDF {
            get { return Convert.ToString(this["U_TORDENIA_VALIDFROM_UDF"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_VALIDFROM_UDF"] = value; }
        }

        [SboColumnDefinition("U_TORDENIA_VALIDTILL_UDF", "Pricelist valid till UDF", SboFieldType.Alpha, 20)]
        public string ValidTillUDF {
            get { return Convert.ToString(this["U_TORDENIA_VALIDTILL_UDF"], CultureInfo.InvariantCulture); }
            set { this["U_TORDENIA_VALIDTILL_UDF"] = value; }
        }
    }
}
