/*
 * Names the six columns of the robot group-into-waves view as Columns.X.NAME constants, with no
 * view NAME. Class and string match for every column except TordeniaWarehouseCode, whose string is
 * the short TordeniaWhsCode.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaPickListRobotGroupIntoWavesViewDefinition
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

            /// <summary>
            /// Grouping and WaveKey are separate columns. This class only supplies their strings
            /// and sets no relation between them.
            /// </summary>
            public static class Grouping
            {
                public const string NAME = "Grouping";
            }

            /// <summary>
            /// PickListStatus uses the same string as in the route lines and
            /// picklists-without-route views.
            /// </summary>
            public static class PickListStatus
            {
                public const string NAME = "PickListStatus";
            }

            /// <summary>
            /// Class TordeniaWarehouseCode maps to column "TordeniaWhsCode", unlike the view
            /// definitions that use "TordeniaWarehouseCode".
            /// </summary>
            public static class TordeniaWarehouseCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class WaveKey
            {
                public const string NAME = "WaveKey";
            }
        }
    }
}
