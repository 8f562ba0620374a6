using System;

namespace Fensanix.Sbo.Logex.Tools.ImportTool
{
	public partial class ImportForm
	{
		/// <summary>
		/// The kinds of file the general import offers, in the order the import type list shows them.
		/// </summary>
		public enum ImportTypes
		{
			BoxTypeByItemForWas,
			BoxForWas,
			ItemAllergens,
			ItemBatchAttributes,
			ItemCardCodeShelfLife,
			ItemCardCodeQualityStatus,
			ItemPackagingTypes,
			ItemZoneTypes,
			ItemWarehouseLocationOrZone,
			Localization,
			OseObjects,
			OseSettings,
			OseBin,
			OseBinItem,
			OseBinItemWas,
			OseLocationPutAwayZones,
			OseLocationAttributes,
			OseMoveableLocation,
			OseZone,
		}

		/// <summary>
		/// What the status label of the import form says before its message.
		/// </summary>
		public enum StatusType
		{
			Info,
			Warning,
			Error,
			Abort,
			Finished,
			AppendInfo,
		}
	}

	/// <summary>
	/// Counts of the objects an import has inserted, updated, skipped and ignored.
	/// </summary>
	public struct ImportCounters
	{
		public int InsertedBOs { get; set; }
		public int UpdatedBOs { get; set; }
		public int SkippedBOs { get; set; }
		public int IgnoredBOs { get; set; }
	}

	/// <summary>
	/// One entry of the import type list: the type, the text shown, the routine that imports a file of
	/// that type, and whether the file is XML (otherwise CSV).
	/// </summary>
	public class ImportTypeElement
	{
		public ImportTypeElement(ImportForm.ImportTypes importType, string description, Action<string, ImportForm.ImportTypes> importAction, bool isXml)
		{
			ImportType = importType;
			Description = description;
			ImportAction = importAction;
			IsXml = isXml;
		}

		public ImportForm.ImportTypes ImportType { get; private set; }
		public string Description { get; private set; }
		public Action<string, ImportForm.ImportTypes> ImportAction { get; private set; }
		public bool IsXml { get; private set; }
	}
}
