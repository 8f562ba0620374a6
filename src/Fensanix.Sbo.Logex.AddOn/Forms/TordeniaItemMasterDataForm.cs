/*
 * Holds the state of an item master data form built on the SAP Business One UI API, which is
 * registered through the SboForm attribute and derives from SboForm. The state covers data
 * sources, control references, per-grid change flags and pending-deletion trackers. It also
 * includes dictionaries of int pairs and a SortedList of Uom2PriceUDF keyed by string. The
 * constructor hands the add-on, form UID and parent form to the base class. It then gives the
 * change flags their starting values and creates every readonly deletion tracker, so later code
 * can add to them without null checks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Gui;

using Fensanix.Sbo.Logex;

using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms {
	/// <summary>
	/// Item master data form.
	/// </summary>
	[SboForm(SboFormLoadType.LogicOnly, "150")]
	public partial class TordeniaItemMasterDataForm : SboForm {

		#region Private Members

		/// <summary>
		/// Two DB data sources; neither is assigned in this constructor, so each stays null until
		/// set.
		/// </summary>
		private SboDBDataSource m_itemDBDataSource;
		private SboDBDataSource m_priceListDBDataSource;

		/// <summary>
		/// The three m_maxTop counters below it and m_maxTopAttribute start at zero under C#
		/// defaults, since the constructor does not set them.
		/// </summary>
		private int m_maxTopSales;
		private int m_maxTopInventory;
		private int m_maxTopPurchase;
		private int m_maxTopAttribute;
		/// <summary>
		/// Kept as an int, not a bool, and explicitly initialised to 0.
		/// </summary>
		private int m_isSelectingFensanixTabControl = 0;

		private SboEditText m_itemCodeEditText;
		private SboMatrix m_inventoryMatrix;
		private SboTabControl m_attachmentTabControl;
		private SboButton m_okButton;
		private SboButton m_cancelButton;
		private SboChooseFromList m_cardCodeChooseFromList;
		private SboChooseFromList m_whsCodeChooseFromList;
		private SboChooseFromList m_supplierChooseFromList;
		private SboComboBox m_cmbManageItemBy;
		private SboMatrixEditTextColumn m_inventoryMatrix_Uom2WarehouseQty;
		private SboMatrixEditTextColumn m_inventoryMatrix_Uom2ConfirmedQty;
		private SboMatrixEditTextColumn m_inventoryMatrix_Uom2OrderedQty;
		private SboMatrixEditTextColumn m_inventoryMatrix_Uom2AvailableQty;
		private SboMatrixEditTextColumn m_inventoryMatrix_FreeStock;
		/// <summary>
		/// Both refresh flags start false under C# defaults.
		/// </summary>
		private bool m_refreshUom2;
		private bool m_refreshTordeniaFreeColumn;
		private SboButton m_btnShowTordeniaInventory;
		private SboTabControl m_fensanixTabControl;
		/// <summary>
		/// Static, so one value is shared by every instance of this form in the process rather than
		/// kept per form.
		/// </summary>
		private static int s_topDefault;
		private SboTabControl m_subTabSalesControl;
		private SboTabControl m_subTabPurchaseControl;
		private SboTabControl m_subTabProductionControl;
		private SboTabControl m_subTabCatchWeightControl;
		private SboTabControl m_subTabAttributesControl;
		private SboTabControl m_subTabInventoryControl;
		private SboTabControl m_subTabThreePLControl;
		/// <summary>
		/// Created at declaration, unlike m_itemPackagingTypeBOs, m_itemBatchAttributeBOs and the
		/// other BO collections further down, which stay null until assigned.
		/// </summary>
		private Collection<TordeniaItemZoneType> m_itemZoneTypeBOs = new Collection<TordeniaItemZoneType>();
		private SboRectangle m_grpRectangle;
		/// <summary>
		/// This flag and m_qualityStatusChanged are explicitly reset to false in the constructor;
		/// m_minimumStockChanged, m_itemBatchAttributeChanged and m_itemAllergenChanged rely on the
		/// bool default of false.
		/// </summary>
		private bool m_shelfLifeChanged;
		private bool m_qualityStatusChanged;
		private SboComboBox m_qualityStatusProductionComboBox;
		private SboComboBox m_cmbItemStorageLocationType;
		private bool m_minimumStockChanged;
		private SboComboBox m_releasedQualityStatusReceptionComboBox;
		private SboComboBox m_quarantinedQualityStatusReceptionComboBox;
		private SboComboBox m_qualityStatusAfterSalesReturnComboBox;
		/// <summary>
		/// The only change flag the constructor sets to true, so any check on it sees zone types as
		/// changed before the user edits anything.
		/// </summary>
		private bool m_itemZoneTypeChanged;
		private bool m_itemPackagingTypeChanged;
		private bool m_itemBatchAttributeChanged;
		private bool m_itemAllergenChanged;
		/// <summary>
		/// Readonly, so the constructor is the only place besides an initializer that can create
		/// it. That is why all nine deletion trackers are built there; Clear and Add still work on
		/// them afterwards.
		/// </summary>
		private readonly List<int> m_deletedShelfLifes;
		private readonly List<int> m_deletedQualityStatusses;
		private readonly List<int> m_deletedMinimumStocks;
		/// <summary>
		/// Deleted rows kept in TordeniaDictionary instances keyed by int, with the business object
		/// as the value. The shelf life, quality status and minimum stock trackers are plain
		/// List&lt;int&gt; with no object attached.
		/// </summary>
		private readonly TordeniaDictionary<int, TordeniaItemZoneType> m_deletedItemZoneTypes;
		/// <summary>
		/// Starts as an empty string rather than null, so string operations on it need no null
		/// guard before first assignment.
		/// </summary>
		private string m_uom2ToUomFactor = string.Empty;
		/// <summary>
		/// A SortedList keeps its entries ordered by key under the default string comparer. Calling
		/// Add with a key that is already present throws ArgumentException, while the indexer
		/// overwrites the existing entry.
		/// </summary>
		private readonly SortedList<string, Uom2PriceUDF> m_uom2PriceUDFs = new SortedList<string, Uom2PriceUDF>();
		/// <summary>
		/// m_topSales, m_topPur, m_topInv and m_topProd are not readonly and can be replaced with
		/// new dictionaries. The three after them are readonly and can only be cleared or filled.
		/// </summary>
		private TordeniaDictionary<int, int> m_topSales = new TordeniaDictionary<int, int>();
		private TordeniaDictionary<int, int> m_topPur = new TordeniaDictionary<int, int>();
		private TordeniaDictionary<int, int> m_topInv = new TordeniaDictionary<int, int>();
		private TordeniaDictionary<int, int> m_topProd = new TordeniaDictionary<int, int>();
		private readonly TordeniaDictionary<int, int> m_topCatchWeight = new TordeniaDictionary<int, int>();
		private readonly TordeniaDictionary<int, int> m_topAttributes = new TordeniaDictionary<int, int>();
		private readonly TordeniaDictionary<int, int> m_topThreePL = new TordeniaDictionary<int, int>();
		/// <summary>
		/// Not initialised here or in the constructor, so this collection and the other BO
		/// collections declared after it are null until assigned.
		/// </summary>
		private Collection<TordeniaItemPackagingType> m_itemPackagingTypeBOs;
		private Collection<TordeniaItemWarehouseDefaultLocation> m_itemTordeniaWarehouseDefaultLocationBOs;
		private readonly TordeniaDictionary<int, TordeniaItemWarehouseDefaultLocation> m_deletedItemTordeniaWarehouseDefaultLocations;
		private Collection<TordeniaItemUdfAvailability> m_itemUdfAvailabilityBOs;
		private readonly TordeniaDictionary<int, TordeniaItemUdfAvailability> m_deletedItemUdfAvailabilities;
		private readonly TordeniaDictionary<int, TordeniaItemPackagingType> m_deletedItemPackagingTypes;
		private Collection<TordeniaItemBatchAttribute> m_itemBatchAttributeBOs;
		private readonly TordeniaDictionary<int, TordeniaItemBatchAttribute> m_deletedItemBatchAttributes;
		private Collection<TordeniaItemAllergen> m_itemAllergenBOs;
		private readonly TordeniaDictionary<int, TordeniaItemAllergen> m_deletedItemAllergens;
		private bool m_itemTordeniaWarehouseDefaultLocationChanged;
		private bool m_itemUdfAvailabilityChanged;
		private SboComboBox m_uomToUserForInventoryTransitionsComboBox;
		private SboComboBox m_uomToUserForPurchaseComboBox;
		private SboComboBox m_uomToUserForSalesComboBox;
		private SboComboBox m_cmbCatchWeightPriceCalculationForSales;
		private SboComboBox m_cmbCatchWeightPriceCalculationForPurchase;
		private SboComboBox m_barcodeTypeComboBox;
		private SboEditText m_barcodeEditText;
		private SboButton m_btnBarcode;
		private SboComboBox m_cmbUomGS1MeasureType;
		private SboComboBox m_cmbUom2GS1MeasureType;
		private SboComboBox m_remainingQuantityByDefaultComboBox;
		private SboStaticText m_uomStaticText;
		private SboEditText m_uomEditText;
		private SboEditText m_uomDecimalsEditText;
		private SboEditText m_uom2DecimalsEditText;
		private SboComboBox m_lowestSellablePackagingTypeComboBox;
		private SboComboBox m_pickTypeComboBox;
		private SboComboBox m_pickType2ComboBox;
		private SboComboBox m_serialNumberFormatComboBox;
		/// <summary>
		/// Each grid from here down is held as a data table, a matrix and its delete button. Some
		/// grids also keep references to individual columns so they can be reached directly.
		/// </summary>
		private SboDataTable m_shelfLifeDataTable;
		private SboMatrix m_shelfLifeMatrix;
		private SboMatrixLinkedButtonColumn m_shelfLifeMatrixInternalKeyColumn;
		private SboMatrixLinkedButtonColumn m_shelfLifeMatrixCountryCodeColumn;
		private SboMatrixLinkedButtonColumn m_shelfLifeMatrixCardCodeColumn;
		private SboMatrixEditTextColumn m_shelfLifeMatrixCardNameColumn;
		private SboMatrixEditTextColumn m_shelfLifeMatrixShelfLifeColumn;
		private SboButton m_deleteButtonShelfLife;
		private SboDataTable m_qualityStatusDataTable;
		private SboMatrix m_qualityStatusMatrix;
		private SboMatrixLinkedButtonColumn m_qualityStatusMatrixCardCodeColumn;
		private SboButton m_deleteButtonQualityStatus;
		private SboDataTable m_zoneTypeDataTable;
		private SboMatrix m_zoneTypeMatrix;
		private SboButton m_deleteButtonZoneType;
		private SboDataTable m_warehouseDefaultLocationDataTable;
		private SboMatrix m_warehouseDefaultLocationMatrix;
		private SboButton m_deleteButtonWarehouseDefaultLocation;
		private SboDataTable m_udfAvailabilitiesDataTable;
		private SboMatrix m_udfAvailabilitiesMatrix;
		private SboButton m_deleteButtonUfAvailabilities;
		private SboDataTable m_packagingTypeDataTable;
		private SboMatrix m_packagingTypeMatrix;
		/// <summary>
		/// Typed column references for the packaging type grid: a combo box column for the code and
		/// an edit text column for the quantity.
		/// </summary>
		private SboMatrixComboBoxColumn m_packagingTypeMatrixPackagingTypeCodeColumn;
		private SboMatrixEditTextColumn m_packagingTypeMatrixQuantityColumn;
		private SboButton m_deleteButtonPackagingType;
		private SboDataTable m_batchAttributeDataTable;
		private SboMatrix m_batchAttributeMatrix;
		private SboButton m_deleteButtonbatchAttribute;
		private SboDataTable m_allergenDataTable;
		private SboMatrix m_allergenMatrix;
		private SboButton m_deleteButtonAllergen;
		private SboStaticText m_supplierItemDescriptionLabel;
		private SboMultiLineEditText m_supplierItemDescriptionText;
		private SboEditText m_supplierCatNumEditText;
		private SboDataTable m_minimumStockDataTable;
		private SboMatrix m_minimumStockMatrix;
		/// <summary>
		/// The minimum stock grid keeps two linked button columns, one for the card code and one
		/// for the warehouse.
		/// </summary>
		private SboMatrixLinkedButtonColumn m_minimumStockMatrixCardCodeColumn;
		private SboMatrixLinkedButtonColumn m_minimumStockMatrixWhsColumn;
		private SboButton m_deleteButtonMinimumStock;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the TordeniaItemMasterDataForm class.
		/// </summary>
		/// <param name="parent">Parent SBO addon.</param>
		/// <param name="formUID">Form UID.</param>
		/// <param name="parentForm">Form's parent SBO form.</param>
		public TordeniaItemMasterDataForm(SboAddOn parent, string formUID, SboForm parentForm) : base(parent, formUID, parentForm) {
			// Only four of the change flags are set here; the rest keep their default of false.
			m_shelfLifeChanged = false;
			m_qualityStatusChanged = false;
			m_itemZoneTypeChanged = true;
			m_itemPackagingTypeChanged = false;

			// Shelf life, quality status and minimum stock deletions are tracked as bare int keys
			// in lists. Duplicates are not rejected by List<int>, so adding the same key twice
			// stores it twice.
			m_deletedShelfLifes = new List<int>();
			m_deletedQualityStatusses = new List<int>();
			m_deletedMinimumStocks = new List<int>();
			// The dictionary-based trackers are created empty. Each one pairs an int key with the
			// deleted business object, so the object itself remains reachable after its row is
			// removed from the grid.
			m_deletedItemZoneTypes = new TordeniaDictionary<int, TordeniaItemZoneType>();
			m_deletedItemPackagingTypes = new TordeniaDictionary<int, TordeniaItemPackagingType>();
			m_deletedItemBatchAttributes = new TordeniaDictionary<int, TordeniaItemBatchAttribute>();
			m_deletedItemAllergens = new TordeniaDictionary<int, TordeniaItemAllergen>();
			m_deletedItemTordeniaWarehouseDefaultLocations = new TordeniaDictionary<int, TordeniaItemWarehouseDefaultLocation>();
			m_deletedItemUdfAvailabilities = new TordeniaDictionary<int, TordeniaItemUdfAvailability>();
		}

		#endregion
	}
}
