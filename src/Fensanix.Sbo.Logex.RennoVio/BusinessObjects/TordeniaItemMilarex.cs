/*
 * Item business object that exposes the live loading type user field as a string property on top
 * of SboItem.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables;
using SAPbobsCOM;
using System;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects
{
    public class TordeniaItemMilarex : SboItem
    {
        [CLSCompliant(false)]
        protected internal TordeniaItemMilarex(IItems item) : base(item)
        {
        }

        /// <summary>
        /// The attribute repeats the values of the TordeniaItemTableMilarex constants as literals,
        /// so the two must change together.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_KF_LLTY", "Live loading type", SboFieldType.Alpha, 50, SboFieldSubType.None, LinkedTable = "@TORDENIA_KF_LLTY")]
        public string ShipmentDestination
        {
            // Convert.ToString turns a null or DBNull cell into an empty string, so an unset field
            // reads back as "".
            get { return Convert.ToString(this[TordeniaItemTableMilarex.Columns.LiveLoadingType.NAME]); }
            set { this[TordeniaItemTableMilarex.Columns.LiveLoadingType.NAME] = value; }
        }
    }
}
