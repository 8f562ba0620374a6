/*
 * Adds the must-be-on-logistic-carrier field to the production order line column constants.
 * Program.cs adds it to WOR1 under the same field name as the product tree line version.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.RennoVio.BusinessObjects.Definitions.Tables
{
    public class TordeniaProductionOrderLineTableMilarex : TordeniaProductionOrderLineTable
    {
        public new class Columns : TordeniaProductionOrderLineTable.Columns
        {
            public static class ItemMustBeOnLogisticCarrier
            {
                public const string NAME = "U_TORDENIA_KF_LOCA";
                public const string DESCR = "Item Must be on logistic carrier";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                /// <summary>
                /// Program.cs assigns this value as the field's DefaultValue when it builds the
                /// definition.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
