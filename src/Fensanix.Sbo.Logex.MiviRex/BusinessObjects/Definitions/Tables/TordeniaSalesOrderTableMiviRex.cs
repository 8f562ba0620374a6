/*
 * Extends the base sales order table definition and its Columns with one more user-defined field,
 * reachable like the inherited columns.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.MiviRex.BusinessObjects.Definitions.Tables
{
    public class TordeniaSalesOrderTableMiviRex : Data.BusinessObjects.Definitions.Tables.TordeniaSalesOrderTable
    {
        public class Columns : Data.BusinessObjects.Definitions.Tables.TordeniaSalesOrderTable.Columns
        {
            public class FulFilBT
            {
                /// <summary>
                /// Read by this name from query rows in TordeniaStackAssist.
                /// </summary>
                public const String NAME = "U_FulFilBT";
                public const String DESCR = "FulFilBT";
            }
        }
    }
}
