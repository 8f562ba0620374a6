/*
 * Adds user fields to a sales invoice line: two quantities held as memo text, a Y/N flag exposed
 * as a bool, and a shipping quality option code. The text getters pass the raw column value
 * through SboHelper.GetValueCanBeNull. Every setter writes its value into the same column
 * unchanged.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    public class TordeniaSalesInvoiceLine : SboSalesInvoiceLine
    {
        #region User fields

        [SboColumnDefinition("U_TORDENIA_QUAN", "Tordenia quantity", SboFieldType.Memo)]
        public string TordeniaQuantity
        {
            get
            {
                return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_QUAN"]);
            }
            set
            {
                this["U_TORDENIA_QUAN"] = value;
            }
        }

        /// <summary>
        /// Quantity in the second unit of measure, stored as memo text like TordeniaQuantity.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_PQY2", "Tordenia quantity uom2", SboFieldType.Memo)]
        public string TordeniaQuantityUOM2
        {
            get
            {
                return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_PQY2"]);
            }
            set
            {
                this["U_TORDENIA_PQY2"] = value;
            }
        }

        [SboColumnDefinition("U_TORDENIA_AMBA", "Allow multiple batches", SboFieldType.Alpha, 1, DefaultValue = "Y",
            SboBOColumnConverterType = typeof (SboBooleanConvertor))]
        public bool AllowMultipleBatches
        {
            // An exact "Y" reads as true, and null or any other text reads as false. Writing false
            // stores "N", so a round trip of false gives "N" rather than an empty value.
            get { return "Y".Equals(this["U_TORDENIA_AMBA"]) ? true : false; }
            set { this["U_TORDENIA_AMBA"] = value ? "Y" : "N"; }
        }

        [SboColumnDefinition("U_TORDENIA_SQOP", "Shipping quality option", SboFieldType.Alpha, 50,
            LinkedTable = "@TORDENIA_SQOP")]
        public string ShippingQualityOption
        {
            get
            {
                return SboHelper.GetValueCanBeNull((string)this["U_TORDENIA_SQOP"]);
            }
            set
            {
                this["U_TORDENIA_SQOP"] = value;
            }
        }

        #endregion
    }
}
