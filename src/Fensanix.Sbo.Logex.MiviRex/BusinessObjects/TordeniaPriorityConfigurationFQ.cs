/*
 * Defines the priority configuration record as a master-data user table and user-defined object
 * with a code, a name, a shipping type, a country and a linked priority code. Its attributes take
 * the table name and description from TordeniaPriorityConfigurationTableFQ. AddUpdateData's Main
 * creates the table first and then the object.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects
{
 /// <summary>
    /// @TORDENIA_FQ_PRCO UDO
    /// </summary>
    // UDT
    [SboTableDefinition(TordeniaPriorityConfigurationTableFQ.NAME, TordeniaPriorityConfigurationTableFQ.DESCR, SboUserTableType.MasterData)]
    // User Defined Object
    [SboUserDefinedObject(TordeniaPriorityConfigurationTableFQ.NAME, TordeniaPriorityConfigurationTableFQ.DESCR, CanCreateDefaultForm = true)]
    public class TordeniaPriorityConfigurationFQ
    {
        /// <summary>
        /// IsUserField = false marks Code and Name as the table's built-in columns rather than
        /// added U_ fields; these two are the only properties with SboUserDefinedObjectField(true,
        /// true).
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha,
           IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code { get; set; }

        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha,
            IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Name { get; set; }

        /// <summary>
        /// ShippingTypeName is the only user column declared IsMandatory; Country and PriorityCode
        /// may stay empty.
        /// </summary>
        [SboColumnDefinition(TordeniaPriorityConfigurationTableFQ.Columns.ShippingTypeName.NAME, TordeniaPriorityConfigurationTableFQ.Columns.ShippingTypeName.DESCR, SboFieldType.Alpha, TordeniaPriorityConfigurationTableFQ.Columns.ShippingTypeName.SIZE, SboFieldSubType.None, IsMandatory = true)]
        [SboUserDefinedObjectField(true)]
        public string ShippingTypeName { get; set; }

        [SboColumnDefinition(TordeniaPriorityConfigurationTableFQ.Columns.Country.NAME, TordeniaPriorityConfigurationTableFQ.Columns.Country.DESCR, SboFieldType.Alpha, TordeniaPriorityConfigurationTableFQ.Columns.Country.SIZE, SboFieldSubType.None)]
        [SboUserDefinedObjectField(true)]
        public string Country { get; set; }

        [SboColumnDefinition(TordeniaPriorityConfigurationTableFQ.Columns.PriorityCode.NAME, TordeniaPriorityConfigurationTableFQ.Columns.PriorityCode.DESCR, SboFieldType.Alpha, TordeniaPriorityConfigurationTableFQ.Columns.PriorityCode.SIZE, SboFieldSubType.None, LinkedTable = TordeniaPriorityConfigurationTableFQ.Columns.PriorityCode.LINKED_TABLE)]
        [SboUserDefinedObjectField(true)]
        public string PriorityCode { get; set; }
    }
}
