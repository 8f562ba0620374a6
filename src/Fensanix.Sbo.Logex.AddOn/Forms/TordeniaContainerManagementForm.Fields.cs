/*
 * Holds the state of the container management form: references to header buttons, labels, edit
 * texts and combo boxes, the columns of a form data table and of an items matrix, and working
 * values such as a lock flag, default unit entries and lookup dictionaries. The data-table column
 * fields and the matrix column fields largely match by name, and the table has one extra hidden
 * document-type column with no matrix counterpart. Collections, dictionaries and converters are
 * created inline, so they exist as soon as the instance is built. The constructor hands the
 * add-on, form UID and parent form to the base form and then defaults StartContainerType to
 * Purchase.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Attributes;
using Fensanix.Foundation.SboGui.Controls;
using Fensanix.Foundation.SboGui.Controls.ComboBox;
using Fensanix.Foundation.SboGui.Controls.Matrix;
using Fensanix.Foundation.SboGui.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.AddOn.Forms
{
    /// <summary>
    /// Container management form.
    /// </summary>
    public partial class TordeniaContainerManagementForm : SboForm
    {
        /// <summary>
        /// The action buttons are only declared here and start as null, so they must be bound to
        /// their form items before any handler uses them.
        /// </summary>
        private SboButton m_btnOk;
        private SboButton m_btnCancel;
        private SboButton m_btnClose;
        private SboButton m_btnAddLine;
        private SboButton m_btnImportLines;
        private SboButton m_btnDeleteLine;
        /// <summary>
        /// Most header values come as a static-text label field plus an edit-text or combo-box
        /// field, and the two are kept as separate references.
        /// </summary>
        private SboStaticText m_dateOfDepartureStaticText;
        private SboEditText m_dateOfDepartureEditText;
        private SboStaticText m_dateOfArrivalStaticText;
        private SboEditText m_dateOfArrivalEditText;
        private SboStaticText m_docEntryStaticText;
        private SboEditText m_docEntryEditText;
        private SboStaticText m_codeStaticText;
        private SboEditText m_codeEditText;
        private SboStaticText m_descriptionStaticText;
        /// <summary>
        /// The description is a multi-line edit text rather than the single-line edit text used for
        /// the other header values.
        /// </summary>
        private SboMultiLineEditText m_descriptionEditText;
        private SboStaticText m_statusStaticText;
        private SboComboBox m_statusComboBox;
        private SboStaticText m_lblShippingStatus;
        private SboComboBox m_cmbShippingStatus;
        private SboStaticText m_typeStaticText;
        private SboComboBox m_typeComboBox;
        private SboComboBox m_cmbPortOfOrigin;
        private SboComboBox m_cmbPortOfDestination;
        private SboStaticText m_lblPortOfOrigin;
        private SboStaticText m_lblPortOfDestination;
        private SboComboBox m_cmbDeliveryType;
        private SboStaticText m_lblDeliveryType;
        private SboStaticText m_volumeStaticText;
        private SboEditText m_volumeEditText;
        /// <summary>
        /// Volume and weight each have their own unit combo box beside the value field, so a value
        /// can't be read on its own without its unit.
        /// </summary>
        private SboComboBox m_volumeUnitComboBox;
        /// <summary>
        /// The total and total-open fields for volume, weight and price exist in addition to the
        /// single volume, weight and price inputs.
        /// </summary>
        private SboStaticText m_lblTotalVolume;
        private SboEditText m_txtTotalVolume;
        private SboStaticText m_lblTotalOpenVolume;
        private SboEditText m_txtTotalOpenVolume;
        private SboStaticText m_lblWeight;
        private SboEditText m_txtWeight;
        private SboComboBox m_weightUnitComboBox;
        private SboStaticText m_lblTotalWeight;
        private SboEditText m_txtTotalWeight;
        private SboStaticText m_lblTotalOpenWeight;
        private SboEditText m_txtTotalOpenWeight;
        private SboStaticText m_lblPrice;
        private SboEditText m_txtPrice;
        private SboStaticText m_lblCurrency;
        private SboStaticText m_lblTotalPrice;
        private SboEditText m_txtTotalPrice;
        private SboStaticText m_lblTotalOpenPrice;
        private SboEditText m_txtTotalOpenPrice;
        private SboStaticText m_lblNumberOfPackages;
        private SboEditText m_txtNumberOfPackages;
        private SboStaticText m_lblVoyageDays;
        private SboEditText m_txtVoyageDays;
        private SboStaticText m_lblCardCode;
        /// <summary>
        /// The card has both a code field and a name field but only one label, so the two edit
        /// texts share the label declared just above.
        /// </summary>
        private SboEditText m_txtCardName;
        private SboEditText m_txtCardCode;
        private SboStaticText m_lblExpeditionNumber;
        private SboEditText m_txtExpeditionNumber;
        private SboStaticText m_lblShippingType;
        private SboComboBox m_cmbShippingType;
        private SboStaticText m_lblIncidentType;
        private SboComboBox m_cmbIncidentType;
        private SboStaticText m_lblBillOfLadingNumber;
        private SboEditText m_txtBillOfLadingNumber;
        private SboStaticText m_lblPODRef;
        private SboEditText m_txtPODRef;
        private SboStaticText m_lblETAPort;
        private SboEditText m_txtETAPort;
        private SboStaticText m_lblReportEmptyDate;
        private SboEditText m_txtReportEmptyDate;
        private SboStaticText m_lblActualDehireDate;
        private SboEditText m_txtActualDehireDate;
        private SboStaticText m_lblActualArrivalToPortDate;
        private SboEditText m_txtActualArrivalToPortDate;
        private SboStaticText m_lblActualDeliveryDate;
        private SboEditText m_txtActualDeliveryDate;
        private SboStaticText m_lblDocument;
        private SboEditText m_txtDocument;
        private SboEditText m_txtTordeniaDocument;
        /// <summary>
        /// The last button clicked is stored as a String and not as an enum or button reference; it
        /// is null until something assigns it.
        /// </summary>
        private String m_lastButtonClicked;

        /// <summary>
        /// The form-level data table that holds the line rows; each column field below is a
        /// separate reference into it.
        /// </summary>
        private SboDataTable m_dataTable;
        private SboDataTableColumn m_dataTableLineNumColumn;
        private SboDataTableColumn m_dataTableBaseEntryColumn;
        private SboDataTableColumn m_dataTableBaseDocNumColumn;
        private SboDataTableColumn m_dataTableCardCodeColumn;
        private SboDataTableColumn m_dataTableCardNameColumn;
        private SboDataTableColumn m_dataTableItemCodeColumn;
        private SboDataTableColumn m_dataTableWhsColumn;
        private SboDataTableColumn m_dataTableItemNameColumn;
        private SboDataTableColumn m_dataTableBaseLineColumn;
        private SboDataTableColumn m_dataTableTotalVolumeColumn;
        private SboDataTableColumn m_dataTableDueDateColumn;
        private SboDataTableColumn m_dataTableTotalWeightColumn;
        private SboDataTableColumn m_dataTableTotalPriceColumn;
        private SboDataTableColumn m_dataTableTotalQuantityColumn;
        private SboDataTableColumn m_dataTableTotalOpenQuantityColumn;
        private SboDataTableColumn m_dataTableUomColumn;
        private SboDataTableColumn m_dataTableQtyPerUomColumn;
        private SboDataTableColumn m_dataTableOpenVolumeColumn;
        private SboDataTableColumn m_dataTableOpenWeightColumn;
        private SboDataTableColumn m_dataTableOpenPriceColumn;
        private SboDataTableColumn m_dataTableDocumentTypeColumn;
        /// <summary>
        /// The hidden document-type column has no matching matrix column, so it stays in the table
        /// without being bound for display.
        /// </summary>
        private SboDataTableColumn m_dataTableDocumentTypeHiddenColumn;

        private SboMatrixEditTextColumn m_itemsMatrixLineNumberColumn;
        /// <summary>
        /// The base-entry column is a linked-button column, while every other matrix column is a
        /// plain edit-text column.
        /// </summary>
        private SboMatrixLinkedButtonColumn m_itemsMatrixBaseEntryColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBaseDocNumColumn;
        private SboMatrixEditTextColumn m_itemsMatrixCardCodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixCardNameColumn;
        private SboMatrixEditTextColumn m_itemsMatrixItemCodeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixItemNameColumn;
        private SboMatrixEditTextColumn m_itemsMatrixBaseLineColumn;
        private SboMatrixEditTextColumn m_itemsMatrixTotalVolumeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixDueDateColumn;
        private SboMatrixEditTextColumn m_itemsMatrixTotalWeightColumn;
        private SboMatrixEditTextColumn m_itemsMatrixTotalPriceColumn;
        private SboMatrixEditTextColumn m_itemsMatrixTotalQuantityColumn;
        private SboMatrixEditTextColumn m_itemsMatrixTotalOpenQuantityColumn;
        private SboMatrixEditTextColumn m_itemsMatrixUomColumn;
        private SboMatrixEditTextColumn m_itemsMatrixQtyPerUomColumn;
        private SboMatrixEditTextColumn m_itemsMatrixOpenVolumeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixOpenWeightColumn;
        private SboMatrixEditTextColumn m_itemsMatrixOpenPriceColumn;
        private SboMatrixEditTextColumn m_itemsMatrixDocumentTypeColumn;
        private SboMatrixEditTextColumn m_itemsMatrixWhsColumn;
        /// <summary>
        /// The items matrix is declared after its columns, and its columns are separate fields that
        /// hold no reference to one another.
        /// </summary>
        private SboMatrix m_itemsMatrix;

        /// <summary>
        /// This is a System.Data DataTable, separate from the SboDataTable above, so rows in one
        /// are not rows in the other.
        /// </summary>
        private DataTable m_currentContainerLines;
        private SboUserDataSource m_customerUserDataSource;
        private SboChooseFromList m_customerChooseFromList;
        private SboChooseFromList m_supplierChooseFromList;
        /// <summary>
        /// Deleted lines are recorded as Int32 values, and a Collection accepts duplicates, so the
        /// same value can be added twice.
        /// </summary>
        private Collection<Int32> m_listOfDeletedLines;
        private String m_whereClauseRoute;
        private SboEditText m_dummy;
        /// <summary>
        /// The default volume and weight unit entries are plain Int32 values and start at zero
        /// until assigned.
        /// </summary>
        private Int32 m_defaultUOM;
        private Int32 m_defaultWeightUOM;
        private Boolean m_locked;
        private Boolean m_reserveInvoicesAllowed;
        private Int32 m_leadDaysStore;
        /// <summary>
        /// Nullable, so "no container entry" is represented by null and not by zero; it starts as
        /// null.
        /// </summary>
        private Int32? m_containerEntry;
        private TordeniaOseCompanyInfo m_companyInfo;
        private Boolean m_blockETA;

        /// <summary>
        /// Gets or sets the start type of proces this container (S – Shipping P – Purchase).
        /// </summary>
        public TordeniaContainerType StartContainerType { get; set; }

        /// <summary>
        /// Gets or sets the entry of the container.
        /// </summary>
        public Int32? ContainerEntry
        {
            // The property reads and writes the backing field directly, with no check, so any
            // value, null included, is accepted.
            get { return m_containerEntry; }
            set { m_containerEntry = value; }
        }

        /// <summary>
        /// Gets or sets the current container.
        /// </summary>
        public TordeniaContainer CurrentContainer { get; set; }

        /// <summary>
        /// Status convertor.
        /// </summary>
        private readonly TordeniaContainerStatusConvertor m_statusConvertor = new TordeniaContainerStatusConvertor();

        /// <summary>
        /// Type convertor.
        /// </summary>
        private readonly TordeniaContainerTypeConvertor m_typeConvertor = new TordeniaContainerTypeConvertor();

        /// <summary>
        /// Converts between TordeniaContainerDeliveryType values and their stored form, in the same way
        /// the status and type converters do for their own values.
        /// </summary>
        private readonly TordeniaContainerDeliveryTypeConvertor m_deliveryTypeConvertor = new TordeniaContainerDeliveryTypeConvertor();

        /// <summary>
        /// Created inline, so the collection is non-null from construction even before any
        /// definitions are added.
        /// </summary>
        private Collection<ColumnDefinition> m_searchColumnDefinitions = new Collection<ColumnDefinition>();

        /// <summary>
        /// Both measure dictionaries map an Int32 key to a Double and start empty; they are
        /// separate instances, so filling one leaves the other empty.
        /// </summary>
        private TordeniaDictionary<Int32, Double> m_listOfMeasuresInMM = new TordeniaDictionary<Int32, Double>();

        private TordeniaDictionary<Int32, Double> m_listOfMeasuresInMG = new TordeniaDictionary<Int32, Double>();

        /// <summary>
        /// Lead times are looked up by String key, and the Express and Normal sets are kept in
        /// separate dictionaries, so a lookup has to choose one of them first.
        /// </summary>
        private TordeniaDictionary<String, Int32> m_listOfLeadTimeByPortExpress = new TordeniaDictionary<String, Int32>();

        private TordeniaDictionary<String, Int32> m_listOfLeadTimeByPortNormal = new TordeniaDictionary<String, Int32>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaContainerManagementForm"/> class.
        /// </summary>
        /// <param name="parent">The parent add-on.</param>
        /// <param name="formUID">The form UID.</param>
        /// <param name="parentForm">The parent form.</param>
        public TordeniaContainerManagementForm(SboAddOn parent, String formUID, SboForm parentForm)
            : base(parent, formUID, parentForm)
        {
            // Runs after the base constructor, so Purchase is the starting value; the public
            // setter lets a caller replace it after construction.
            StartContainerType = TordeniaContainerType.Purchase;
        }
    }
}
