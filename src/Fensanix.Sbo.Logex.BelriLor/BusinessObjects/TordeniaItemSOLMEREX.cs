/*
 * Extends the SAP item wrapper with two user fields, read and written through the base indexer: a
 * parcel-shipping flag stored as Y or N, and a one-character rotation code that defaults to B.
 */
namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
    using SAPbobsCOM;
    using System;

    /// <summary>
    /// Item entity.
    /// </summary>
    public class TordeniaItemSOLMEREX : SboItem
    {
        /// <summary>
        /// Wraps an existing SAP item object and can only be created from this assembly or from
        /// derived types.
        /// </summary>
        [CLSCompliant(false)]
        protected internal TordeniaItemSOLMEREX(IItems item)
            : base(item)
        {
        }

        [SboColumnDefinition(
            "U_TORDENIA_SOLMEREX_AOPA",
            "Expédition en colis",
            SboFieldType.Alpha,
            1,
            DefaultValue = "N",
            SboBOColumnConverterType = typeof(SboBooleanConvertor),
            IsMandatory = true
            )]
        public bool AllowedOnParcel
        {
            get
            {
                // Only an exact "Y" reads as true; "N", null, an empty value or a lowercase "y"
                // all read as false.
                return ("Y".Equals(this["U_TORDENIA_SOLMEREX_AOPA"]) ? true : false);
            }
            set
            {
                // Writes the same Y/N form the getter checks, so a set followed by a get returns
                // the assigned bool.
                this["U_TORDENIA_SOLMEREX_AOPA"] = (value ? "Y" : "N");
            }
        }

        [SboColumnDefinition(
            "U_TORDENIA_SOLMEREX_ROTC",
            "Rotation",
            SboFieldType.Alpha,
            1,
            DefaultValue = "B",
            SboBOColumnConverterType = typeof(TordeniaRotabilityConvertor)
            )]
        public string RotabilityCode
        {
            get
            {
                return Convert.ToString(this["U_TORDENIA_SOLMEREX_ROTC"]);
            }
            set
            {
                // The value is stored unchanged with no mapping; the getter reads it back through
                // Convert.ToString.
                this["U_TORDENIA_SOLMEREX_ROTC"] = value;
            }
        }
    }
}
