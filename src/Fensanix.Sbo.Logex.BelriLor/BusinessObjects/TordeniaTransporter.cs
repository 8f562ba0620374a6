/*
 * Defines the transporter master-data table @TORDENIA_SOLMEREX_TRANS as a plain class with the
 * built-in Code and Name columns and one Active user flag that defaults to Y.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.BelriLor.BusinessObjects
{
    /// <summary>
    /// Transporter BO
    /// </summary>
    [SboTableDefinition("@TORDENIA_SOLMEREX_TRANS", "Transporteurs", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_SOLMEREX_TRANS", "Transporteurs", CanCreateDefaultForm = true)]
    public class TordeniaTransporter
    {
        /// <summary>
        /// IsUserField = false marks Code as a built-in column of the user table rather than a U_
        /// field; Name below is declared the same way.
        /// </summary>
        [SboColumnDefinition(
        "Code",
        "Code",
        SboFieldType.Alpha,
        IsUserField = false
        )]
        [SboUserDefinedObjectField(true, true)]
        public String Code { get; set; }

        [SboColumnDefinition(
        "Name",
        "Name",
        SboFieldType.Alpha,
        IsUserField = false
        )]
        [SboUserDefinedObjectField(true, true)]
        public String Name { get; set; }

        /// <summary>
        /// Active is mandatory and defaults to Y, so new rows count as active until set otherwise;
        /// the bool passes through SboBooleanConvertor.
        /// </summary>
        [SboColumnDefinition(
                   "U_TORDENIA_SOLMEREX_ACTI",
                   "Active?",
                   SboFieldType.Alpha,
                   1,
                   SboBOColumnConverterType = typeof(SboBooleanConvertor),
                   IsMandatory = true,
                   DefaultValue = "Y"
                   )]
        [SboUserDefinedObjectField(true)]
        public bool Active { get; set; }
    }
}
