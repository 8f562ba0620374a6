/*
 * Adds container number and shipment number user fields, both alpha, to the purchase delivery note
 * column set of the base table definition.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions.Tables
{

    public class TordeniaPurchaseDeliveryNoteGarritixTable : TordeniaPurchaseDeliveryNoteTable
    {
        new public class Columns : TordeniaPurchaseDeliveryNoteTable.Columns
        {
            /// <summary>
            /// Provides U_ContNo column mapping
            /// </summary>
            public static class ContainerNumber
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_ContNo";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Container No";

                /// <summary>
                /// Foundation resolves here through the enclosing Fensanix namespace, because this
                /// file imports no Foundation namespace, and the full path reaches SboFieldType.
                /// </summary>
                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;

                /// <summary>
                /// Neither field declares a SUB_TYPE or DEFAULT_VALUE. The sizes are 20 for the
                /// container number and 30 for the shipment number.
                /// </summary>
                public const int SIZE = 20;
            }


            /// <summary>
            /// Provides U_ShipNo column mapping
            /// </summary>
            public static class ShipmentNumber
            {
                /// <summary>
                /// Column name
                /// </summary>
                public const string NAME = "U_ShipNo";

                /// <summary>
                /// Column description
                /// </summary>
                public const string DESCR = "Shipment No";

                /// <summary>
                /// Uses the same type path as ContainerNumber; this is the wider of the two fields
                /// at 30.
                /// </summary>
                public const Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;

                public const int SIZE = 30;
            }
        }
    }
}
