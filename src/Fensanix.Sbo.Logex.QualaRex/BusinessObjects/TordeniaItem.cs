/*
 * Extends the library item with one user field flag, shown as a bool over a Y/N string.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.QualaRex.BusinessObjects
{
    public class TordeniaItem : SboItem
    {
        [CLSCompliant(false)]
        protected internal TordeniaItem(IItems item)
            : base(item)
        {
        }

        /// <summary>
        /// Setup reads this attribute to create the field, so the name must stay equal to
        /// TordeniaItemTable.Columns.AskDiversion.NAME.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RS_ASK_DIVERSION", "Ask diversion", SboFieldType.Alpha, 1, SboFieldSubType.None,
            IsMandatory = true, DefaultValue = "N", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool AskDiversion
        {
            // Any stored value other than exactly "Y", including null or "y", reads as false.
            get { return "Y".Equals(this["U_TORDENIA_RS_ASK_DIVERSION"]); }
            set { this["U_TORDENIA_RS_ASK_DIVERSION"] = value ? "Y" : "N"; }
        }
    }
}
