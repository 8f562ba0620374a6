/*
 * Names the item master table and its columns as compile-time constants. Besides NAME, some
 * columns have a LENGTH, and several have an XMLTAGNAME, a second name that differs from the SQL
 * one, such as ItemNumber for ItemCode and Barcode for CodeBars. Columns is non-static, like most
 * definitions here. Because the values are const, they are built into every caller, so dependent
 * assemblies must be rebuilt when a value changes.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboItemTable
	{
		public const string NAME = "OITM";

		public class Columns
		{
			/// <summary>
			/// CardCode on the item table has the same SQL name as the business partner key column,
			/// so the name alone does not say which table a query reads.
			/// </summary>
			public static class CardCode
			{
				public const string NAME = "CardCode";
			}

			public static class CodeBars
			{
				public const string NAME = "CodeBars";
				/// <summary>
				/// Only eight column classes here define XMLTAGNAME: CodeBars, InventoryItem,
				/// ItemCode, ItemName, ManBtchNum, ManSerNum, PurchaseItem and SalesItem. Referring
				/// to XMLTAGNAME on any other column class does not compile.
				/// </summary>
				public const string XMLTAGNAME = "Barcode";
			}

			public static class DefaultWarehouse
			{
				/// <summary>
				/// DefaultWarehouse resolves to DfltWH, which ends in an upper-case WH.
				/// </summary>
				public const string NAME = "DfltWH";
			}

			public static class EvalSystem
			{
				public const string NAME = "EvalSystem";
			}

			public static class FirmCode
			{
				public const string NAME = "FirmCode";
			}

			public static class ForeignName
			{
				/// <summary>
				/// ForeignName resolves to FrgnName and has a LENGTH of 100, half the 200 given for
				/// ItemName.
				/// </summary>
				public const string NAME = "FrgnName";
				public const int LENGTH = 100;
			}

			public static class InventoryItem
			{
				public const string NAME = "InvntItem";
				/// <summary>
				/// InventoryItem's XMLTAGNAME matches its C# name, while its SQL name is the
				/// shorter InvntItem. PurchaseItem and SalesItem follow the same pattern.
				/// </summary>
				public const string XMLTAGNAME = "InventoryItem";
			}

			public static class InventoryUoMEntry
			{
				/// <summary>
				/// InventoryUoMEntry resolves to IUoMEntry, and InventoryUom below resolves to
				/// InvntryUom, so the entry column and the unit column are separate. The same split
				/// repeats for purchase (PUoMEntry, BuyUnitMsr) and sales (SUoMEntry, SalUnitMsr).
				/// </summary>
				public const string NAME = "IUoMEntry";
			}

			public static class InventoryUom
			{
				public const string NAME = "InvntryUom";
			}

			public static class ItemCode
			{
				/// <summary>
				/// ItemCode's LENGTH of 50 equals the ItemCode LENGTH on the item price table, and
				/// its XMLTAGNAME is ItemNumber.
				/// </summary>
				public const string NAME = "ItemCode";
				public const string XMLTAGNAME = "ItemNumber";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// The C# name is ItemCost, but the SQL identifier is MidalinPrice.
			/// </summary>
			public static class ItemCost
			{
				public const string NAME = "MidalinPrice";
			}

			public static class ItemGroupCode
			{
				/// <summary>
				/// ItemGroupCode resolves to ItmsGrpCod.
				/// </summary>
				public const string NAME = "ItmsGrpCod";
			}

			public static class ItemName
			{
				/// <summary>
				/// ItemName has both an XMLTAGNAME, Description, and a LENGTH of 200. The line
				/// columns class uses the C# name Description for a different SQL column,
				/// Dscription, so the same word means different things on the two sides.
				/// </summary>
				public const string NAME = "ItemName";
				public const string XMLTAGNAME = "Description";
				public const int LENGTH = 200;
			}

			public static class ManBtchNum
			{
				public const string NAME = "ManBtchNum";
				/// <summary>
				/// ManBtchNum and ManSerNum use their SQL names as their C# names but have longer
				/// XML tag names.
				/// </summary>
				public const string XMLTAGNAME = "ManageItemByBatches";
			}

			public static class ManSerNum
			{
				public const string NAME = "ManSerNum";
				public const string XMLTAGNAME = "ManageItemBySerialNumbers";
			}
			public static class MngMethod
			{
				public const string NAME = "MngMethod";
			}

			public static class NumberOfItemsPerPurchaseUnit
			{
				/// <summary>
				/// NumberOfItemsPerPurchaseUnit and NumberOfItemsPerSalesUnit resolve to NumInBuy
				/// and NumInSale.
				/// </summary>
				public const string NAME = "NumInBuy";
			}

			public static class NumberOfItemsPerSalesUnit
			{
				public const string NAME = "NumInSale";
			}

			public static class PictureName
			{
				/// <summary>
				/// PictureName resolves to PicturName, written exactly as the NAME string reads.
				/// </summary>
				public const string NAME = "PicturName";
			}

			public static class PurchaseItem
			{
				public const string NAME = "PrchseItem";
				public const string XMLTAGNAME = "PurchaseItem";
			}

			public static class PurchaseUoMEntry
			{
				public const string NAME = "PUoMEntry";
			}

			public static class PurchaseUom
			{
				/// <summary>
				/// PurchaseUom resolves to BuyUnitMsr and SalesUom resolves to SalUnitMsr, so the
				/// SQL prefixes do not follow the C# prefixes.
				/// </summary>
				public const string NAME = "BuyUnitMsr";
			}

			public static class PurchaseVolume
			{
				/// <summary>
				/// The purchase volume pair uses a B prefix (BVolume, BVolUnit), and the sales pair
				/// uses an S prefix (SVolume, SVolUnit).
				/// </summary>
				public const string NAME = "BVolume";
			}

			public static class PurchaseVolumeUnit
			{
				public const string NAME = "BVolUnit";
			}

			public static class QryGroup1
			{
				/// <summary>
				/// QryGroup1 through QryGroup64 are all present, one class each, and each NAME
				/// equals its class name. They are sorted as text, so QryGroup10 to QryGroup19 come
				/// before QryGroup2 and QryGroup64 is followed by QryGroup7.
				/// </summary>
				public const string NAME = "QryGroup1";
			}

			public static class QryGroup10
			{
				public const string NAME = "QryGroup10";
			}

			public static class QryGroup11
			{
				public const string NAME = "QryGroup11";
			}

			public static class QryGroup12
			{
				public const string NAME = "QryGroup12";
			}

			public static class QryGroup13
			{
				public const string NAME = "QryGroup13";
			}

			public static class QryGroup14
			{
				public const string NAME = "QryGroup14";
			}

			public static class QryGroup15
			{
				public const string NAME = "QryGroup15";
			}

			public static class QryGroup16
			{
				public const string NAME = "QryGroup16";
			}

			public static class QryGroup17
			{
				public const string NAME = "QryGroup17";
			}

			public static class QryGroup18
			{
				public const string NAME = "QryGroup18";
			}

			public static class QryGroup19
			{
				public const string NAME = "QryGroup19";
			}

			public static class QryGroup2
			{
				public const string NAME = "QryGroup2";
			}

			public static class QryGroup20
			{
				public const string NAME = "QryGroup20";
			}

			public static class QryGroup21
			{
				public const string NAME = "QryGroup21";
			}

			public static class QryGroup22
			{
				public const string NAME = "QryGroup22";
			}

			public static class QryGroup23
			{
				public const string NAME = "QryGroup23";
			}

			public static class QryGroup24
			{
				public const string NAME = "QryGroup24";
			}

			public static class QryGroup25
			{
				public const string NAME = "QryGroup25";
			}

			public static class QryGroup26
			{
				public const string NAME = "QryGroup26";
			}

			public static class QryGroup27
			{
				public const string NAME = "QryGroup27";
			}

			public static class QryGroup28
			{
				public const string NAME = "QryGroup28";
			}

			public static class QryGroup29
			{
				public const string NAME = "QryGroup29";
			}

			public static class QryGroup3
			{
				public const string NAME = "QryGroup3";
			}

			public static class QryGroup30
			{
				public const string NAME = "QryGroup30";
			}

			public static class QryGroup31
			{
				public const string NAME = "QryGroup31";
			}

			public static class QryGroup32
			{
				public const string NAME = "QryGroup32";
			}

			public static class QryGroup33
			{
				public const string NAME = "QryGroup33";
			}

			public static class QryGroup34
			{
				public const string NAME = "QryGroup34";
			}

			public static class QryGroup35
			{
				public const string NAME = "QryGroup35";
			}

			public static class QryGroup36
			{
				public const string NAME = "QryGroup36";
			}

			public static class QryGroup37
			{
				public const string NAME = "QryGroup37";
			}

			public static class QryGroup38
			{
				public const string NAME = "QryGroup38";
			}

			public static class QryGroup39
			{
				public const string NAME = "QryGroup39";
			}

			public static class QryGroup4
			{
				public const string NAME = "QryGroup4";
			}

			public static class QryGroup40
			{
				public const string NAME = "QryGroup40";
			}

			public static class QryGroup41
			{
				public const string NAME = "QryGroup41";
			}

			public static class QryGroup42
			{
				public const string NAME = "QryGroup42";
			}

			public static class QryGroup43
			{
				public const string NAME = "QryGroup43";
			}

			public static class QryGroup44
			{
				public const string NAME = "QryGroup44";
			}

			public static class QryGroup45
			{
				public const string NAME = "QryGroup45";
			}

			public static class QryGroup46
			{
				public const string NAME = "QryGroup46";
			}

			public static class QryGroup47
			{
				public const string NAME = "QryGroup47";
			}

			public static class QryGroup48
			{
				public const string NAME = "QryGroup48";
			}

			public static class QryGroup49
			{
				public const string NAME = "QryGroup49";
			}

			public static class QryGroup5
			{
				public const string NAME = "QryGroup5";
			}

			public static class QryGroup50
			{
				public const string NAME = "QryGroup50";
			}

			public static class QryGroup51
			{
				public const string NAME = "QryGroup51";
			}

			public static class QryGroup52
			{
				public const string NAME = "QryGroup52";
			}

			public static class QryGroup53
			{
				public const string NAME = "QryGroup53";
			}

			public static class QryGroup54
			{
				public const string NAME = "QryGroup54";
			}

			public static class QryGroup55
			{
				public const string NAME = "QryGroup55";
			}

			public static class QryGroup56
			{
				public const string NAME = "QryGroup56";
			}

			public static class QryGroup57
			{
				public const string NAME = "QryGroup57";
			}

			public static class QryGroup58
			{
				public const string NAME = "QryGroup58";
			}

			public static class QryGroup59
			{
				public const string NAME = "QryGroup59";
			}

			public static class QryGroup6
			{
				public const string NAME = "QryGroup6";
			}

			public static class QryGroup60
			{
				public const string NAME = "QryGroup60";
			}

			public static class QryGroup61
			{
				public const string NAME = "QryGroup61";
			}

			public static class QryGroup62
			{
				public const string NAME = "QryGroup62";
			}

			public static class QryGroup63
			{
				public const string NAME = "QryGroup63";
			}

			public static class QryGroup64
			{
				public const string NAME = "QryGroup64";
			}

			public static class QryGroup7
			{
				public const string NAME = "QryGroup7";
			}

			public static class QryGroup8
			{
				public const string NAME = "QryGroup8";

			}

			public static class QryGroup9
			{
				public const string NAME = "QryGroup9";
			}

			public static class SalesHeight1
			{
				/// <summary>
				/// The sales dimension columns SHeight1, SLength1, SWidth1, SWeight1 and SWght1Unit
				/// each have an S prefix where the C# names spell out Sales.
				/// </summary>
				public const string NAME = "SHeight1";
			}

			public static class SalesItem
			{
				public const string NAME = "SellItem";
				public const string XMLTAGNAME = "SalesItem";
			}

			public static class SalesLength1
			{
				public const string NAME = "SLength1";
			}

			public static class SalesUoMEntry
			{
				public const string NAME = "SUoMEntry";
			}

			public static class SalesUom
			{
				public const string NAME = "SalUnitMsr";
			}

			public static class SalesVolume
			{
				public const string NAME = "SVolume";
			}

			public static class SalesVolumeUnit
			{
				public const string NAME = "SVolUnit";
			}

			public static class SalesWeight1
			{
				public const string NAME = "SWeight1";
			}

			public static class SalesWeight1Unit
			{
				public const string NAME = "SWght1Unit";
			}

			public static class SalesWidth1
			{
				public const string NAME = "SWidth1";
			}

			public static class SupplierCatalogNumber
			{
				/// <summary>
				/// SupplierCatalogNumber resolves to SuppCatNum. The line columns' BPCatalogNumber
				/// resolves to SubCatNum, a different column.
				/// </summary>
				public const string NAME = "SuppCatNum";
			}

			public static class TreeType
			{
				public const string NAME = "TreeType";
			}

			public static class UomGroupEntry
			{
				/// <summary>
				/// UomGroupEntry resolves to UgpEntry.
				/// </summary>
				public const string NAME = "UgpEntry";
			}

			public static class VatGroupPurchase
			{
				public const string NAME = "VatGroupPu";
			}

			public static class VatGroupSales
			{
				public const string NAME = "VatGourpSa";
			}

			public static class frozenFor
			{
				/// <summary>
				/// frozenFor, frozenFrom and frozenTo match the same three names on the business
				/// partner table, in both C# and SQL casing.
				/// </summary>
				public const string NAME = "frozenFor";
			}

			public static class frozenFrom
			{
				public const string NAME = "frozenFrom";
			}

			public static class frozenTo
			{
				public const string NAME = "frozenTo";
			}
		}
	}
}
