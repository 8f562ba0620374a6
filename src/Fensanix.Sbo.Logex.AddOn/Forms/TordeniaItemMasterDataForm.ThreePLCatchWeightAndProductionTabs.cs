/*
 * Builds the 3PL, catch-weight and production sub-tabs of the item master data form, and prepares
 * their combo boxes and matrices. The three Initialize_TordeniaSubTab_* methods add label/field
 * pairs to an XML item action. Each field is bound to a user field of OITM, and rows are stacked
 * with a top-value helper specific to each tab. Initialize_SetComboBoxValidValues looks up combo
 * items by ID, some of them created by those sub-tab methods, fills them and caches them in fields
 * shared across the partial class. Initialize_AddMatrixesForFensanixSubTabs builds nine matrices
 * in parallel and then disables them.
 */
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.SboXml;
using Fensanix.Foundation.WinGui;
using Fensanix.Sbo.Logex.Data;
using SAPbouiCOM;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
	public partial class TordeniaItemMasterDataForm : SboForm
	{
		#region Initialize methods
		/// <summary>
		/// Fills the sub-tab combo boxes and caches each one in a field of the partial class.
		/// Several IDs looked up here (TORDENIA_0234, 0236, 0121, 0123, 0125, 0251, 0271, 0129) are
		/// fields created by Initialize_TordeniaSubTab_CatchWeight and
		/// Initialize_TordeniaSubTab_Production, so those items must already be on the form. The
		/// work is split between two thread-pool tasks and the calling thread, which fills the
		/// production-tab combos itself before joining both tasks.
		/// </summary>
		private void Initialize_SetComboBoxValidValues()
		{
			// First batch: storage location type, pick types, serial format and the two GS1
			// measure type combos. Each combo is fetched, filled, then switched to show
			// descriptions.
			Task t_item_location_type = Task.Run(() =>
			{
				this.m_cmbItemStorageLocationType = this.Controls.Get<SboComboBox>("TORDENIA_0263");
				AddItemStorageLocationTypes(m_cmbItemStorageLocationType, true);
				m_cmbItemStorageLocationType.DisplayValidValueDescription = true;

				// Only the display mode is set for this combo; this method adds no valid values to
				// it.
				this.m_lowestSellablePackagingTypeComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0178");
				this.m_lowestSellablePackagingTypeComboBox.DisplayValidValueDescription = true;

				this.m_pickTypeComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0208");
				this.m_pickTypeComboBox.DisplayValidValueDescription = true;

				this.m_pickType2ComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0210");
				this.m_pickType2ComboBox.DisplayValidValueDescription = true;

				// Both pick type combos are filled by one call that takes them as a list.
				AddPickTypes(new List<SboComboBox>() { this.m_pickTypeComboBox, this.m_pickType2ComboBox }, true);

				this.m_serialNumberFormatComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0218");
				AddSerialFormat(m_serialNumberFormatComboBox, true);
				this.m_serialNumberFormatComboBox.DisplayValidValueDescription = true;
				
				// These are the fields TORDENIA_0234 and TORDENIA_0236 created on the catch-weight
				// tab, bound to U_TORDENIA_UMMT and U_TORDENIA_U2MT.
				m_cmbUomGS1MeasureType = Controls.Get<SboComboBox>("TORDENIA_0234");
				AddGS1MeasureTypes(m_cmbUomGS1MeasureType, true);
				m_cmbUomGS1MeasureType.DisplayValidValueDescription = true;

				m_cmbUom2GS1MeasureType = Controls.Get<SboComboBox>("TORDENIA_0236");
				AddGS1MeasureTypes(m_cmbUom2GS1MeasureType, true);
				m_cmbUom2GS1MeasureType.DisplayValidValueDescription = true;
			});

			// Second batch: the three UoM-to-use combos and the two catch-weight price calculation
			// combos, all of them fields placed on the catch-weight tab.
			Task t_uom_types = Task.Run(() =>
			{
				this.m_uomToUserForInventoryTransitionsComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0121");
				AddUomToUse(m_uomToUserForInventoryTransitionsComboBox, true, false);
				this.m_uomToUserForInventoryTransitionsComboBox.DisplayValidValueDescription = true;

				this.m_uomToUserForPurchaseComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0123");
				AddUomToUse(m_uomToUserForPurchaseComboBox, true, false);
				this.m_uomToUserForPurchaseComboBox.DisplayValidValueDescription = true;

				this.m_uomToUserForSalesComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0125");
				AddUomToUse(m_uomToUserForSalesComboBox, true, false);
				this.m_uomToUserForSalesComboBox.DisplayValidValueDescription = true;

				// The sales and purchase price calculation combos (U_TORDENIA_PCSA and
				// U_TORDENIA_PCPU) are filled by separate calls to the same helper.
				m_cmbCatchWeightPriceCalculationForSales = Controls.Get<SboComboBox>("TORDENIA_0251");
				AddCatchWeightPriceCalculation(m_cmbCatchWeightPriceCalculationForSales, true);
				m_cmbCatchWeightPriceCalculationForSales.DisplayValidValueDescription = true;

				m_cmbCatchWeightPriceCalculationForPurchase = Controls.Get<SboComboBox>("TORDENIA_0271");
				AddCatchWeightPriceCalculation(m_cmbCatchWeightPriceCalculationForPurchase, true);
				m_cmbCatchWeightPriceCalculationForPurchase.DisplayValidValueDescription = true;
			});

			// for production tab
			this.m_qualityStatusProductionComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0129");
			// Each of the four quality status combos is filled by its own call to
			// AddQualityStatusCodes.
			AddQualityStatusCodes(m_qualityStatusProductionComboBox, true);
			this.m_qualityStatusProductionComboBox.DisplayValidValueDescription = true;

			this.m_quarantinedQualityStatusReceptionComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0053");
			AddQualityStatusCodes(m_quarantinedQualityStatusReceptionComboBox, true);
			this.m_quarantinedQualityStatusReceptionComboBox.DisplayValidValueDescription = true;

			this.m_releasedQualityStatusReceptionComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0144");
			AddQualityStatusCodes(m_releasedQualityStatusReceptionComboBox, true);
			this.m_releasedQualityStatusReceptionComboBox.DisplayValidValueDescription = true;

			this.m_qualityStatusAfterSalesReturnComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0055");
			AddQualityStatusCodes(m_qualityStatusAfterSalesReturnComboBox, true);
			this.m_qualityStatusAfterSalesReturnComboBox.DisplayValidValueDescription = true;

			this.m_remainingQuantityByDefaultComboBox = this.Controls.Get<SboComboBox>("TORDENIA_0302");
			// Unlike the other helpers, AddRemainigQuantityValues takes only the combo.
			AddRemainigQuantityValues(m_remainingQuantityByDefaultComboBox);
			this.m_remainingQuantityByDefaultComboBox.DisplayValidValueDescription = true;

			// Joining both tasks means every cached combo field is assigned and filled before the
			// method returns. If a task failed, Wait throws an AggregateException, and a failure
			// in the first task leaves the second one unjoined here.
			t_item_location_type.Wait();
			t_uom_types.Wait();

		}
		/// <summary>
		/// Builds the nine sub-tab matrices concurrently, each on its own thread-pool task.
		/// </summary>
		private void Initialize_AddMatrixesForFensanixSubTabs()
		{
			Task t_qmatrix = Task.Run(() => AddQualityStatusMatrix());
			Task t_mmatrix = Task.Run(() => AddMinimumStockMatrix());
			Task t_zmatrix = Task.Run(() => AddZoneTypeMatrix());
			Task t_wmatrix = Task.Run(() => AddDefaultWarehouseLocationOrZoneMatrix());
			Task t_uMatrix = Task.Run(() => AddItemUdfMatrix());
			Task t_pmatrix = Task.Run(() => AddPackagingTypeMatrix());
			Task t_battrmatrix = Task.Run(() => AddBatchAttributeMatrix());
			Task t_allergenmatrix = Task.Run(() => AddAllergenMatrix());
			Task t_shelflifematrix = Task.Run(() => AddShelfLifeMatrix());

			// The order of the joins does not change the result. Wait rethrows a failed task's
			// exception as an AggregateException, which ends the method before the remaining waits
			// and before the matrices are disabled.
			t_qmatrix.Wait();
			t_mmatrix.Wait();
			t_zmatrix.Wait();
			t_wmatrix.Wait();
			t_pmatrix.Wait();
			t_battrmatrix.Wait();
			t_allergenmatrix.Wait();
			t_shelflifematrix.Wait();
			t_uMatrix.Wait();

			// Runs only after all nine joins, so it acts on every matrix built above and leaves
			// them disabled.
			EnableMatrixes(false);
		}
		/// <summary>
		/// Adds the two 3PL price fields, bound to U_TORDENIA_3PIP and U_TORDENIA_3POP, to the XML
		/// item action. i stays 0, so both fields share the left position from GetLeftValueTab(0)
		/// and take their tops from GetNextTopValueThreePLTab.
		/// </summary>
		private void Initialize_TordeniaSubTab_3PL(SboXmlFormItemAction itemActionAdd)
		{
			int i = 0;

			// The arguments are the label ID, field ID, table, user field, left, top, caption and
			// translation key, followed by a number. That number is 107 for every 3PL item, 105 on
			// catch weight and 104 on production, so a new item should reuse its tab's value.
			SboXmlFormItem label3pInbound = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0244",
				"TORDENIA_0245",
				"OITM",
				"U_TORDENIA_3PIP",
				GetLeftValueTab(i),
				this.GetNextTopValueThreePLTab(i),
				"3PL inbound price",
				"Logex.AddOn.ItemMasterDataForm.Lbl3PLInboundPrice",
				107);
			// Every item added here links to TORDENIA_0102, so they are all tied to that item on the
			// form.
			label3pInbound.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label3pOutbound = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0246",
				"TORDENIA_0247",
				"OITM",
				"U_TORDENIA_3POP",
				GetLeftValueTab(i),
				GetNextTopValueThreePLTab(i),
				"3PL outbound price",
				"Logex.AddOn.ItemMasterDataForm.Lbl3PLOutboundPrice",
				107);
			label3pOutbound.LinkTo = "TORDENIA_0102";
		}
		/// <summary>
		/// Lays out the catch-weight sub-tab: check boxes, edit fields and combo boxes bound to
		/// U_TORDENIA_* fields of OITM, placed one per row from GetNextTopValueCatchWeightTab. The
		/// combos created here get their valid values only at runtime, in
		/// Initialize_SetComboBoxValidValues.
		/// </summary>
		private void Initialize_TordeniaSubTab_CatchWeight(SboXmlFormItemAction itemActionAdd)
		{
			int i = 0;

			// The variable is named after the 3PL field, but this item is the catch-weight check
			// box bound to U_TORDENIA_ICAW.
			SboXmlFormItem label3pInbound = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0231",
				"TORDENIA_0232",
				"OITM",
				"U_TORDENIA_ICAW",
				GetLeftValueTab(i),
				this.GetNextTopValueCatchWeightTab(i),
				"Is catch weight item?",
				"Logex.AddOn.ItemMasterDataForm.LblCatchWeight",
				105);
			label3pInbound.LinkTo = "TORDENIA_0102";

			SboXmlFormItem labelUomGS1MeasureType = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0233",
				"TORDENIA_0234",
				"OITM",
				"U_TORDENIA_UMMT",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Uom GS1 measure type",
				"Logex.AddOn.ItemMasterDataForm.LblUomGS1MeasureType",
				105);

			labelUomGS1MeasureType.LinkTo = "TORDENIA_0102";
			SboXmlFormItem labelUom2GS1MeasureType = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0235",
				"TORDENIA_0236",
				"OITM",
				"U_TORDENIA_U2MT",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Uom2 GS1 measure type",
				"Logex.AddOn.ItemMasterDataForm.LblUom2GS1MeasureType",
				105);
			labelUom2GS1MeasureType.LinkTo = "TORDENIA_0102";

			// The top is read once and reused, so the field and the trailing text below sit on one
			// row that reads "1 uom = <value> uom 2".
			int top = GetNextTopValueCatchWeightTab(i);
			SboXmlFormItem ltem_udf = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0108",
				"TORDENIA_0109",
				"OITM",
				"U_TORDENIA_DQUM",
				GetLeftValueTab(i),
				top,
				"1 uom = ",
				"Logex.AddOn.ItemMasterDataForm.LblUomDefaultQuantity",
				105);
			// The returned item is the bound field (its Specific carries the data binding). Width
			// therefore narrows the U_TORDENIA_DQUM field to 85, so the text at left 314 can
			// follow it on the row.
			ltem_udf.Width = 85;
			ltem_udf.LinkTo = "TORDENIA_0102";
			// Plain text with no field, at a fixed left of 314 rather than GetLeftValueTab, using
			// the saved top. Its ID is the label ID with a trailing underscore.
			SboXmlFormItem lbl_uomQuantityBase = AddStaticText(itemActionAdd,
				"TORDENIA_0108_",
				314,
				top,
				"uom 2",
				"Logex.AddOn.ItemMasterDataForm.LblUomDefaultQuantityBase",
				105);
			lbl_uomQuantityBase.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label_weightTolerance = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0248",
				"TORDENIA_0249",
				"OITM",
				"U_TORDENIA_CWTO",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Weight tolerance %",
				"Logex.AddOn.ItemMasterDataForm.LblCatchWeightTolerancePercentage",
				105);
			label_weightTolerance.LinkTo = "TORDENIA_0102";


			// The purchase, inventory and sales UoM combos are created here in that order.
			// Initialize_SetComboBoxValidValues later fills them through their field IDs
			// TORDENIA_0123, 0121 and 0125.
			SboXmlFormItem label_uom_to_use_for_purchase = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0122",
				"TORDENIA_0123",
				"OITM",
				"U_TORDENIA_UMPU",
				GetLeftValueTab(i),
				 GetNextTopValueCatchWeightTab(i),
				"Uom to use for purchase",
				"Logex.AddOn.ItemMasterDataForm.LblUomToUseForPurchase",
				105);
			label_uom_to_use_for_purchase.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label_log_car_for_use_for_inventory_transitions = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0120",
				"TORDENIA_0121",
				"OITM",
				"U_TORDENIA_UMIT",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Uom to use for inventory",
				"Logex.AddOn.ItemMasterDataForm.LblUomToUseForInventoryTransition",
				105);
			label_log_car_for_use_for_inventory_transitions.LinkTo = "TORDENIA_0102";


			SboXmlFormItem label_uom_to_use_for_sales = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0124",
				"TORDENIA_0125",
				"OITM",
				"U_TORDENIA_UMSA",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Uom to use for sales",
				"Logex.AddOn.ItemMasterDataForm.LblUomToUseForSales",
				105);

			label_uom_to_use_for_sales.LinkTo = "TORDENIA_0102";


			int topNextLine =GetNextTopValueCatchWeightTab(i);

			SboXmlFormItem label_price_calculation_for_sales = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0250",
				"TORDENIA_0251",
				"OITM",
				"U_TORDENIA_PCSA",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Price calculation for sales",
				"Logex.AddOn.ItemMasterDataForm.LblPriceCalculationForSales",
				105);

			label_price_calculation_for_sales.LinkTo = "TORDENIA_0102";


			SboXmlFormItem label_price_calculation_for_purchase = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0270",
				"TORDENIA_0271",
				"OITM",
				"U_TORDENIA_PCPU",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Price calculation for purchase",
				"Logex.AddOn.ItemMasterDataForm.LblPriceCalculationForPurchase",
				105);

			label_price_calculation_for_purchase.LinkTo = "TORDENIA_0102";


			int topNextLine_2 =GetNextTopValueCatchWeightTab(i);

			SboXmlFormItem label_catchWeight_scan_weight_for_eachCase = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0264",
				"TORDENIA_0265",
				"OITM",
				"U_TORDENIA_CWSC",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				"Scan weight for each case?",
				"Logex.AddOn.ItemMasterDataForm.LblCatchWeightScanWeightForEachCase",
				105);
			label_catchWeight_scan_weight_for_eachCase.LinkTo = "TORDENIA_0102";

			// Bound to U_TORDENIA_CWQC as a formatted field even though the caption reads like a yes/no
			// question.
			SboXmlFormItem label_catchWeight_allow_zero_weight = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0266",
				"TORDENIA_0267",
				"OITM",
				"U_TORDENIA_CWQC",
				GetLeftValueTab(i),
				GetNextTopValueCatchWeightTab(i),
				 "Scan weight for each piece?",
				"Logex.AddOn.ItemMasterDataForm.LblCatchWeightQuantityInCase",
				105);

			label_catchWeight_allow_zero_weight.LinkTo = "TORDENIA_0102";

			int topNextLine_3 = GetNextTopValueCatchWeightTab(i);

			SboXmlFormItem label_record_weight_details_during_picking = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0268",
				"TORDENIA_0269",
				"OITM",
				"U_TORDENIA_PRWD",
				GetLeftValueTab(i), GetNextTopValueCatchWeightTab(i),
				"Record weight details during picking?", "Logex.AddOn.ItemMasterDataForm.LblPickingRecordsWeightDetails", 105);
			label_record_weight_details_during_picking.LinkTo = "TORDENIA_0102";

		}
		/// <summary>
		/// Lays out the production sub-tab. Most rows use i = 0, and the production remarks field
		/// uses i = 1. Two combos here, expiry definition and weigh order strategy, get their valid
		/// values written into the form XML instead of being filled at runtime.
		/// </summary>
		private void Initialize_TordeniaSubTab_Production(SboXmlFormItemAction itemActionAdd)
		{
			int i = 0;

			// Its field TORDENIA_0129 receives quality status codes in
			// Initialize_SetComboBoxValidValues.
			SboXmlFormItem label_quality_status = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0128",
				"TORDENIA_0129",
				"OITM",
				"U_TORDENIA_QSPR",
				GetLeftValueTab(i),
				this.GetNextTopValueProductionTab(i),
				"Quality status production",
				"Logex.AddOn.ItemMasterDataForm.LblQualityStatusProduction",
				104);
			label_quality_status.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label_default_lca = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0182",
				"TORDENIA_0183",
				"OITM",
				"U_TORDENIA_DLCP",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Default log. car. production",
				"Logex.AddOn.ItemMasterDataForm.LblDefaultLogisticCarrierProduction",
				104);
			label_default_lca.LinkTo = "TORDENIA_0102";

			SboXmlFormItem specific_label_expiry_def = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0131",
				"TORDENIA_0132",
				"OITM",
				"U_TORDENIA_EXDP",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Expiry def. for production",
				"Logex.AddOn.ItemMasterDataForm.LblExpiryDefProduction",
				104);
			// DisplayDesc and LinkTo are set on the item itself, so replacing its Specific below
			// leaves them in place.
			specific_label_expiry_def.DisplayDesc = 1;
			specific_label_expiry_def.LinkTo = "TORDENIA_0102";
			// The combo's default specific is replaced by a new one that copies its data binding
			// and form-mode setting, so the field stays bound to U_TORDENIA_EXDP while getting its own
			// list of valid values.
			SboXmlFormComboBoxSpecific sboXmlFormComboBoxSpecific = new SboXmlFormComboBoxSpecific();
			sboXmlFormComboBoxSpecific.AffectsFormMode = specific_label_expiry_def.Specific.AffectsFormMode;
			sboXmlFormComboBoxSpecific.DataBind = specific_label_expiry_def.Specific.DataBind;
			sboXmlFormComboBoxSpecific.ValidValues = new List<SboXmlValidValueAction> { new SboXmlValidValueAction() };
			// LoadExpiryDefinitions writes the expiry definitions into the single valid-value
			// action. The choices are therefore part of the form XML when the form is created, and
			// this combo is not filled again in Initialize_SetComboBoxValidValues.
			LoadExpiryDefinitions(sboXmlFormComboBoxSpecific.ValidValues[0]);
			// The swap has to follow the copies above, because the new specific reads
			// AffectsFormMode and DataBind from the old one, which is dropped here.
			specific_label_expiry_def.Specific = sboXmlFormComboBoxSpecific;

			SboXmlFormItem label_auto_lineup_selection = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0147",
				"TORDENIA_0148",
				"OITM",
				"U_TORDENIA_ALUS",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Auto line up selection",
				"Logex.AddOn.ItemMasterDataForm.LblAutoLineUpSelection",
				104);
			label_auto_lineup_selection.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label_additional_pick = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0195",
				"TORDENIA_0196",
				"OITM",
				"U_TORDENIA_APPP",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Additional pick for production percentage",
				"Logex.AddOn.ItemMasterDataForm.LblAdditionalPickForProductionPercentage",
				104);
			label_additional_pick.LinkTo = "TORDENIA_0102";

			SboXmlFormItem label_allowed_pick_deviation = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0197",
				"TORDENIA_0198",
				"OITM",
				"U_TORDENIA_APDP",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Allowed production deviation percentage",
				"Logex.AddOn.ItemMasterDataForm.LblAllowedProductionDeviationPercentage",
				104);
			label_allowed_pick_deviation.LinkTo = "TORDENIA_0102";

			// The variable name does not match: this field is the default production quantity
			// (U_TORDENIA_DPQT).
			SboXmlFormItem label_use_for_time_registration = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.EditText,
				"TORDENIA_0199",
				"TORDENIA_0200",
				"OITM",
				"U_TORDENIA_DPQT",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Default production quantity",
				"Logex.AddOn.ItemMasterDataForm.LblDefaultProductionQuantity",
				104);
			label_use_for_time_registration.LinkTo = "TORDENIA_0102";

			// The variable name does not match: this check box is "use for time registration"
			// (U_TORDENIA_UFTR).
			SboXmlFormItem label_staging_bins = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0219",
				"TORDENIA_0220",
				"OITM",
				"U_TORDENIA_UFTR",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Use for time registration",
				"Logex.AddOn.ItemMasterDataForm.LblUseForTimeRegistration",
				104);

			label_staging_bins.LinkTo = "TORDENIA_0102";



			SboXmlFormItem specific_label_weigh_strategy = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ComboBox,
				"TORDENIA_0272",
				"TORDENIA_0273",
				"OITM",
				"U_TORDENIA_WOST",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				 "Weigh order strategy",
				"Logex.AddOn.ItemMasterDataForm.LblWeighOrderStrategy",
				104);
			specific_label_weigh_strategy.DisplayDesc = 1;
			specific_label_weigh_strategy.LinkTo = "TORDENIA_0102";
			// Same replacement as for the expiry definition combo: the U_TORDENIA_WOST binding and
			// the form-mode flag are copied, then LoadWeighStrategy supplies the valid values into
			// the XML.
			SboXmlFormComboBoxSpecific sboXmlFormComboBoxSpecificWeighing = new SboXmlFormComboBoxSpecific();
			sboXmlFormComboBoxSpecificWeighing.AffectsFormMode = specific_label_weigh_strategy.Specific.AffectsFormMode;
			sboXmlFormComboBoxSpecificWeighing.DataBind = specific_label_weigh_strategy.Specific.DataBind;
			sboXmlFormComboBoxSpecificWeighing.ValidValues = new List<SboXmlValidValueAction> { new SboXmlValidValueAction() };
			this.LoadWeighStrategy(sboXmlFormComboBoxSpecificWeighing.ValidValues[0]);
			specific_label_weigh_strategy.Specific = sboXmlFormComboBoxSpecificWeighing;



			SboXmlFormItem label_weightcapturen_production = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.CheckBox,
				"TORDENIA_0299",
				"TORDENIA_0300",
				"OITM",
				"U_TORDENIA_WCPR",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				"Weight captrue needed during production?",
				"Logex.AddOn.ItemMasterDataForm.LblWeightCaptureNeededProd",
				104);

			label_weightcapturen_production.LinkTo = "TORDENIA_0102";


			// From here i is 1, so the remarks field takes its left from GetLeftValueTab(1) and
			// its top from GetNextTopValueProductionTab(1), instead of the index-0 values used
			// above.
			i = 1;
			SboXmlFormItem specific_label_remarks = AddStaticTextAndEditField(itemActionAdd,
				SboControlType.ExtendedEdit,
				"TORDENIA_0186",
				"TORDENIA_0187",
				"OITM",
				"U_TORDENIA_PRMR",
				GetLeftValueTab(i),
				GetNextTopValueProductionTab(i),
				 "Production remarks",
				"Logex.AddOn.ItemMasterDataForm.LblProductionRemarks",
				104);
			specific_label_remarks.LinkTo = "TORDENIA_0102";
			// At height 56 this extended edit is taller than the single-row items above it.
			// ScrollBars is set on its Specific rather than on the item.
			specific_label_remarks.Height = 56;
			specific_label_remarks.Specific.ScrollBars = 2;

			int next_top = GetNextTopValueProductionTab(i);
			next_top = GetNextTopValueProductionTab(i);
			next_top = GetNextTopValueProductionTab(i);
			next_top = GetNextTopValueProductionTab(i);
		}
		#endregion
	}
}
