using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// TORDENIA packaging type business object.
    /// </summary>
    [SboUserDefinedObject(Definitions.Tables.TordeniaPackagingTypeTable.NAME, Definitions.Tables.TordeniaPackagingTypeTable.DESCR, CanCreateDefaultForm = true, CanFind = true)]
    [SboTableDefinition(Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaPackagingTypeTable.NAME, Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables.TordeniaPackagingTypeTable.DESCR, SboUserTableType.MasterData)]
    public class TordeniaPackagingType
    {
        /// <summary>
        /// Code.
        /// </summary>
        /// <remarks>Standart field.</remarks>
        [SboColumnDefinition(Definitions.Tables.TordeniaPackagingTypeTable.Columns.Code.NAME, Definitions.Tables.TordeniaPackagingTypeTable.Columns.Code.DESCR, Definitions.Tables.TordeniaPackagingTypeTable.Columns.Code.TYPE, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public String Code { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        /// <remarks>Standart field.</remarks>
        [SboColumnDefinition(Definitions.Tables.TordeniaPackagingTypeTable.Columns.Name.NAME, Definitions.Tables.TordeniaPackagingTypeTable.Columns.Name.DESCR, Definitions.Tables.TordeniaPackagingTypeTable.Columns.Name.TYPE, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public String Name { get; set; }
    }
}
