/*
 * Declares the down time types master-data table, which holds only a Code and a Name.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboTableDefinition("@TORDENIA_DTTY", "Down time types", SboUserTableType.MasterData)]
    [SboUserDefinedObject("@TORDENIA_DTTY", "Down time types", CanCreateDefaultForm = true)]
    public class TordeniaDownTimeType
    {
        /// <summary>
        /// Unlike the Code columns of the other master-data tables in this folder, this one does
        /// not set IsPrimaryKey = true.
        /// </summary>
        [SboColumnDefinition("Code", "Code", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true, true)]
        public string Code
        {
            get;
            set;
        }


        [SboColumnDefinition("Name", "The name", SboFieldType.Alpha, IsUserField = false)]
        [SboUserDefinedObjectField(true)]
        public String Name
        {
            get;
            set;
        }
    }
}
