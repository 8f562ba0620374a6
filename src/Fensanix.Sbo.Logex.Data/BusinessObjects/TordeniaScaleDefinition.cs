/*
 * Describes a scale kept in the @TORDENIA_SCLD master-data table. It extends SboUserTableMDGeneral
 * and adds a Name and several user columns. A scale is linked to an object through its object
 * type, DocEntry and line number. It also records the provider type that drives it, a memo of
 * provider settings, a maximum weight, a number of decimals and an instance ID. It is the only
 * user-defined object here whose attribute sets CanDelete = true.
 */
#region Usings

using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

#endregion

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_SCLD", "Scale definition", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_SCLD", "Scale definition", CanCreateDefaultForm = true, CanDelete = true)]
    public class TordeniaScaleDefinition : SboUserTableMDGeneral
    {
        #region System fields

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, 100, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        #endregion

        #region User fields

        [SboColumnDefinition("U_TORDENIA_LOBJ", "Linked object type", SboFieldType.Alpha, 32)]
        [SboUserDefinedObjectField(true)]
        public string LinkedObjectType { get; set; }

        /// <summary>
        /// LinkedDocEntry and LinkedLineNumber are non-nullable ints, so a scale with no link reads
        /// as 0 rather than null.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_LDOC", "Linked doc entry", SboFieldType.Numeric, 11)]
        [SboUserDefinedObjectField(true)]
        public int LinkedDocEntry { get; set; }

        [SboColumnDefinition("U_TORDENIA_LLIN", "Linked line number", SboFieldType.Numeric, 11)]
        [SboUserDefinedObjectField(true)]
        public int LinkedLineNumber { get; set; }

        [SboColumnDefinition("U_TORDENIA_ProvType", "Scale provider type", SboFieldType.Alpha, 40)]
        [SboUserDefinedObjectField(true)]
        public string ProviderType { get; set; }

        /// <summary>
        /// Settings is a Memo column declared without a length, unlike ProviderType, which is
        /// limited to 40 characters.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_SETT", "Scale settings", SboFieldType.Memo)]
        [SboUserDefinedObjectField(true)]
        public string Settings { get; set; }

        [SboColumnDefinition("U_TORDENIA_MaxWeight", "Max. weight", SboFieldType.Float, -1, SboFieldSubType.Quantity)]
        [SboUserDefinedObjectField(true)]
        public double MaxWeight { get; set; }

        [SboColumnDefinition("U_TORDENIA_NrOfDec", "Nr. of decimals", SboFieldType.Numeric)]
        [SboUserDefinedObjectField(true)]
        public int NrOfDecimals { get; set; }

        [SboColumnDefinition("U_TORDENIA_INID", "Instance ID", SboFieldType.Alpha, 100)]
        [SboUserDefinedObjectField(true)]
        public string InstanceID { get; set; }
        #endregion
    }
}
