/*
 * Names the open warehouse transfer lines view and its columns as constants, which SboCommands
 * uses to build queries on that view.
 */
namespace Fensanix.Sbo.Logex.Galdebex.ViewObjects.Definitions.Views
{
	internal class TordeniaParOpenWhsTranferRequestViewDefinition
	{
		public TordeniaParOpenWhsTranferRequestViewDefinition()
		{
		}

		public const string NAME_WHS_TRANSFER = "TORDENIA_PAR_OPEN_WHS_TRANSFER_LINES";

		public static class Columns
		{
			public static class CardCode
			{
				public const string NAME = "CardCode";
			}

			public static class CardName
			{
				public const string NAME = "CardName";
			}

			public static class DocDueDate
			{
				public const string NAME = "DocDueDate";
			}

			public static class DocEntry
			{
				public const string NAME = "DocEntry";
			}

			public static class ItemCode
			{
				public const string NAME = "ItemCode";
			}

			public static class LineNum
			{
				public const string NAME = "LineNum";
			}

			public static class ObjectType
			{
				/// <summary>
				/// The column name is "ObjType" even though the class is named ObjectType, so
				/// queries must use NAME and not the class name.
				/// </summary>
				public const string NAME = "ObjType";
			}

			public static class TordeniaWhsCode
			{
				public const string NAME = "TordeniaWhsCode";
			}

			public static class ToWhsSAP
			{
				public const string NAME = "ToWhsSAP";
			}

		}

	}
}
