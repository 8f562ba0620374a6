/*
 * Holds the column names of the pick list proposal lines view as constants, one nested static
 * class per column with a single NAME field. Several columns share their strings with the pick
 * list lines view, such as BaseEntry, BaseLine, ItemCode and LogUnitIdentKey. Others are named
 * differently in this file, and the Uom and Uom2 strings differ from those in the other view. For
 * this reason, code that reads both views must take NAME from the matching definition class and
 * not reuse one view's class for the other.
 */
namespace Fensanix.Sbo.Logex.AddOn.Definitions.Views
{
	public static class TordeniaGetAllPickListProposalLinesViewDefinition
	{
		public static class Columns
		{
			public static class AvailableQty
			{
				public const string NAME = "AvailableQty";
			}

			public static class BaseDocNum
			{
				public const string NAME = "BaseDocNum";
			}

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
			/// As in the pick list view, the class carries a trailing 1 that the BatchNumber string
			/// does not.
			/// </summary>
			public static class BatchNumber1
			{
				public const string NAME = "BatchNumber";
			}

			public static class BestBeforeDate
			{
				public const string NAME = "BestBeforeDate";
			}

			public static class CancelDate
			{
				public const string NAME = "CancelDate";
			}

			public static class CodeBars
			{
				public const string NAME = "CodeBars";
			}

			public static class FreeQuantityOnSalesOrderLine
			{
				public const string NAME = "FreeQuantityOnSalesOrderLine";
			}

			public static class FullStockStatus
			{
				public const string NAME = "FullStockStatus";
			}

			public static class InternalKey
			{
				public const string NAME = "InternalKey";
			}

			public static class IsFullPallet
			{
				public const string NAME = "IsFullPallet";
			}

			public static class IsPickListGenerated
			{
				public const string NAME = "IsPickListGenerated";
			}

			public static class ItemCode
			{
				public const string NAME = "ItemCode";
			}

			/// <summary>
			/// This view names the class ItemDescription, while the pick list view calls the same
			/// Dscription column Description.
			/// </summary>
			public static class ItemDescription
			{
				public const string NAME = "Dscription";
			}

			public static class LineNum
			{
				public const string NAME = "LineNum";
			}

			/// <summary>
			/// The class name is spelled out in full, but NAME holds the short LogUnitIdentKey,
			/// matching the LogUnitIdentKey class of the pick list view.
			/// </summary>
			public static class LogisticUnitIdentKey
			{
				public const string NAME = "LogUnitIdentKey";
			}

			public static class MinimumQuantityUom2Required
			{
				public const string NAME = "MinimumQuantityUom2Required";
			}

			public static class NotExpiredStockStatus
			{
				public const string NAME = "NotExpiredStockStatus";
			}

			public static class OrderedQty
			{
				public const string NAME = "OrderedQty";
			}

			public static class PickListQuantity
			{
				public const string NAME = "PickListQuantity";
			}

			public static class QualityStatusCode
			{
				public const string NAME = "QualityStatusCode";
			}

			public static class QuantityOnLUID
			{
				public const string NAME = "QuantityOnLUID";
			}

			/// <summary>
			/// QuantityOnPickListProposalLine and QuantityUom2OnPickListProposalLine form a pair,
			/// giving the proposal line quantity in both units.
			/// </summary>
			public static class QuantityOnPickListProposalLine
			{
				public const string NAME = "QuantityOnPickListProposalLine";
			}

			public static class QuantityPerUom
			{
				public const string NAME = "QuantityPerUom";
			}

			public static class QuantityUom2OnPickListProposalLine
			{
				public const string NAME = "QuantityUom2OnPickListProposalLine";
			}

			public static class SalesEmployee
			{
				public const string NAME = "SalesEmployee";
			}

			public static class ShipDate
			{
				public const string NAME = "ShipDate";
			}

			/// <summary>
			/// This view's Uom column is InvntryUom, not the Uom string that the pick list view
			/// uses.
			/// </summary>
			public static class Uom
			{
				public const string NAME = "InvntryUom";
			}

			public static class Uom2
			{
				/// <summary>
				/// Uses the U_TORDENIA_ prefix of a user defined field, unlike Uom2 in the pick list
				/// view.
				/// </summary>
				public const string NAME = "U_TORDENIA_UOM2";
			}

			/// <summary>
			/// VisOrder appears only in this view and has no counterpart in the pick list lines
			/// definition.
			/// </summary>
			public static class VisOrder
			{
				public const string NAME = "VisOrder";
			}
		}
	}
}
