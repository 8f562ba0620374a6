/*
 * Builds the container management form once it has loaded from its SRF resource. It registers date
 * and text user data sources and binds the line data table to m_currentContainerLines, column by
 * column. It then fetches the matrix and header controls, hooks their event handlers and fills the
 * combo boxes from an SBO connection. Next it either starts a new container or loads existing form
 * data, and reads two controller parameters from the default database. Last, it prepares search
 * definitions, toggles menus and sets the form mode. CurrentContainer must be non-null by the end,
 * because its DocEntry is read there without a check.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbouiCOM;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
  [SboForm(SboFormLoadType.XmlFile, "TORDENIA_0040", "TORDENIA_0038", SBOResourceFileName = @"Fensanix.Sbo.Logex.AddOnPlugin.Forms.Srf.TordeniaContainerManagementForm.srf")]
  public partial class TordeniaContainerManagementForm : SboForm
  {
    public override void Initialize()
    {
      // Form settings are switched on before base.Initialize runs, so they are already enabled
      // while the base form sets itself up.
      InternalSboFormObject.Settings.Enabled = true;

      // The base form is initialized before any control, data table or data source is looked up
      // below.
      base.Initialize();
      // Called before the customer and supplier choose-from-lists are added further down, so it
      // runs without them being registered.
      SetChooseFromList();

      // "SODS" and "PODS" are added as Date sources, like the TORDENIA_DT_*
      // sources below.
      base.UserDataSources.Add("SODS", SboUserDataSourceDataType.Date);
      // Neither "SODS" nor "PODS" is bound to a control within this method.
      base.UserDataSources.Add("PODS", SboUserDataSourceDataType.Date);
      this.Title = "Container management";
      this.LocalizationKey = "Logex.AddOn.ContainerManagementForm";
      // A hidden helper field that is created in code, not taken from the SRF.
      m_dummy = this.Controls.Add<SboEditText>("TORDENIA_DUMMY");
      // It is enabled, and further down it is made ActiveControl.
      m_dummy.Enabled = true;
      // The negative coordinates put the field above and to the left of the form's origin, outside
      // the visible area.
      m_dummy.Location = new Point(-110, -10);

      // The seven date sources are added in the order 1, 2, 4, 3, 6, 5, 7. Each is bound by name
      // further down: 1 departure, 2 arrival, 3 ETA port, 4 report-empty, 5 actual dehire, 6
      // actual arrival to port, 7 actual delivery. They must exist before those BindToDataSource
      // calls run.
      this.UserDataSources.Add("TORDENIA_DT_1", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_2", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_4", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_3", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_6", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_5", SboUserDataSourceDataType.Date);
      this.UserDataSources.Add("TORDENIA_DT_7", SboUserDataSourceDataType.Date);

      // The data table comes from the form definition. Its rows come from m_currentContainerLines,
      // so the grid shows whatever that collection holds.
      m_dataTable = this.DataTables.Get("TORDENIA_0002");
      m_dataTable.DataSource = m_currentContainerLines;
      // Each of the 22 data table columns is bound to a member of the same name. Two field names
      // differ from the bound names: QuantityPerUom and SapWhs.
      m_dataTableLineNumColumn = m_dataTable.Columns.Get("LineNum");
      m_dataTableLineNumColumn.Bind("LineNum");
      m_dataTableBaseEntryColumn = m_dataTable.Columns.Get("BaseEntry");
      m_dataTableBaseEntryColumn.Bind("BaseEntry");
      m_dataTableBaseDocNumColumn = m_dataTable.Columns.Get("BaseDocNum");
      m_dataTableBaseDocNumColumn.Bind("BaseDocNum");
      m_dataTableCardCodeColumn = m_dataTable.Columns.Get("CardCode");
      m_dataTableCardCodeColumn.Bind("CardCode");
      m_dataTableCardNameColumn = m_dataTable.Columns.Get("CardName");
      m_dataTableCardNameColumn.Bind("CardName");
      m_dataTableTotalVolumeColumn = m_dataTable.Columns.Get("TotalVolume");
      m_dataTableTotalVolumeColumn.Bind("TotalVolume");
      m_dataTableDueDateColumn = m_dataTable.Columns.Get("DueDate");
      m_dataTableDueDateColumn.Bind("DueDate");
      m_dataTableBaseLineColumn = m_dataTable.Columns.Get("BaseLine");
      m_dataTableBaseLineColumn.Bind("BaseLine");
      m_dataTableItemCodeColumn = m_dataTable.Columns.Get("ItemCode");
      m_dataTableItemCodeColumn.Bind("ItemCode");
      m_dataTableItemNameColumn = m_dataTable.Columns.Get("ItemName");
      m_dataTableItemNameColumn.Bind("ItemName");
      m_dataTableTotalWeightColumn = m_dataTable.Columns.Get("TotalWeight");
      m_dataTableTotalWeightColumn.Bind("TotalWeight");
      m_dataTableTotalPriceColumn = m_dataTable.Columns.Get("TotalPrice");
      m_dataTableTotalPriceColumn.Bind("TotalPrice");
      m_dataTableTotalQuantityColumn = m_dataTable.Columns.Get("TotalQuantity");
      m_dataTableTotalQuantityColumn.Bind("TotalQuantity");
      m_dataTableTotalOpenQuantityColumn = m_dataTable.Columns.Get("TotalOpenQuantity");
      m_dataTableTotalOpenQuantityColumn.Bind("TotalOpenQuantity");
      m_dataTableUomColumn = m_dataTable.Columns.Get("Uom");
      m_dataTableUomColumn.Bind("Uom");
      m_dataTableQtyPerUomColumn = m_dataTable.Columns.Get("QuantityPerUom");
      m_dataTableQtyPerUomColumn.Bind("QuantityPerUom");
      m_dataTableOpenVolumeColumn = m_dataTable.Columns.Get("OpenVolume");
      m_dataTableOpenVolumeColumn.Bind("OpenVolume");
      m_dataTableOpenWeightColumn = m_dataTable.Columns.Get("OpenWeight");
      m_dataTableOpenWeightColumn.Bind("OpenWeight");
      m_dataTableOpenPriceColumn = m_dataTable.Columns.Get("OpenPrice");
      m_dataTableOpenPriceColumn.Bind("OpenPrice");
      m_dataTableDocumentTypeColumn = m_dataTable.Columns.Get("DocumentType");
      m_dataTableDocumentTypeColumn.Bind("DocumentType");
      // DocumentTypeHidden is bound here but has no matching matrix column among those fetched
      // below.
      m_dataTableDocumentTypeHiddenColumn = m_dataTable.Columns.Get("DocumentTypeHidden");
      m_dataTableDocumentTypeHiddenColumn.Bind("DocumentTypeHidden");
      m_dataTableWhsColumn = m_dataTable.Columns.Get("SapWhs");
      m_dataTableWhsColumn.Bind("SapWhs");
      // The matrix columns are fetched by their SRF ids, which do not follow the order of the data
      // table columns. For example, TORDENIA_C_018 is the open quantity and C_013 is the unit of
      // measure.
      m_itemsMatrix = this.Controls.Get<SboMatrix>("TORDENIA_MATRIX");
      // The matrix is fetched by id. Its 21 columns, TORDENIA_C_000 to C_020, are each cached in a
      // field.
      m_itemsMatrix.LocalizationKey = "Logex.AddOn.ContainerManagementForm.Matrix";

      // With Auto selection mode, row selection is left to the matrix itself rather than driven
      // from code.
      m_itemsMatrix.SelectionMode = SboMatrixSelectionMode.Auto;
      // Link presses and validation events are routed to the form's own handlers before the
      // columns are read.
      m_itemsMatrix.LinkPressed += m_itemsMatrix_LinkPressed;
      m_itemsMatrix.Validate += m_itemsMatrix_Validate;
      ((SboControl)m_itemsMatrix).Enabled = true;
      m_itemsMatrixLineNumberColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_000");
      // The BaseEntry column is the only linked-button column. Pressing its arrow raises
      // LinkPressed, hooked above.
      m_itemsMatrixBaseEntryColumn = m_itemsMatrix.Columns.Get<SboMatrixLinkedButtonColumn>("TORDENIA_C_001");
      m_itemsMatrixBaseDocNumColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_002");
      m_itemsMatrixCardCodeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_003");
      m_itemsMatrixCardNameColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_004");
      m_itemsMatrixTotalVolumeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_005");
      m_itemsMatrixDueDateColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_006");
      m_itemsMatrixBaseLineColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_007");
      m_itemsMatrixItemCodeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_008");
      m_itemsMatrixItemNameColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_009");
      m_itemsMatrixTotalWeightColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_010");
      m_itemsMatrixTotalPriceColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_011");
      m_itemsMatrixTotalQuantityColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_012");
      // The open quantity column is explicitly made editable. The other columns keep whatever
      // editability the SRF gives them.
      m_itemsMatrixTotalOpenQuantityColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_018");
      m_itemsMatrixTotalOpenQuantityColumn.Editable = true;
      m_itemsMatrixUomColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_013");
      m_itemsMatrixQtyPerUomColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_014");
      m_itemsMatrixOpenWeightColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_015");
      m_itemsMatrixOpenPriceColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_016");
      m_itemsMatrixOpenVolumeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_017");
      m_itemsMatrixDocumentTypeColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_019");
      m_itemsMatrixWhsColumn = m_itemsMatrix.Columns.Get<SboMatrixEditTextColumn>("TORDENIA_C_020");

      // OK is handled through ItemPressed, while every other button below uses Click.
      m_btnOk = Controls.Get<SboButton>("1");
      m_btnOk.ItemPressed += m_btnOk_ItemPressed;
      // Making "1" the default button ties the Enter key to the OK button's handler.
      DefButton = "1";

      m_btnCancel = Controls.Get<SboButton>("2");
      m_btnCancel.Click += m_btnCancel_Click;

      m_btnClose = Controls.Get<SboButton>("TORDENIA_BTN_CL");
      m_btnClose.Click += m_btnClose_Click;
      m_btnClose.LocalizationKey = "Logex.AddOn.ContainerManagementForm.BtnClose";

      m_btnAddLine = Controls.Get<SboButton>("TORDENIA_BTN_AD");
      m_btnAddLine.Click += m_btnAddLine_Click;
      m_btnAddLine.LocalizationKey = "Logex.AddOn.ContainerManagementForm.BtnAddLine";

      m_btnImportLines = Controls.Get<SboButton>("TORDENIA_BTN_IM");
      m_btnImportLines.Click += m_btnImportLines_Click;
      m_btnImportLines.LocalizationKey = "Logex.AddOn.ContainerManagementForm.BtnImport";

      m_btnDeleteLine = Controls.Get<SboButton>("TORDENIA_BTN_DE");
      m_btnDeleteLine.Click += m_btnDeleteLine_Click;
      m_btnDeleteLine.LocalizationKey = "Logex.AddOn.ContainerManagementForm.BtnDeleteLine";

      m_txtCardCode = Controls.Get<SboEditText>("TORDENIA_E_021");
      // Changing the card code counts as an edit to the record. The card name next to it does not,
      // since it has AffectsFormMode false.
      m_txtCardCode.AffectsFormMode = true;

      m_lblCardCode = Controls.Get<SboStaticText>("TORDENIA_L_021");
      m_lblCardCode.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblCardCode";

      m_txtCardName = Controls.Get<SboEditText>("TORDENIA_E_021A");
      m_txtCardName.AffectsFormMode = false;

      // Adds the "DS_C" source that backs the card code field; the field is bound to it below. Two
      // partner lists are created, filtered on CardType "C" and "S". The field starts on the
      // customer list (TORDENIA_CL_03). The supplier list (TORDENIA_CL_04) is registered here but
      // not attached in this method.
      m_customerUserDataSource = this.UserDataSources.Add("DS_C", SboUserDataSourceDataType.ShortText);
      // The third argument is false for both partner lists.
      m_customerChooseFromList = this.ChooseFromLists.Add(
        "TORDENIA_CL_03",
        SboBusinessObjectType.BusinessPartner,
        false);
      m_customerChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "C");

      m_supplierChooseFromList = this.ChooseFromLists.Add(
        "TORDENIA_CL_04",
        SboBusinessObjectType.BusinessPartner,
        false);
      m_supplierChooseFromList.Conditions.Add("CardType", SboConditionOperation.Equal, "S");

      // The card code field is bound to "DS_C" before its choose-from-list is attached. A pick
      // then lands in that source through the CardCode alias.
      m_txtCardCode.BindToUserDataSource("DS_C");
      m_txtCardCode.SetChooseFromList("TORDENIA_CL_03", "CardCode");
      // Selections from the list are passed to m_txtCardCode_ChooseFromList.
      m_txtCardCode.ChooseFromList += m_txtCardCode_ChooseFromList;

      // Shipping type and incident type stay enabled. Their values are filled inside the SBO
      // connection block below.
      m_cmbShippingType = this.Controls.Get<SboComboBox>("TORDENIA_E_022");
      m_cmbShippingType.AffectsFormMode = true;
      m_cmbShippingType.DisplayValidValueDescription = true;
      m_lblShippingType = this.Controls.Get<SboStaticText>("TORDENIA_L_022");
      m_lblShippingType.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblShippingType";

      m_cmbIncidentType = this.Controls.Get<SboComboBox>("TORDENIA_E_023");
      m_cmbIncidentType.AffectsFormMode = true;
      m_cmbIncidentType.DisplayValidValueDescription = true;
      m_lblIncidentType = this.Controls.Get<SboStaticText>("TORDENIA_L_023");
      m_lblIncidentType.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblIncidentType";

      m_txtExpeditionNumber = this.Controls.Get<SboEditText>("TORDENIA_E_019");
      m_txtExpeditionNumber.AffectsFormMode = true;
      m_lblExpeditionNumber = this.Controls.Get<SboStaticText>("TORDENIA_L_019");
      m_lblExpeditionNumber.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblExpeditionNumber";

      m_txtBillOfLadingNumber = this.Controls.Get<SboEditText>("TORDENIA_E_031");
      m_txtBillOfLadingNumber.AffectsFormMode = true;
      m_lblBillOfLadingNumber = this.Controls.Get<SboStaticText>("TORDENIA_L_031");
      m_lblBillOfLadingNumber.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblBillOfLadingNumber";

      m_txtPODRef = this.Controls.Get<SboEditText>("TORDENIA_E_032");
      m_txtPODRef.AffectsFormMode = true;
      m_lblPODRef = this.Controls.Get<SboStaticText>("TORDENIA_L_032");
      m_lblPODRef.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblPODRef";

      m_txtNumberOfPackages = this.Controls.Get<SboEditText>("TORDENIA_E_020");
      m_txtNumberOfPackages.AffectsFormMode = true;
      m_lblNumberOfPackages = this.Controls.Get<SboStaticText>("TORDENIA_L_020");
      m_lblNumberOfPackages.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblNumberOfPackages";
      // The packages count is checked in its own Validate handler.
      m_txtNumberOfPackages.Validate += m_txtNumberOfPackages_Validate;

      m_txtVoyageDays = this.Controls.Get<SboEditText>("TORDENIA_E_028");
      m_txtVoyageDays.AffectsFormMode = true;
      // Voyage days also has its own Validate handler.
      m_txtVoyageDays.Validate += m_txtVoyageDays_Validate;
      m_lblVoyageDays = this.Controls.Get<SboStaticText>("TORDENIA_L_028");
      m_lblVoyageDays.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblVoyageDays";

      m_docEntryEditText = this.Controls.Get<SboEditText>("TORDENIA_E_001");
      m_docEntryEditText.AffectsFormMode = true;
      m_docEntryStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_001");
      m_docEntryStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblDocEntry";

      m_dateOfDepartureEditText = this.Controls.Get<SboEditText>("TORDENIA_E_002");
      m_dateOfDepartureEditText.AffectsFormMode = true;
      // Only the departure date gets a Validate handler among the date fields bound here.
      m_dateOfDepartureEditText.Validate += m_dateOfDepartureEditText_Validate;
      m_dateOfDepartureEditText.BindToDataSource("", "TORDENIA_DT_1");
      m_dateOfDepartureStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_002");
      m_dateOfDepartureStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblDateOfDeparture";

      m_dateOfArrivalEditText = this.Controls.Get<SboEditText>("TORDENIA_E_003");
      m_dateOfArrivalEditText.AffectsFormMode = true;
      // The arrival date is disabled, so the user cannot type into it, even though it is bound to
      // a date source.
      m_dateOfArrivalEditText.Enabled = false;
      m_dateOfArrivalEditText.BindToDataSource("", "TORDENIA_DT_2");
      m_dateOfArrivalStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_003");
      m_dateOfArrivalStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblDateOfArrival";

      m_txtETAPort = this.Controls.Get<SboEditText>("TORDENIA_E_029");
      m_txtETAPort.AffectsFormMode = true;
      m_txtETAPort.BindToDataSource("", "TORDENIA_DT_3");
      // The ETA-to-port date is the second bound date field with a Validate handler.
      m_txtETAPort.Validate += m_txtETAPort_Validate;
      m_lblETAPort = this.Controls.Get<SboStaticText>("TORDENIA_L_029");
      m_lblETAPort.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblETAPort";

      m_txtReportEmptyDate = this.Controls.Get<SboEditText>("TORDENIA_E_030");
      m_txtReportEmptyDate.AffectsFormMode = true;
      // The report-empty, dehire, arrival-to-port and delivery dates are bound but have no
      // handlers here.
      m_txtReportEmptyDate.BindToDataSource("", "TORDENIA_DT_4");
      m_lblReportEmptyDate = this.Controls.Get<SboStaticText>("TORDENIA_L_030");
      m_lblReportEmptyDate.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblReportEmptyDate";

      m_txtActualDehireDate = this.Controls.Get<SboEditText>("TORDENIA_E_033");
      m_txtActualDehireDate.AffectsFormMode = true;
      m_txtActualDehireDate.BindToDataSource("", "TORDENIA_DT_5");
      m_lblActualDehireDate = this.Controls.Get<SboStaticText>("TORDENIA_L_033");
      m_lblActualDehireDate.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblActualDehireDate";

      m_txtActualArrivalToPortDate = this.Controls.Get<SboEditText>("TORDENIA_E_034");
      m_txtActualArrivalToPortDate.AffectsFormMode = true;
      m_txtActualArrivalToPortDate.BindToDataSource("", "TORDENIA_DT_6");
      m_lblActualArrivalToPortDate = this.Controls.Get<SboStaticText>("TORDENIA_L_034");
      m_lblActualArrivalToPortDate.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblActualArrivalToPortDate";

      m_txtActualDeliveryDate = this.Controls.Get<SboEditText>("TORDENIA_E_035");
      m_txtActualDeliveryDate.AffectsFormMode = true;
      m_txtActualDeliveryDate.BindToDataSource("", "TORDENIA_DT_7");
      m_lblActualDeliveryDate = this.Controls.Get<SboStaticText>("TORDENIA_L_035");
      m_lblActualDeliveryDate.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblActualDeliveryDate";


      m_codeEditText = this.Controls.Get<SboEditText>("TORDENIA_E_004");
      m_codeEditText.AffectsFormMode = true;
      m_codeStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_004");
      m_codeStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblContainerCode";
      m_descriptionEditText = this.Controls.Get<SboMultiLineEditText>("TORDENIA_E_005");
      m_descriptionEditText.AffectsFormMode = true;
      m_descriptionStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_005");
      m_descriptionStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblContainerDescription";
      // Focus is parked on the off-screen dummy field before the disabled combos are set up.
      this.ActiveControl = m_dummy;
      m_statusComboBox = this.Controls.Get<SboComboBox>("TORDENIA_E_006");
      m_statusComboBox.AffectsFormMode = true;
      m_statusComboBox.DisplayValidValueDescription = true;
      // The status combo is disabled. It is filled by LoadStatusCombo, which, unlike the combos
      // loaded further down, is not given a connection.
      m_statusComboBox.Enabled = false;
      m_statusStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_006");
      m_statusStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblStatus";
      LoadStatusCombo();

      // Shipping status, both port combos and delivery type are all disabled here.
      m_cmbShippingStatus = this.Controls.Get<SboComboBox>("TORDENIA_E_024");
      m_cmbShippingStatus.AffectsFormMode = true;
      m_cmbShippingStatus.DisplayValidValueDescription = true;
      m_cmbShippingStatus.Enabled = false;
      m_lblShippingStatus = this.Controls.Get<SboStaticText>("TORDENIA_L_024");
      m_lblShippingStatus.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblShippingStatus";

      m_lblPortOfOrigin = this.Controls.Get<SboStaticText>("TORDENIA_L_025");
      m_lblPortOfOrigin.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblPortOfOrigin";
      m_cmbPortOfOrigin = this.Controls.Get<SboComboBox>("TORDENIA_E_025");
      m_cmbPortOfOrigin.AffectsFormMode = true;
      m_cmbPortOfOrigin.DisplayValidValueDescription = true;
      m_cmbPortOfOrigin.Enabled = false;

      m_lblPortOfDestination = this.Controls.Get<SboStaticText>("TORDENIA_L_026");
      m_lblPortOfDestination.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblPortOfDestination";
      m_cmbPortOfDestination = this.Controls.Get<SboComboBox>("TORDENIA_E_026");
      m_cmbPortOfDestination.AffectsFormMode = true;
      m_cmbPortOfDestination.DisplayValidValueDescription = true;
      m_cmbPortOfDestination.Enabled = false;
      // The destination port and delivery type combos still get Select handlers although they
      // start disabled.
      m_cmbPortOfDestination.Select += m_cmbPortOfDestination_Select;

      m_cmbDeliveryType = this.Controls.Get<SboComboBox>("TORDENIA_E_027");
      m_cmbDeliveryType.AffectsFormMode = true;
      m_cmbDeliveryType.DisplayValidValueDescription = true;
      m_cmbDeliveryType.Enabled = false;
      m_cmbDeliveryType.Select += m_cmbDeliveryType_Select;
      m_lblDeliveryType = this.Controls.Get<SboStaticText>("TORDENIA_L_027");
      m_lblDeliveryType.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblDeliveryType";
      // Delivery type is filled here, outside the connection block, as are status and type.
      LoadDeliveryTypeCombo();


      m_typeComboBox = this.Controls.Get<SboComboBox>("TORDENIA_E_007");
      m_typeComboBox.AffectsFormMode = true;
      m_typeComboBox.DisplayValidValueDescription = true;
      m_typeComboBox.Select += m_typeComboBox_Select;
      // The container type combo starts disabled, but its Select handler is hooked.
      m_typeComboBox.Enabled = false;
      // TORDENIA_L_008 is fetched here for the type label and again below for the volume label.
      // Its LocalizationKey ends as LblMaxVolume, because the second assignment wins.
      m_typeStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_008");
      m_typeStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblType";
      LoadTypeCombo();

      // The volume unit and weight unit combos are hooked here, but their values are filled inside
      // the connection block below.
      m_volumeUnitComboBox = this.Controls.Get<SboComboBox>("TORDENIA_E_008A");
      m_volumeUnitComboBox.AffectsFormMode = true;
      m_volumeUnitComboBox.DisplayValidValueDescription = true;
      m_volumeUnitComboBox.Select += m_volumeUnitComboBox_Select;

      m_volumeEditText = this.Controls.Get<SboEditText>("TORDENIA_E_008");
      m_volumeEditText.AffectsFormMode = true;
      // Max volume, max weight and max price affect the form mode and each has a Validate handler.
      // The total and open totals next to them do not affect the form mode.
      m_volumeEditText.Validate += m_volumeEditText_Validate;
      m_volumeStaticText = this.Controls.Get<SboStaticText>("TORDENIA_L_008");
      m_volumeStaticText.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblMaxVolume";

      m_txtTotalVolume = this.Controls.Get<SboEditText>("TORDENIA_E_010");
      // The total and open-total fields for volume, weight and price are all set with
      // AffectsFormMode false.
      m_txtTotalVolume.AffectsFormMode = false;
      m_lblTotalVolume = this.Controls.Get<SboStaticText>("TORDENIA_L_010");
      m_lblTotalVolume.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalVolume";

      m_txtTotalOpenVolume = this.Controls.Get<SboEditText>("TORDENIA_E_016");
      m_txtTotalOpenVolume.AffectsFormMode = false;
      m_lblTotalOpenVolume = this.Controls.Get<SboStaticText>("TORDENIA_L_016");
      m_lblTotalOpenVolume.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalOpenVolume";

      m_weightUnitComboBox = this.Controls.Get<SboComboBox>("TORDENIA_E_011A");
      m_weightUnitComboBox.AffectsFormMode = true;
      m_weightUnitComboBox.DisplayValidValueDescription = true;
      m_weightUnitComboBox.Select += m_weightUnitComboBox_Select;

      m_txtWeight = this.Controls.Get<SboEditText>("TORDENIA_E_011");
      m_txtWeight.AffectsFormMode = true;
      m_txtWeight.Validate += m_txtWeight_Validate;
      m_lblWeight = this.Controls.Get<SboStaticText>("TORDENIA_L_011");
      m_lblWeight.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblMaxWeight";

      m_txtTotalWeight = this.Controls.Get<SboEditText>("TORDENIA_E_012");
      m_txtTotalWeight.AffectsFormMode = false;
      m_lblTotalWeight = this.Controls.Get<SboStaticText>("TORDENIA_L_012");
      m_lblTotalWeight.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalWeight";

      m_txtTotalOpenWeight = this.Controls.Get<SboEditText>("TORDENIA_E_017");
      m_txtTotalOpenWeight.AffectsFormMode = false;
      m_lblTotalOpenWeight = this.Controls.Get<SboStaticText>("TORDENIA_L_017");
      m_lblTotalOpenWeight.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalOpenWeight";

      m_lblCurrency = this.Controls.Get<SboStaticText>("TORDENIA_L_015");
      // The currency label gets no LocalizationKey. It is filled by LoadCurrency below.
      m_lblCurrency.AffectsFormMode = false;

      m_txtPrice = this.Controls.Get<SboEditText>("TORDENIA_E_013");
      m_txtPrice.AffectsFormMode = true;
      m_txtPrice.Validate += m_txtPrice_Validate;
      m_lblPrice = this.Controls.Get<SboStaticText>("TORDENIA_L_013");
      m_lblPrice.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblMaxPrice";

      m_txtTotalPrice = this.Controls.Get<SboEditText>("TORDENIA_E_014");
      m_txtTotalPrice.AffectsFormMode = false;
      m_lblTotalPrice = this.Controls.Get<SboStaticText>("TORDENIA_L_014");
      m_lblTotalPrice.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalPrice";

      m_txtTotalOpenPrice = this.Controls.Get<SboEditText>("TORDENIA_E_018");
      m_txtTotalOpenPrice.AffectsFormMode = false;
      m_lblTotalOpenPrice = this.Controls.Get<SboStaticText>("TORDENIA_L_018");
      m_lblTotalOpenPrice.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblTotalOpenPrice";

      // The document fields do not affect the form mode. m_txtDocument picks a document through a
      // choose-from-list. m_txtTordeniaDocument reacts to key presses instead.
      m_txtDocument = this.Controls.Get<SboEditText>("TORDENIA_E_009");
      m_txtDocument.AffectsFormMode = false;
      // Picking a document in this field is handled in m_txtDocument_ChooseFromList.
      m_txtDocument.ChooseFromList += m_txtDocument_ChooseFromList;

      m_txtTordeniaDocument = this.Controls.Get<SboEditText>("TORDENIA_E_009A");
      m_txtTordeniaDocument.AffectsFormMode = false;
      // The Tordenia document field is handled on KeyDown only.
      m_txtTordeniaDocument.KeyDown += m_txtTordeniaDocument_KeyDown;

      m_lblDocument = this.Controls.Get<SboStaticText>("TORDENIA_L_009");
      m_lblDocument.LocalizationKey = "Logex.AddOn.ContainerManagementForm.LblDocument";

      // One open SBO connection serves the combo loaders. The using block disposes it when the
      // block ends, even if a loader throws.
      using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
      {
        LoadVolumeCombo(connection);
        LoadWeightCombo(connection);
        // LoadCurrency runs inside the block but is not passed the connection.
        LoadCurrency();
        LoadShippingTypeCombo(connection);
        LoadIncidentTypeCombo(connection);
        LoadShippingStatusCombo(connection);
        LoadPortCombo(connection);
      }

      // A new object is created only when there is no current container and no stored entry. For
      // example, with m_containerEntry set and CurrentContainer null, LoadFormData runs instead.
      if (CurrentContainer == null && !m_containerEntry.HasValue)
      {
        AddNewObject();
      }
      else
      {
        // This runs after all combos are filled and every control is fetched.
        LoadFormData();
      }

      // This connection is of the Default type and is separate from the SBO connection used for
      // the combos.
      using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
      {
        TordeniaContainerProvider logexProvider = new TordeniaContainerProvider(connection);
        // The two values are read from this parameter dictionary, with false and 0 passed as the
        // defaults.
        TordeniaDictionary<string, TordeniaParameterValue> parameters = logexProvider.GetParametersContainerManagementController();

        // Both fields are assigned only after AddNewObject or LoadFormData has run. Any use of
        // them in those methods sees the values the fields held before this point.
        m_reserveInvoicesAllowed = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "CC-PRIA", false);
        m_leadDaysStore = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "CC-LTPW", 0);
      }

      // The deleted-lines list is replaced with an empty collection on every Initialize, also
      // after LoadFormData.
      m_listOfDeletedLines = new Collection<int>();

      // The search uses two columns: DocEntry as int and Description as string.
      m_searchColumnDefinitions = new Collection<ColumnDefinition>();
      m_searchColumnDefinitions.Add(new ColumnDefinition("DocEntry", typeof(int)));
      m_searchColumnDefinitions.Add(new ColumnDefinition("Description", typeof(string)));

      // The clause has the form escaped DocStatus = escaped 'O'. The value is formatted with the
      // invariant culture, so the text does not depend on the user's locale.
      StringBuilder whereClauseRoute = new StringBuilder();
      whereClauseRoute.Append(SqlCommandHelper.EscapeColumnName("DocStatus"));
      whereClauseRoute.Append(" = ");
      whereClauseRoute.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
      m_whereClauseRoute = whereClauseRoute.ToString();

      // Five standard menus are enabled, and 1293 is the only one disabled.
      EnableMenu("1290");
      EnableMenu("1289");
      EnableMenu("1288");
      EnableMenu("1291");
      DisableMenu("1293");
      EnableMenu("1281");

      // A container with a DocEntry opens in OK mode. Otherwise the form opens in Add mode only
      // when SupportedModes is exactly 15, and in View mode for any other value.
      if (CurrentContainer.DocEntry.HasValue)
      {
        FormMode = SboFormMode.OK;
      }
      else if (SupportedModes == 15)
      {
        FormMode = SboFormMode.Add;
      }
      else
      {
        FormMode = SboFormMode.View;
      }

      // The refresh button is set last, after FormMode has its final value.
      SetRefreshButton();
    }
  }
}
