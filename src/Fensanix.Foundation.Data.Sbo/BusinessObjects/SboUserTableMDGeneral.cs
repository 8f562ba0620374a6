using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    /// <summary>
    /// Common columns shared by user-defined master data tables; all are marked as standard
    /// columns, not user fields.
    /// </summary>
    public class SboUserTableMDGeneral
    {
        /// <summary>
        /// User defined primary key, must be unique. String. 50 bytes long.
        /// The length of the Name may affect how many characters can be inserted into Code. 
        /// For example, if the Name consists of 50 characters, it will not be possible to add a stringier the Code.
        /// If the user tries to add a longer Code, an error message will be displayed.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, 50, SboFieldSubType.None, CanBeNull = false, IsPrimaryKey = true, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Code {get;set;}

        /// <summary>
        /// A description for the primary key. String. 100 bytes long.
        /// </summary>
        [SboColumnDefinition("Name", "Name", SboFieldType.Alpha, 100, SboFieldSubType.None, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public string Name { get; set; }

        /// <summary>
        /// Default SAP: Unique Serial Number for the record.
        /// </summary>
        [SboColumnDefinition("DocEntry", "Default SAP: An automatically generated sequence number", SboFieldType.Numeric, CanBeNull = false, IsAutoIncrement = true, IsUserField = false)]
        public int DocEntry { get; set; }

        /// <summary>
        /// Default SAP: The UDO which created this record
        /// </summary>
        [SboColumnDefinition("Object", "Default SAP: The UDO that created this record", SboFieldType.Alpha, IsAutoIncrement = true, IsUserField = false)]
        public string Object { get; set; }
    }
}
