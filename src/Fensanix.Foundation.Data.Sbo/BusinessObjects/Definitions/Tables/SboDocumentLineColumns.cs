/*
 * Collects the column names shared by document line tables. The class is non-static, so a table
 * definition such as the draft line table can inherit it through its Columns class. Several
 * entries give a readable C# name to a short SQL name, for example Description for Dscription and
 * PriceBeforeDiscount for PriceBefDi. A few SQL names appear under two C# names, so a search for
 * one SQL column has to cover both.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboDocumentLineColumns
	{
		public static class Address
		{
			public const string NAME = "Address";
		}

		public static class BPCatalogNumber
		{
			public const string NAME = "SubCatNum";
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

		public static class BaseRef
		{
			public const string NAME = "BaseRef";
		}

		public static class BaseType
		{
			public const string NAME = "BaseType";
		}

		public static class CodeBars
		{
			public const string NAME = "CodeBars";
		}

		public static class Currency
		{
			public const string NAME = "Currency";
		}

		public static class Description
		{
			public const string NAME = "Dscription";
		}

		/// <summary>
		/// DiscountPct resolves to DiscPrcnt, while VatPrcnt below uses its SQL spelling as its C#
		/// name.
		/// </summary>
		public static class DiscountPct
		{
			public const string NAME = "DiscPrcnt";
		}

		public static class DocEntry
		{
			public const string NAME = "DocEntry";
		}

		public static class FreeText
		{
			public const string NAME = "FreeTxt";
		}

		/// <summary>
		/// InventoryQuantity resolves to InvQty. OpenInvQty and OpenCreQty below are separate
		/// columns with their own NAME values.
		/// </summary>
		public static class InventoryQuantity
		{
			public const string NAME = "InvQty";
		}

		public static class ItemCode
		{
			public const string NAME = "ItemCode";
			public const string DESCR = "Reference to OITM.ItemCode";
		}

		public static class LineNum
		{
			public const string NAME = "LineNum";
			public const string DESCR = "Number uniquely identifying this line within the document";
		}

		public static class LineStatus
		{
			public const string NAME = "LineStatus";
		}

		public static class LineTotal
		{
			public const string NAME = "LineTotal";
		}

		public static class LineVat
		{
			public const string NAME = "LineVat";
		}

		/// <summary>
		/// ObjType and ObjectType both resolve to ObjType, so code using either one reads the same
		/// column. Changing one value without the other would make them point to different columns.
		/// </summary>
		public static class ObjType
		{
			public const string NAME = "ObjType";
		}

		public static class ObjectType
		{
			public const string NAME = "ObjType";
		}

		public static class OpenCreQty
		{
			public const string NAME = "OpenCreQty";
		}

		public static class OpenInvQty
		{
			public const string NAME = "OpenInvQty";
		}

		public static class OpenQty
		{
			public const string NAME = "OpenQty";
		}

		public static class PackQuantity
		{
			public const string NAME = "PackQty";
		}

		/// <summary>
		/// On lines, PartSupply resolves to BackOrdr, not to PartSupply as it does on the header
		/// columns.
		/// </summary>
		public static class PartSupply
		{
			public const string NAME = "BackOrdr";
		}

		public static class Price
		{
			public const string NAME = "Price";
		}

		public static class PriceBeforeDiscount
		{
			public const string NAME = "PriceBefDi";
		}

		public static class Quantity
		{
			public const string NAME = "Quantity";
		}

		public static class QuantityPerUom
		{
			public const string NAME = "NumPerMsr";
		}

		public static class Rate
		{
			public const string NAME = "Rate";
		}

		public static class SalesPersonCode
		{
			public const string NAME = "SlpCode";
		}

		public static class ShipDate
		{
			public const string NAME = "ShipDate";
		}

		public static class ShipToCode
		{
			public const string NAME = "ShipToCode";
		}

		public static class ShipToDesc
		{
			public const string NAME = "ShipToDesc";
		}

		/// <summary>
		/// TargetEntry resolves to TrgetEntry, written exactly as the NAME string reads.
		/// </summary>
		public static class TargetEntry
		{
			public const string NAME = "TrgetEntry";
		}

		public static class TreeType
		{
			public const string NAME = "TreeType";
		}

		public static class TrnsCode
		{
			public const string NAME = "TrnsCode";
		}

		/// <summary>
		/// UnitMsr and Uom both resolve to unitMsr, which starts with a lower-case letter.
		/// </summary>
		public static class UnitMsr
		{
			public const string NAME = "unitMsr";
		}

		public static class Uom
		{
			public const string NAME = "unitMsr";
		}

		/// <summary>
		/// UomCode2 and UomEntry2 are columns separate from UomCode and UomEntry, not aliases of
		/// them.
		/// </summary>
		public static class UomCode
		{
			public const string NAME = "UomCode";
		}

		public static class UomCode2
		{
			public const string NAME = "UomCode2";
		}

		public static class UomEntry
		{
			public const string NAME = "UomEntry";
		}

		public static class UomEntry2
		{
			public const string NAME = "UomEntry2";
		}

		public static class VatPrcnt
		{
			public const string NAME = "VatPrcnt";
		}

		public static class VisOrder
		{
			public const string NAME = "VisOrder";
		}

		public static class VolUnit
		{
			public const string NAME = "VolUnit";
		}

		public static class Volume
		{
			public const string NAME = "Volume";
		}

		/// <summary>
		/// WarehouseCode and WhsCode below both resolve to WhsCode.
		/// </summary>
		public static class WarehouseCode
		{
			public const string NAME = "WhsCode";
		}

		public static class Weight1
		{
			public const string NAME = "Weight1";
		}

		public static class Weight1Unit
		{
			public const string NAME = "Wght1Unit";
		}

		public static class WhsCode
		{
			public const string NAME = "WhsCode";
		}
	}
}
