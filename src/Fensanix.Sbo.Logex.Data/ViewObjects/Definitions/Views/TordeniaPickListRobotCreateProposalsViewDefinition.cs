/*
 * Names six columns of the robot create-proposals view, with no view NAME. Every column except
 * TordeniaWarehouseCode matches its class name. DocEntry, LineNum and ObjType give the line
 * reference, and CardCode and ProductionLineCode sit alongside them.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPickListRobotCreateProposalsViewDefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            /// <summary>
            /// The class is TordeniaWarehouseCode but the column read is "TordeniaWhsCode".
            /// </summary>
            public static class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            /// <summary>
            /// ProductionLineCode also appears under the same string in the proposal manager view.
            /// </summary>
            public static class ProductionLineCode
            {
                public const string NAME = "ProductionLineCode";
            }
        }
    }
}
