/*
 * Holds the column names of the pick list lines view as constants, one nested static class per
 * column, each with a single NAME field, so callers write Columns.X.NAME instead of a literal
 * string. The nested class name does not always equal the string it holds, so column references
 * must be built from NAME and not from the class name.
 */
namespace Fensanix.Sbo.Logex.AddOn.Definitions.Views
{
	public static class TordeniaGetAllPickListLinesViewDefinition
	{
		public static class Columns
		{
			public static class BaseEntry
			{
				public const string NAME = "BaseEntry";
			}

			public static class BaseLine
			{
				public const string NAME = "BaseLine";
			}

			public static class BaseType
			{
				public const string NAME = "BaseType";
			}

			/// <summary>
			/// The class is BatchNumber1, but the column string is BatchNumber without the trailing
			/// digit.
			/// </summary>
			public static class BatchNumber1
			{
				public const string NAME = "BatchNumber";
			}

			public static class BestBeforeDate
			{
				public const string NAME = "BestBeforeDate";
			}

			public static class CodeBars
			{
				public const string NAME = "CodeBars";
			}

			/// <summary>
			/// The class is spelled Description, but NAME holds Dscription, so a lookup by the
			/// class name's spelling will not find the column.
			/// </summary>
			public static class Description
			{
				public const string NAME = "Dscription";
			}

			public static class ItemCode
			{
				public const string NAME = "ItemCode";
			}

			public static class LineNum
			{
				public const string NAME = "LineNum";
			}

			/// <summary>
			/// The proposal lines view holds the same LogUnitIdentKey string under the class name
			/// LogisticUnitIdentKey.
			/// </summary>
			public static class LogUnitIdentKey
			{
				public const string NAME = "LogUnitIdentKey";
			}

			public static class OpenQty
			{
				public const string NAME = "OpenQty";
			}

			public static class OpenQtyUom2
			{
				public const string NAME = "OpenQtyUom2";
			}

			public static class OriginalQuantity
			{
				public const string NAME = "OriginalQuantity";
			}

			public static class PickListLineStatus
			{
				public const string NAME = "PickListLineStatus";
			}

			public static class QtyPicked
			{
				public const string NAME = "QtyPicked";
			}

			/// <summary>
			/// Paired with QtyPicked: each of the picked and open quantities has a second column
			/// for the Uom2 unit.
			/// </summary>
			public static class QtyPickedUom2
			{
				public const string NAME = "QtyPickedUom2";
			}

			public static class QualityStatusCode
			{
				public const string NAME = "QualityStatusCode";
			}

			public static class ReasonCodeNotFullPicking
			{
				public const string NAME = "ReasonCodeNotFullPicking";
			}

			public static class StorLocCode
			{
				public const string NAME = "StorLocCode";
			}

			public static class Uom
			{
				/// <summary>
				/// In this view the unit columns are Uom and Uom2. The proposal view uses
				/// InvntryUom and U_TORDENIA_UOM2 for its Uom classes, so the two views' unit column
				/// names cannot be swapped.
				/// </summary>
				public const string NAME = "Uom";
			}

			public static class Uom2
			{
				public const string NAME = "Uom2";
			}
		}
	}
}
