// Stand-in for the ERP host's DI API: business objects (documents, transfers, items, partners, production orders...) and their line collections.
// Layout: for each object an interface with its members, the interface the code casts to, and a class
// keeping what is set on it (see Core.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public interface IDocuments
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int DocEntry);
        int Close();
        int Cancel();
        BoObjectTypes DocObjectCode { get; set; }
        string DocObjectCodeEx { get; set; }
        int DocEntry { get; }
        int DocNum { get; set; }
        int Series { get; set; }
        string CardCode { get; set; }
        string CardName { get; set; }
        string Address2 { get; set; }
        string FederalTaxID { get; set; }
        string NumAtCard { get; set; }
        string Comments { get; set; }
        string PickRemark { get; set; }
        string DocCurrency { get; set; }
        double DocRate { get; set; }
        double DocTotal { get; set; }
        DateTime DocDate { get; set; }
        DateTime DocDueDate { get; set; }
        DateTime TaxDate { get; set; }
        BoStatus DocumentStatus { get; set; }
        int DocumentsOwner { get; set; }
        int ContactPersonCode { get; set; }
        int LanguageCode { get; set; }
        int PaymentGroupCode { get; set; }
        string PayToCode { get; set; }
        string ShipToCode { get; set; }
        BoYesNoEnum PartialSupply { get; set; }
        BoYesNoEnum ReserveInvoice { get; set; }
        int SequenceCode { get; set; }
        int AttachmentEntry { get; set; }
        int BPL_IDAssignedToInvoice { get; set; }
        string TrackingNumber { get; set; }
        int TransportationCode { get; set; }
        Document_Lines Lines { get; }
        Document_SpecialLines SpecialLines { get; }
        DocumentsAdditionalExpenses Expenses { get; }
        DocumentPackages Packages { get; }
        AddressExtension AddressExtension { get; }
        TaxExtension TaxExtension { get; }
        UserFields UserFields { get; }
    }

    public interface Documents : IDocuments { }

    internal partial class DocumentsObject : DiBusinessObject, Documents
    {
        protected override string[] KeyProperties => new[] { "DocEntry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int DocEntry) => Load(DocEntry);
        public int DocEntry => Get<int>();
        public int DocNum { get => Get<int>(); set => Set(value); }
        public int Series { get => Get<int>(); set => Set(value); }
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string CardName { get => Get<string>(); set => Set(value); }
        public string Address2 { get => Get<string>(); set => Set(value); }
        public string FederalTaxID { get => Get<string>(); set => Set(value); }
        public string NumAtCard { get => Get<string>(); set => Set(value); }
        public string Comments { get => Get<string>(); set => Set(value); }
        public string PickRemark { get => Get<string>(); set => Set(value); }
        public string DocCurrency { get => Get<string>(); set => Set(value); }
        public double DocRate { get => Get<double>(); set => Set(value); }
        public double DocTotal { get => Get<double>(); set => Set(value); }
        public DateTime DocDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime DocDueDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime TaxDate { get => Get<DateTime>(); set => Set(value); }
        public BoStatus DocumentStatus { get => Get<BoStatus>(); set => Set(value); }
        public int DocumentsOwner { get => Get<int>(); set => Set(value); }
        public int ContactPersonCode { get => Get<int>(); set => Set(value); }
        public int LanguageCode { get => Get<int>(); set => Set(value); }
        public int PaymentGroupCode { get => Get<int>(); set => Set(value); }
        public string PayToCode { get => Get<string>(); set => Set(value); }
        public string ShipToCode { get => Get<string>(); set => Set(value); }
        public BoYesNoEnum PartialSupply { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum ReserveInvoice { get => Get<BoYesNoEnum>(); set => Set(value); }
        public int SequenceCode { get => Get<int>(); set => Set(value); }
        public int AttachmentEntry { get => Get<int>(); set => Set(value); }
        public int BPL_IDAssignedToInvoice { get => Get<int>(); set => Set(value); }
        public string TrackingNumber { get => Get<string>(); set => Set(value); }
        public int TransportationCode { get => Get<int>(); set => Set(value); }
        public Document_Lines Lines => Child<Document_LinesObject>();
        public Document_SpecialLines SpecialLines => Child<Document_SpecialLinesObject>();
        public DocumentsAdditionalExpenses Expenses => Child<DocumentsAdditionalExpensesObject>();
        public DocumentPackages Packages => Child<DocumentPackagesObject>();
        public AddressExtension AddressExtension => Child<AddressExtensionObject>();
        public TaxExtension TaxExtension => Child<TaxExtensionObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IDocument_Lines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        int DocEntry { get; }
        int VisualOrder { get; set; }
        string ItemCode { get; set; }
        string ItemDescription { get; set; }
        double Quantity { get; set; }
        double InventoryQuantity { get; set; }
        double RemainingOpenQuantity { get; set; }
        double Price { get; set; }
        double UnitPrice { get; set; }
        double DiscountPercent { get; set; }
        double LineTotal { get; set; }
        string Currency { get; set; }
        double Rate { get; set; }
        string WarehouseCode { get; set; }
        string AccountCode { get; set; }
        string CostingCode { get; set; }
        string ProjectCode { get; set; }
        string VatGroup { get; set; }
        string FreeText { get; set; }
        string MeasureUnit { get; set; }
        double UnitsOfMeasurment { get; set; }
        int UoMEntry { get; set; }
        string SupplierCatNum { get; set; }
        string Usage { get; set; }
        int ShippingMethod { get; set; }
        int BaseType { get; set; }
        int BaseEntry { get; set; }
        int BaseLine { get; set; }
        BoStatus LineStatus { get; set; }
        BoYesNoEnum EnableReturnCost { get; set; }
        BoTransactionTypeEnum TransactionType { get; set; }
        BoItemTreeTypes TreeType { get; set; }
        BatchNumbers BatchNumbers { get; }
        SerialNumbers SerialNumbers { get; }
        Document_LinesAdditionalExpenses Expenses { get; }
        UserFields UserFields { get; }
    }

    public interface Document_Lines : IDocument_Lines { }

    internal partial class Document_LinesObject : DiLines, Document_Lines
    {
        public int LineNum => Number();
        public int DocEntry => Get<int>();
        public int VisualOrder { get => Get<int>(); set => Set(value); }
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string ItemDescription { get => Get<string>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public double InventoryQuantity { get => Get<double>(); set => Set(value); }
        public double RemainingOpenQuantity { get => Get<double>(); set => Set(value); }
        public double Price { get => Get<double>(); set => Set(value); }
        public double UnitPrice { get => Get<double>(); set => Set(value); }
        public double DiscountPercent { get => Get<double>(); set => Set(value); }
        public double LineTotal { get => Get<double>(); set => Set(value); }
        public string Currency { get => Get<string>(); set => Set(value); }
        public double Rate { get => Get<double>(); set => Set(value); }
        public string WarehouseCode { get => Get<string>(); set => Set(value); }
        public string AccountCode { get => Get<string>(); set => Set(value); }
        public string CostingCode { get => Get<string>(); set => Set(value); }
        public string ProjectCode { get => Get<string>(); set => Set(value); }
        public string VatGroup { get => Get<string>(); set => Set(value); }
        public string FreeText { get => Get<string>(); set => Set(value); }
        public string MeasureUnit { get => Get<string>(); set => Set(value); }
        public double UnitsOfMeasurment { get => Get<double>(); set => Set(value); }
        public int UoMEntry { get => Get<int>(); set => Set(value); }
        public string SupplierCatNum { get => Get<string>(); set => Set(value); }
        public string Usage { get => Get<string>(); set => Set(value); }
        public int ShippingMethod { get => Get<int>(); set => Set(value); }
        public int BaseType { get => Get<int>(); set => Set(value); }
        public int BaseEntry { get => Get<int>(); set => Set(value); }
        public int BaseLine { get => Get<int>(); set => Set(value); }
        public BoStatus LineStatus { get => Get<BoStatus>(); set => Set(value); }
        public BoYesNoEnum EnableReturnCost { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoTransactionTypeEnum TransactionType { get => Get<BoTransactionTypeEnum>(); set => Set(value); }
        public BoItemTreeTypes TreeType { get => Get<BoItemTreeTypes>(); set => Set(value); }
        public BatchNumbers BatchNumbers => Child<BatchNumbersObject>();
        public SerialNumbers SerialNumbers => Child<SerialNumbersObject>();
        public Document_LinesAdditionalExpenses Expenses => Child<Document_LinesAdditionalExpensesObject>();
        public UserFields UserFields => LineUserFields;
    }

    public interface IDocument_SpecialLines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        int AfterLineNumber { get; set; }
        string LineText { get; set; }
        BoDocSpecialLineType LineType { get; set; }
    }

    public interface Document_SpecialLines : IDocument_SpecialLines { }

    internal partial class Document_SpecialLinesObject : DiLines, Document_SpecialLines
    {
        public int LineNum => Number();
        public int AfterLineNumber { get => Get<int>(); set => Set(value); }
        public string LineText { get => Get<string>(); set => Set(value); }
        public BoDocSpecialLineType LineType { get => Get<BoDocSpecialLineType>(); set => Set(value); }
    }

    public interface IDocumentsAdditionalExpenses
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        int ExpenseCode { get; set; }
        double LineTotal { get; set; }
        int BaseDocEntry { get; set; }
        int BaseDocLine { get; set; }
        int BaseDocType { get; set; }
        UserFields UserFields { get; }
    }

    public interface DocumentsAdditionalExpenses : IDocumentsAdditionalExpenses { }

    internal partial class DocumentsAdditionalExpensesObject : DiLines, DocumentsAdditionalExpenses
    {
        public int LineNum => Number();
        public int ExpenseCode { get => Get<int>(); set => Set(value); }
        public double LineTotal { get => Get<double>(); set => Set(value); }
        public int BaseDocEntry { get => Get<int>(); set => Set(value); }
        public int BaseDocLine { get => Get<int>(); set => Set(value); }
        public int BaseDocType { get => Get<int>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface IDocument_LinesAdditionalExpenses
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNumber { get; }
        int BaseGroup { get; set; }
        UserFields UserFields { get; }
    }

    public interface Document_LinesAdditionalExpenses : IDocument_LinesAdditionalExpenses { }

    internal partial class Document_LinesAdditionalExpensesObject : DiLines, Document_LinesAdditionalExpenses
    {
        public int LineNumber => Number();
        public int BaseGroup { get => Get<int>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface IDocumentPackages
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int Number { get; set; }
        DocumentPackageItems Items { get; }
        UserFields UserFields { get; }
    }

    public interface DocumentPackages : IDocumentPackages { }

    internal partial class DocumentPackagesObject : DiLines, DocumentPackages
    {
        public int Number { get => Get<int>(); set => Set(value); }
        public DocumentPackageItems Items => Child<DocumentPackageItemsObject>();
        public UserFields UserFields => LineUserFields;
    }

    public interface IDocumentPackageItems
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string ItemCode { get; set; }
        double Quantity { get; set; }
        int UoMEntry { get; set; }
    }

    public interface DocumentPackageItems : IDocumentPackageItems { }

    internal partial class DocumentPackageItemsObject : DiLines, DocumentPackageItems
    {
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public int UoMEntry { get => Get<int>(); set => Set(value); }
    }

    public interface IAddressExtension
    {
        string ShipToStreet { get; set; }
        string ShipToCity { get; set; }
        string ShipToZipCode { get; set; }
        string ShipToCountry { get; set; }
        string BillToStreet { get; set; }
        string BillToCity { get; set; }
        string BillToZipCode { get; set; }
        string BillToCountry { get; set; }
    }

    public interface AddressExtension : IAddressExtension { }

    internal partial class AddressExtensionObject : DiObject, AddressExtension
    {
        public string ShipToStreet { get => Get<string>(); set => Set(value); }
        public string ShipToCity { get => Get<string>(); set => Set(value); }
        public string ShipToZipCode { get => Get<string>(); set => Set(value); }
        public string ShipToCountry { get => Get<string>(); set => Set(value); }
        public string BillToStreet { get => Get<string>(); set => Set(value); }
        public string BillToCity { get => Get<string>(); set => Set(value); }
        public string BillToZipCode { get => Get<string>(); set => Set(value); }
        public string BillToCountry { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// Empty in this stub, unlike the DI API's TaxExtension, which holds a document's tax data
    /// fields; none of them can be set or read here.
    /// </summary>
    public interface ITaxExtension
    {
    }

    public interface TaxExtension : ITaxExtension { }

    internal partial class TaxExtensionObject : DiObject, TaxExtension
    {
    }

    public interface IBatchNumbers
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string BatchNumber { get; set; }
        int BaseLineNumber { get; set; }
        double Quantity { get; set; }
        string InternalSerialNumber { get; set; }
        string ManufacturerSerialNumber { get; set; }
        string Location { get; set; }
        DateTime AddmisionDate { get; set; }
        DateTime ExpiryDate { get; set; }
        DateTime ManufacturingDate { get; set; }
    }

    public interface BatchNumbers : IBatchNumbers { }

    internal partial class BatchNumbersObject : DiLines, BatchNumbers
    {
        public string BatchNumber { get => Get<string>(); set => Set(value); }
        public int BaseLineNumber { get => Get<int>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public string InternalSerialNumber { get => Get<string>(); set => Set(value); }
        public string ManufacturerSerialNumber { get => Get<string>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public DateTime AddmisionDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime ExpiryDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime ManufacturingDate { get => Get<DateTime>(); set => Set(value); }
    }

    public interface ISerialNumbers
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string InternalSerialNumber { get; set; }
        string ManufacturerSerialNumber { get; set; }
        int SystemSerialNumber { get; set; }
        string BatchID { get; set; }
        string Location { get; set; }
        string Notes { get; set; }
        DateTime ExpiryDate { get; set; }
        DateTime ManufactureDate { get; set; }
        DateTime ReceptionDate { get; set; }
        DateTime WarrantyStart { get; set; }
        DateTime WarrantyEnd { get; set; }
    }

    public interface SerialNumbers : ISerialNumbers { }

    internal partial class SerialNumbersObject : DiLines, SerialNumbers
    {
        public string InternalSerialNumber { get => Get<string>(); set => Set(value); }
        public string ManufacturerSerialNumber { get => Get<string>(); set => Set(value); }
        public int SystemSerialNumber { get => Get<int>(); set => Set(value); }
        public string BatchID { get => Get<string>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public string Notes { get => Get<string>(); set => Set(value); }
        public DateTime ExpiryDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime ManufactureDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime ReceptionDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime WarrantyStart { get => Get<DateTime>(); set => Set(value); }
        public DateTime WarrantyEnd { get => Get<DateTime>(); set => Set(value); }
    }

    public interface IStockTransfer
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int DocEntry);
        int Close();
        int Cancel();
        BoObjectTypes DocObjectCode { get; set; }
        int DocEntry { get; }
        int Series { get; set; }
        string CardCode { get; set; }
        string FromWarehouse { get; set; }
        string ToWarehouse { get; set; }
        BoStatus DocumentStatus { get; set; }
        StockTransfer_Lines Lines { get; }
        UserFields UserFields { get; }
    }

    public interface StockTransfer : IStockTransfer { }

    internal partial class StockTransferObject : DiBusinessObject, StockTransfer
    {
        protected override string[] KeyProperties => new[] { "DocEntry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int DocEntry) => Load(DocEntry);
        public int DocEntry => Get<int>();
        public int Series { get => Get<int>(); set => Set(value); }
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string FromWarehouse { get => Get<string>(); set => Set(value); }
        public string ToWarehouse { get => Get<string>(); set => Set(value); }
        public BoStatus DocumentStatus { get => Get<BoStatus>(); set => Set(value); }
        public StockTransfer_Lines Lines => Child<StockTransfer_LinesObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IStockTransfer_Lines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        string ItemCode { get; set; }
        string ItemDescription { get; set; }
        double Quantity { get; set; }
        double Price { get; set; }
        double UnitPrice { get; set; }
        string Currency { get; set; }
        double Rate { get; set; }
        string FromWarehouseCode { get; set; }
        string WarehouseCode { get; set; }
        string MeasureUnit { get; set; }
        double UnitsOfMeasurment { get; set; }
        InvBaseDocTypeEnum BaseType { get; set; }
        int BaseEntry { get; set; }
        int BaseLine { get; set; }
        BatchNumbers BatchNumbers { get; }
        SerialNumbers SerialNumbers { get; }
        UserFields UserFields { get; }
    }

    public interface StockTransfer_Lines : IStockTransfer_Lines { }

    internal partial class StockTransfer_LinesObject : DiLines, StockTransfer_Lines
    {
        public int LineNum => Number();
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string ItemDescription { get => Get<string>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public double Price { get => Get<double>(); set => Set(value); }
        public double UnitPrice { get => Get<double>(); set => Set(value); }
        public string Currency { get => Get<string>(); set => Set(value); }
        public double Rate { get => Get<double>(); set => Set(value); }
        public string FromWarehouseCode { get => Get<string>(); set => Set(value); }
        public string WarehouseCode { get => Get<string>(); set => Set(value); }
        public string MeasureUnit { get => Get<string>(); set => Set(value); }
        public double UnitsOfMeasurment { get => Get<double>(); set => Set(value); }
        public InvBaseDocTypeEnum BaseType { get => Get<InvBaseDocTypeEnum>(); set => Set(value); }
        public int BaseEntry { get => Get<int>(); set => Set(value); }
        public int BaseLine { get => Get<int>(); set => Set(value); }
        public BatchNumbers BatchNumbers => Child<BatchNumbersObject>();
        public SerialNumbers SerialNumbers => Child<SerialNumbersObject>();
        public UserFields UserFields => LineUserFields;
    }

    public interface IItems
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string ItemCode);
        BoYesNoEnum get_Properties(int Index);
        void set_Properties(int Index, BoYesNoEnum value);
        string ItemCode { get; set; }
        string ItemName { get; set; }
        string ForeignName { get; set; }
        int ItemsGroupCode { get; set; }
        BoYesNoEnum InventoryItem { get; set; }
        BoYesNoEnum SalesItem { get; set; }
        BoYesNoEnum PurchaseItem { get; set; }
        BoYesNoEnum Valid { get; set; }
        BoYesNoEnum Frozen { get; set; }
        BoYesNoEnum ManageBatchNumbers { get; set; }
        BoYesNoEnum ManageSerialNumbers { get; set; }
        BoManageMethod SRIAndBatchManageMethod { get; set; }
        BoItemTreeTypes TreeType { get; set; }
        Items_Prices PriceList { get; }
        Items_PreferredVendors PreferredVendors { get; }
        UserFields UserFields { get; }
    }

    public interface Items : IItems { }

    internal partial class ItemsObject : DiBusinessObject, Items
    {
        protected override string[] KeyProperties => new[] { "ItemCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string ItemCode) => Load(ItemCode);
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string ItemName { get => Get<string>(); set => Set(value); }
        public string ForeignName { get => Get<string>(); set => Set(value); }
        public int ItemsGroupCode { get => Get<int>(); set => Set(value); }
        public BoYesNoEnum InventoryItem { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum SalesItem { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum PurchaseItem { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum Valid { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum Frozen { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum ManageBatchNumbers { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum ManageSerialNumbers { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoManageMethod SRIAndBatchManageMethod { get => Get<BoManageMethod>(); set => Set(value); }
        public BoItemTreeTypes TreeType { get => Get<BoItemTreeTypes>(); set => Set(value); }
        public Items_Prices PriceList => Child<Items_PricesObject>();
        public Items_PreferredVendors PreferredVendors => Child<Items_PreferredVendorsObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IItems_Prices
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int PriceList { get; set; }
        double Price { get; set; }
        string Currency { get; set; }
    }

    public interface Items_Prices : IItems_Prices { }

    internal partial class Items_PricesObject : DiLines, Items_Prices
    {
        public string Currency { get => Get<string>(); set => Set(value); }
        public int PriceList { get => Get<int>(); set => Set(value); }
        public double Price { get => Get<double>(); set => Set(value); }
    }

    /// <summary>
    /// Lines of this stub carry no fields, unlike the DI API, where each preferred vendor line has
    /// a BPCode.
    /// </summary>
    public interface IItems_PreferredVendors
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
    }

    public interface Items_PreferredVendors : IItems_PreferredVendors { }

    internal partial class Items_PreferredVendorsObject : DiLines, Items_PreferredVendors
    {
    }

    /// <summary>An attachment entry: the files of its lines (source folder, name, extension).</summary>
    public interface IAttachments2
    {
        int Add();
        bool GetByKey(int AbsoluteEntry);
        int AbsoluteEntry { get; }
        Attachments2_Lines Lines { get; }
    }

    public interface Attachments2 : IAttachments2 { }

    internal partial class Attachments2Object : DiBusinessObject, Attachments2
    {
        protected override string[] KeyProperties => new[] { "AbsoluteEntry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int AbsoluteEntry) => Load(AbsoluteEntry);
        public int AbsoluteEntry => Get<int>();
        public Attachments2_Lines Lines => Child<Attachments2_LinesObject>();
    }

    public interface IAttachments2_Lines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        string SourcePath { get; set; }
        string FileName { get; set; }
        string FileExtension { get; set; }
    }

    public interface Attachments2_Lines : IAttachments2_Lines { }

    internal partial class Attachments2_LinesObject : DiLines, Attachments2_Lines
    {
        public string SourcePath { get => Get<string>(); set => Set(value); }
        public string FileName { get => Get<string>(); set => Set(value); }
        public string FileExtension { get => Get<string>(); set => Set(value); }
    }

    public interface IAlternateCatNum
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string ItemCode, string CardCode, string Substitute);
        string ItemCode { get; set; }
        string CardCode { get; set; }
        string Substitute { get; set; }
        UserFields UserFields { get; }
    }

    public interface AlternateCatNum : IAlternateCatNum { }

    internal partial class AlternateCatNumObject : DiBusinessObject, AlternateCatNum
    {
        protected override string[] KeyProperties => new[] { "ItemCode", "CardCode", "Substitute" };
        protected override bool AutoKey => false;
        public bool GetByKey(string ItemCode, string CardCode, string Substitute) => Load(ItemCode, CardCode, Substitute);
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string Substitute { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IProductionOrders
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int AbsoluteEntry);
        int AbsoluteEntry { get; }
        int DocumentNumber { get; set; }
        string ItemNo { get; set; }
        string CustomerCode { get; set; }
        string Remarks { get; set; }
        DateTime CreationDate { get; set; }
        DateTime PostingDate { get; set; }
        DateTime DueDate { get; set; }
        BoProductionOrderStatusEnum ProductionOrderStatus { get; set; }
        BoProductionOrderTypeEnum ProductionOrderType { get; set; }
        BoProductionOrderOriginEnum ProductionOrderOrigin { get; set; }
        ProductionOrders_Lines Lines { get; }
        UserFields UserFields { get; }
    }

    public interface ProductionOrders : IProductionOrders { }

    internal partial class ProductionOrdersObject : DiBusinessObject, ProductionOrders
    {
        protected override string[] KeyProperties => new[] { "AbsoluteEntry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int AbsoluteEntry) => Load(AbsoluteEntry);
        public int AbsoluteEntry => Get<int>();
        public int DocumentNumber { get => Get<int>(); set => Set(value); }
        public string ItemNo { get => Get<string>(); set => Set(value); }
        public string CustomerCode { get => Get<string>(); set => Set(value); }
        public string Remarks { get => Get<string>(); set => Set(value); }
        public DateTime CreationDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime PostingDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime DueDate { get => Get<DateTime>(); set => Set(value); }
        public BoProductionOrderStatusEnum ProductionOrderStatus { get => Get<BoProductionOrderStatusEnum>(); set => Set(value); }
        public BoProductionOrderTypeEnum ProductionOrderType { get => Get<BoProductionOrderTypeEnum>(); set => Set(value); }
        public BoProductionOrderOriginEnum ProductionOrderOrigin { get => Get<BoProductionOrderOriginEnum>(); set => Set(value); }
        public ProductionOrders_Lines Lines => Child<ProductionOrders_LinesObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IProductionOrders_Lines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNumber { get; }
        int DocumentAbsoluteEntry { get; }
        string ItemNo { get; set; }
        ProductionItemType ItemType { get; set; }
        double BaseQuantity { get; set; }
        double PlannedQuantity { get; set; }
        double IssuedQuantity { get; set; }
        string Warehouse { get; set; }
        BoIssueMethod ProductionOrderIssueType { get; set; }
        UserFields UserFields { get; }
    }

    public interface ProductionOrders_Lines : IProductionOrders_Lines { }

    internal partial class ProductionOrders_LinesObject : DiLines, ProductionOrders_Lines
    {
        public int LineNumber => Number();
        public int DocumentAbsoluteEntry => Get<int>();
        public string ItemNo { get => Get<string>(); set => Set(value); }
        public ProductionItemType ItemType { get => Get<ProductionItemType>(); set => Set(value); }
        public double BaseQuantity { get => Get<double>(); set => Set(value); }
        public double PlannedQuantity { get => Get<double>(); set => Set(value); }
        public double IssuedQuantity { get => Get<double>(); set => Set(value); }
        public string Warehouse { get => Get<string>(); set => Set(value); }
        public BoIssueMethod ProductionOrderIssueType { get => Get<BoIssueMethod>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface IBusinessPartners
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string CardCode);
        string CardCode { get; set; }
        string CardName { get; set; }
        BoCardTypes CardType { get; set; }
        string Currency { get; set; }
        string ShipToDefault { get; set; }
        string BilltoDefault { get; set; }
        BPAddresses Addresses { get; }
        BPBankAccounts BPBankAccounts { get; }
        ContactEmployees ContactEmployees { get; }
        UserFields UserFields { get; }
    }

    public interface BusinessPartners : IBusinessPartners { }

    internal partial class BusinessPartnersObject : DiBusinessObject, BusinessPartners
    {
        protected override string[] KeyProperties => new[] { "CardCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string CardCode) => Load(CardCode);
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string CardName { get => Get<string>(); set => Set(value); }
        public BoCardTypes CardType { get => Get<BoCardTypes>(); set => Set(value); }
        public string Currency { get => Get<string>(); set => Set(value); }
        public string ShipToDefault { get => Get<string>(); set => Set(value); }
        public string BilltoDefault { get => Get<string>(); set => Set(value); }
        public BPAddresses Addresses => Child<BPAddressesObject>();
        public BPBankAccounts BPBankAccounts => Child<BPBankAccountsObject>();
        public ContactEmployees ContactEmployees => Child<ContactEmployeesObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IBPAddresses
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int RowNum { get; }
        string BPCode { get; set; }
        string AddressName { get; set; }
        string AddressName2 { get; set; }
        string AddressName3 { get; set; }
        BoAddressType AddressType { get; set; }
        string TypeOfAddress { get; set; }
        string Street { get; set; }
        string StreetNo { get; set; }
        string Block { get; set; }
        string BuildingFloorRoom { get; set; }
        string City { get; set; }
        string ZipCode { get; set; }
        string County { get; set; }
        string State { get; set; }
        string Country { get; set; }
        string FederalTaxID { get; set; }
        string TaxCode { get; set; }
    }

    public interface BPAddresses : IBPAddresses { }

    internal partial class BPAddressesObject : DiLines, BPAddresses
    {
        public int RowNum => Number();
        public string BPCode { get => Get<string>(); set => Set(value); }
        public string AddressName { get => Get<string>(); set => Set(value); }
        public string AddressName2 { get => Get<string>(); set => Set(value); }
        public string AddressName3 { get => Get<string>(); set => Set(value); }
        public BoAddressType AddressType { get => Get<BoAddressType>(); set => Set(value); }
        public string TypeOfAddress { get => Get<string>(); set => Set(value); }
        public string Street { get => Get<string>(); set => Set(value); }
        public string StreetNo { get => Get<string>(); set => Set(value); }
        public string Block { get => Get<string>(); set => Set(value); }
        public string BuildingFloorRoom { get => Get<string>(); set => Set(value); }
        public string City { get => Get<string>(); set => Set(value); }
        public string ZipCode { get => Get<string>(); set => Set(value); }
        public string County { get => Get<string>(); set => Set(value); }
        public string State { get => Get<string>(); set => Set(value); }
        public string Country { get => Get<string>(); set => Set(value); }
        public string FederalTaxID { get => Get<string>(); set => Set(value); }
        public string TaxCode { get => Get<string>(); set => Set(value); }
    }

    public interface IBPBankAccounts
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int InternalKey { get; set; }
        string BPCode { get; set; }
        string BankCode { get; set; }
        string AccountNo { get; set; }
    }

    public interface BPBankAccounts : IBPBankAccounts { }

    internal partial class BPBankAccountsObject : DiLines, BPBankAccounts
    {
        public int InternalKey { get => Get<int>(); set => Set(value); }
        public string BPCode { get => Get<string>(); set => Set(value); }
        public string BankCode { get => Get<string>(); set => Set(value); }
        public string AccountNo { get => Get<string>(); set => Set(value); }
    }

    public interface IContactEmployees
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int InternalCode { get; }
        string CardCode { get; set; }
        string Name { get; set; }
    }

    public interface ContactEmployees : IContactEmployees { }

    internal partial class ContactEmployeesObject : DiLines, ContactEmployees
    {
        public int InternalCode => Get<int>();
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
    }

    public interface IWarehouses
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string WarehouseCode);
        string WarehouseCode { get; set; }
        string WarehouseName { get; set; }
        UserFields UserFields { get; }
    }

    public interface Warehouses : IWarehouses { }

    internal partial class WarehousesObject : DiBusinessObject, Warehouses
    {
        protected override string[] KeyProperties => new[] { "WarehouseCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string WarehouseCode) => Load(WarehouseCode);
        public string WarehouseCode { get => Get<string>(); set => Set(value); }
        public string WarehouseName { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IPayments
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int DocEntry);
        int DocEntry { get; }
        BoRcptTypes DocType { get; set; }
        string CardCode { get; set; }
        string CardName { get; set; }
        DateTime DocDate { get; set; }
        string DocCurrency { get; set; }
        string Remarks { get; set; }
        string TransferAccount { get; set; }
        DateTime TransferDate { get; set; }
        string TransferReference { get; set; }
        double TransferSum { get; set; }
        Payments_Invoices Invoices { get; }
        Payments_Checks Checks { get; }
        UserFields UserFields { get; }
    }

    public interface Payments : IPayments { }

    internal partial class PaymentsObject : DiBusinessObject, Payments
    {
        protected override string[] KeyProperties => new[] { "DocEntry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int DocEntry) => Load(DocEntry);
        public int DocEntry => Get<int>();
        public BoRcptTypes DocType { get => Get<BoRcptTypes>(); set => Set(value); }
        public string CardCode { get => Get<string>(); set => Set(value); }
        public string CardName { get => Get<string>(); set => Set(value); }
        public DateTime DocDate { get => Get<DateTime>(); set => Set(value); }
        public string DocCurrency { get => Get<string>(); set => Set(value); }
        public string Remarks { get => Get<string>(); set => Set(value); }
        public string TransferAccount { get => Get<string>(); set => Set(value); }
        public DateTime TransferDate { get => Get<DateTime>(); set => Set(value); }
        public string TransferReference { get => Get<string>(); set => Set(value); }
        public double TransferSum { get => Get<double>(); set => Set(value); }
        public Payments_Invoices Invoices => Child<Payments_InvoicesObject>();
        public Payments_Checks Checks => Child<Payments_ChecksObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IPayments_Invoices
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        int DocEntry { get; set; }
        int DocLine { get; set; }
        BoRcptInvTypes InvoiceType { get; set; }
        double SumApplied { get; set; }
    }

    public interface Payments_Invoices : IPayments_Invoices { }

    internal partial class Payments_InvoicesObject : DiLines, Payments_Invoices
    {
        public int LineNum => Number();
        public int DocEntry { get => Get<int>(); set => Set(value); }
        public int DocLine { get => Get<int>(); set => Set(value); }
        public BoRcptInvTypes InvoiceType { get => Get<BoRcptInvTypes>(); set => Set(value); }
        public double SumApplied { get => Get<double>(); set => Set(value); }
    }

    public interface IPayments_Checks
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int LineNum { get; }
        int CheckNumber { get; set; }
        string BankCode { get; set; }
        string CountryCode { get; set; }
        double CheckSum { get; set; }
    }

    public interface Payments_Checks : IPayments_Checks { }

    internal partial class Payments_ChecksObject : DiLines, Payments_Checks
    {
        public int LineNum => Number();
        public int CheckNumber { get => Get<int>(); set => Set(value); }
        public string BankCode { get => Get<string>(); set => Set(value); }
        public string CountryCode { get => Get<string>(); set => Set(value); }
        public double CheckSum { get => Get<double>(); set => Set(value); }
    }

    public interface IProductTrees
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string TreeCode);
        string TreeCode { get; set; }
        BoItemTreeTypes TreeType { get; set; }
        double Quantity { get; set; }
        ProductTrees_Lines Items { get; }
        UserFields UserFields { get; }
    }

    public interface ProductTrees : IProductTrees { }

    internal partial class ProductTreesObject : DiBusinessObject, ProductTrees
    {
        protected override string[] KeyProperties => new[] { "TreeCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string TreeCode) => Load(TreeCode);
        public string TreeCode { get => Get<string>(); set => Set(value); }
        public BoItemTreeTypes TreeType { get => Get<BoItemTreeTypes>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public ProductTrees_Lines Items => Child<ProductTrees_LinesObject>();
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IProductTrees_Lines
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string ParentItem { get; set; }
        string ItemCode { get; set; }
        double Quantity { get; set; }
        string Warehouse { get; set; }
        double Price { get; set; }
        string Currency { get; set; }
        int PriceList { get; set; }
        string InventoryUOM { get; set; }
        BoIssueMethod IssueMethod { get; set; }
        string Comment { get; set; }
        UserFields UserFields { get; }
    }

    public interface ProductTrees_Lines : IProductTrees_Lines { }

    internal partial class ProductTrees_LinesObject : DiLines, ProductTrees_Lines
    {
        public string ParentItem { get => Get<string>(); set => Set(value); }
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public string Warehouse { get => Get<string>(); set => Set(value); }
        public double Price { get => Get<double>(); set => Set(value); }
        public string Currency { get => Get<string>(); set => Set(value); }
        public int PriceList { get => Get<int>(); set => Set(value); }
        public string InventoryUOM { get => Get<string>(); set => Set(value); }
        public BoIssueMethod IssueMethod { get => Get<BoIssueMethod>(); set => Set(value); }
        public string Comment { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface ISpecialPrices
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string ItemCode, string CardCode);
        string ItemCode { get; set; }
        string CardCode { get; set; }
        int PriceListNum { get; set; }
        double Price { get; set; }
        string Currency { get; set; }
        double DiscountPercent { get; set; }
        BoYesNoEnum AutoUpdate { get; set; }
        SpecialPricesDataAreas SpecialPricesDataAreas { get; }
    }

    public interface SpecialPrices : ISpecialPrices { }

    internal partial class SpecialPricesObject : DiBusinessObject, SpecialPrices
    {
        protected override string[] KeyProperties => new[] { "ItemCode", "CardCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string ItemCode, string CardCode) => Load(ItemCode, CardCode);
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string CardCode { get => Get<string>(); set => Set(value); }
        public int PriceListNum { get => Get<int>(); set => Set(value); }
        public double Price { get => Get<double>(); set => Set(value); }
        public string Currency { get => Get<string>(); set => Set(value); }
        public double DiscountPercent { get => Get<double>(); set => Set(value); }
        public BoYesNoEnum AutoUpdate { get => Get<BoYesNoEnum>(); set => Set(value); }
        public SpecialPricesDataAreas SpecialPricesDataAreas => Child<SpecialPricesDataAreasObject>();
    }

    public interface ISpecialPricesDataAreas
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int RowNumber { get; }
        string BPCode { get; set; }
        string ItemNo { get; set; }
        DateTime DateFrom { get; set; }
        DateTime Dateto { get; set; }
        int PriceListNo { get; set; }
        double SpecialPrice { get; set; }
        string PriceCurrency { get; set; }
        double Discount { get; set; }
        BoYesNoEnum AutoUpdate { get; set; }
        SpecialPricesQuantityAreas SpecialPricesQuantityAreas { get; }
        UserFields UserFields { get; }
    }

    public interface SpecialPricesDataAreas : ISpecialPricesDataAreas { }

    internal partial class SpecialPricesDataAreasObject : DiLines, SpecialPricesDataAreas
    {
        public int RowNumber => Number();
        public string BPCode { get => Get<string>(); set => Set(value); }
        public string ItemNo { get => Get<string>(); set => Set(value); }
        public DateTime DateFrom { get => Get<DateTime>(); set => Set(value); }
        public DateTime Dateto { get => Get<DateTime>(); set => Set(value); }
        public int PriceListNo { get => Get<int>(); set => Set(value); }
        public double SpecialPrice { get => Get<double>(); set => Set(value); }
        public string PriceCurrency { get => Get<string>(); set => Set(value); }
        public double Discount { get => Get<double>(); set => Set(value); }
        public BoYesNoEnum AutoUpdate { get => Get<BoYesNoEnum>(); set => Set(value); }
        public SpecialPricesQuantityAreas SpecialPricesQuantityAreas => Child<SpecialPricesQuantityAreasObject>();
        public UserFields UserFields => LineUserFields;
    }

    public interface ISpecialPricesQuantityAreas
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        int RowNumber { get; }
        int SPDARowNumber { get; }
        string BPCode { get; set; }
        string ItemNo { get; set; }
        double Quantity { get; set; }
        double SpecialPrice { get; set; }
        string PriceCurrency { get; set; }
        double Discountin { get; set; }
        UserFields UserFields { get; }
    }

    public interface SpecialPricesQuantityAreas : ISpecialPricesQuantityAreas { }

    internal partial class SpecialPricesQuantityAreasObject : DiLines, SpecialPricesQuantityAreas
    {
        public int RowNumber => Number();
        public int SPDARowNumber => Get<int>();
        public string BPCode { get => Get<string>(); set => Set(value); }
        public string ItemNo { get => Get<string>(); set => Set(value); }
        public double Quantity { get => Get<double>(); set => Set(value); }
        public double SpecialPrice { get => Get<double>(); set => Set(value); }
        public string PriceCurrency { get => Get<string>(); set => Set(value); }
        public double Discountin { get => Get<double>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface IPriceLists
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int PriceListNo);
        int PriceListNo { get; }
        string PriceListName { get; set; }
        UserFields UserFields { get; }
    }

    public interface PriceLists : IPriceLists { }

    internal partial class PriceListsObject : DiBusinessObject, PriceLists
    {
        protected override string[] KeyProperties => new[] { "PriceListNo" };
        protected override bool AutoKey => true;
        public bool GetByKey(int PriceListNo) => Load(PriceListNo);
        public int PriceListNo => Get<int>();
        public string PriceListName { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IStockTaking
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string ItemCode, string WarehouseCode);
        string ItemCode { get; set; }
        string WarehouseCode { get; set; }
        double Counted { get; set; }
        UserFields UserFields { get; }
    }

    public interface StockTaking : IStockTaking { }

    internal partial class StockTakingObject : DiBusinessObject, StockTaking
    {
        protected override string[] KeyProperties => new[] { "ItemCode", "WarehouseCode" };
        protected override bool AutoKey => false;
        public bool GetByKey(string ItemCode, string WarehouseCode) => Load(ItemCode, WarehouseCode);
        public string ItemCode { get => Get<string>(); set => Set(value); }
        public string WarehouseCode { get => Get<string>(); set => Set(value); }
        public double Counted { get => Get<double>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IShippingTypes
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int Code);
        int Code { get; }
        string Name { get; set; }
        string Website { get; set; }
        UserFields UserFields { get; }
    }

    public interface ShippingTypes : IShippingTypes { }

    internal partial class ShippingTypesObject : DiBusinessObject, ShippingTypes
    {
        protected override string[] KeyProperties => new[] { "Code" };
        protected override bool AutoKey => true;
        public bool GetByKey(int Code) => Load(Code);
        public int Code => Get<int>();
        public string Name { get => Get<string>(); set => Set(value); }
        public string Website { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IUsers
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int InternalKey);
        int InternalKey { get; }
        string UserCode { get; set; }
        string UserName { get; set; }
        UserFields UserFields { get; }
    }

    public interface Users : IUsers { }

    internal partial class UsersObject : DiBusinessObject, Users
    {
        protected override string[] KeyProperties => new[] { "InternalKey" };
        protected override bool AutoKey => true;
        public bool GetByKey(int InternalKey) => Load(InternalKey);
        public int InternalKey => Get<int>();
        public string UserCode { get => Get<string>(); set => Set(value); }
        public string UserName { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IUserLanguages
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int Code);
        int Code { get; }
        string LanguageShortName { get; set; }
        string LanguageFullName { get; set; }
        UserFields UserFields { get; }
    }

    public interface UserLanguages : IUserLanguages { }

    internal partial class UserLanguagesObject : DiBusinessObject, UserLanguages
    {
        protected override string[] KeyProperties => new[] { "Code" };
        protected override bool AutoKey => true;
        public bool GetByKey(int Code) => Load(Code);
        public int Code => Get<int>();
        public string LanguageShortName { get => Get<string>(); set => Set(value); }
        public string LanguageFullName { get => Get<string>(); set => Set(value); }
        public UserFields UserFields => Child<UserFieldsObject>();
    }

    public interface IUserPermissionTree
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string PermissionID);
        string PermissionID { get; set; }
        string Name { get; set; }
        string ParentID { get; set; }
        int Levels { get; set; }
        BoUPTOptions Options { get; set; }
        BoYesNoEnum IsItem { get; set; }
        UserPermissionForms UserPermissionForms { get; }
    }

    public interface UserPermissionTree : IUserPermissionTree { }

    internal partial class UserPermissionTreeObject : DiBusinessObject, UserPermissionTree
    {
        protected override string[] KeyProperties => new[] { "PermissionID" };
        protected override bool AutoKey => false;
        public bool GetByKey(string PermissionID) => Load(PermissionID);
        public string PermissionID { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string ParentID { get => Get<string>(); set => Set(value); }
        public int Levels { get => Get<int>(); set => Set(value); }
        public BoUPTOptions Options { get => Get<BoUPTOptions>(); set => Set(value); }
        public BoYesNoEnum IsItem { get => Get<BoYesNoEnum>(); set => Set(value); }
        public UserPermissionForms UserPermissionForms => Child<UserPermissionFormsObject>();
    }

    public interface IUserPermissionForms
    {
        int Count { get; }
        void Add();
        void SetCurrentLine(int LineNum);
        void Delete();
        string FormType { get; set; }
        int DisplayOrder { get; set; }
        UserFields UserFields { get; }
    }

    public interface UserPermissionForms : IUserPermissionForms { }

    internal partial class UserPermissionFormsObject : DiLines, UserPermissionForms
    {
        public string FormType { get => Get<string>(); set => Set(value); }
        public int DisplayOrder { get => Get<int>(); set => Set(value); }
        public UserFields UserFields => LineUserFields;
    }

    public interface IQueryCategories
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int Code);
        int Code { get; }
        string Name { get; set; }
        string Permissions { get; set; }
    }

    public interface QueryCategories : IQueryCategories { }

    internal partial class QueryCategoriesObject : DiBusinessObject, QueryCategories
    {
        protected override string[] KeyProperties => new[] { "Code" };
        protected override bool AutoKey => true;
        public bool GetByKey(int Code) => Load(Code);
        public int Code => Get<int>();
        public string Name { get => Get<string>(); set => Set(value); }
        public string Permissions { get => Get<string>(); set => Set(value); }
    }

    public interface IUserQueries
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int InternalKey, int QueryCategory);
        int InternalKey { get; }
        int QueryCategory { get; set; }
        string QueryDescription { get; set; }
        string Query { get; set; }
    }

    public interface UserQueries : IUserQueries { }

    internal partial class UserQueriesObject : DiBusinessObject, UserQueries
    {
        protected override string[] KeyProperties => new[] { "QueryCategory", "InternalKey" };
        protected override bool AutoKey => true;
        public bool GetByKey(int InternalKey, int QueryCategory) => Load(QueryCategory, InternalKey);
        public int InternalKey => Get<int>();
        public int QueryCategory { get => Get<int>(); set => Set(value); }
        public string QueryDescription { get => Get<string>(); set => Set(value); }
        public string Query { get => Get<string>(); set => Set(value); }
    }

    public interface IFormattedSearches
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int Index);
        int Index { get; }
        string FormID { get; set; }
        string ItemID { get; set; }
        string ColumnID { get; set; }
        BoFormattedSearchActionEnum Action { get; set; }
        int QueryID { get; set; }
        BoYesNoEnum Refresh { get; set; }
        string FieldID { get; set; }
        BoYesNoEnum ForceRefresh { get; set; }
        BoYesNoEnum ByField { get; set; }
    }

    public interface FormattedSearches : IFormattedSearches { }

    internal partial class FormattedSearchesObject : DiBusinessObject, FormattedSearches
    {
        protected override string[] KeyProperties => new[] { "Index" };
        protected override bool AutoKey => true;
        public bool GetByKey(int Index) => Load(Index);
        public int Index => Get<int>();
        public string FormID { get => Get<string>(); set => Set(value); }
        public string ItemID { get => Get<string>(); set => Set(value); }
        public string ColumnID { get => Get<string>(); set => Set(value); }
        public BoFormattedSearchActionEnum Action { get => Get<BoFormattedSearchActionEnum>(); set => Set(value); }
        public int QueryID { get => Get<int>(); set => Set(value); }
        public BoYesNoEnum Refresh { get => Get<BoYesNoEnum>(); set => Set(value); }
        public string FieldID { get => Get<string>(); set => Set(value); }
        public BoYesNoEnum ForceRefresh { get => Get<BoYesNoEnum>(); set => Set(value); }
        public BoYesNoEnum ByField { get => Get<BoYesNoEnum>(); set => Set(value); }
    }

    public interface IChartOfAccounts
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(string Code);
        string Code { get; set; }
        string Name { get; set; }
    }

    public interface ChartOfAccounts : IChartOfAccounts { }

    internal partial class ChartOfAccountsObject : DiBusinessObject, ChartOfAccounts
    {
        protected override string[] KeyProperties => new[] { "Code" };
        protected override bool AutoKey => false;
        public bool GetByKey(string Code) => Load(Code);
        public string Code { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
    }

    /// <summary>
    /// This stub keeps only the key, unlike the DI API's PickLists, which also has header fields
    /// such as Name and a collection of pick lines.
    /// </summary>
    public interface IPickLists
    {
        int Add();
        int Update();
        int Remove();
        string GetAsXML();
        bool GetByKey(int Absoluteentry);
        int Absoluteentry { get; }
    }

    public interface PickLists : IPickLists { }

    internal partial class PickListsObject : DiBusinessObject, PickLists
    {
        protected override string[] KeyProperties => new[] { "Absoluteentry" };
        protected override bool AutoKey => true;
        public bool GetByKey(int Absoluteentry) => Load(Absoluteentry);
        public int Absoluteentry => Get<int>();
    }

}
