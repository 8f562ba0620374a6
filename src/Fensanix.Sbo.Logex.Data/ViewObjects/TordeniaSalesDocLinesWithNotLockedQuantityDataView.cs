/*
 * Holds a snapshot type for sales lines whose quantity is not yet locked. DataRow is built from a
 * TordeniaSalesOrderLinesWithNotLockedQuantityView and copies all 43 properties that view class
 * declares into its own properties. The outer wrapper adds no columns of its own, so the nested
 * type carries all of the file's behaviour. Because each copy calls the view's getter, every
 * column conversion happens once, at construction, and later reads only return the stored values.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Sales document lines with the quantity not yet locked, as rows copied out of the view.
    /// </summary>
    public class TordeniaSalesDocLinesWithNotLockedQuantityDataView : SboRecordsetWrapper
    {
        public TordeniaSalesDocLinesWithNotLockedQuantityDataView() : base()
        {
        }

        /// <summary>
        /// The values of one row of the sales lines view, copied so the view can move on.
        /// </summary>
        public class DataRow : IGenericDataRow
        {
            /// <summary>
            /// The view must already be on the row to copy. A conversion failure in any getter,
            /// such as a DBNull DocEntry or an unparseable DocDueDate, is thrown from this
            /// constructor, and no DataRow is produced.
            /// </summary>
            public DataRow(TordeniaSalesOrderLinesWithNotLockedQuantityView view)
            {
                // Assignments follow the view's property order. A property added to the view is
                // not carried over until a matching property and assignment are added here.
                DocEntry = view.DocEntry;
                ObjectType = view.ObjectType;
                CardCode = view.CardCode;
                CardName = view.CardName;
                DocNum = view.DocNum;
                LineNum = view.LineNum;
                TreeType = view.TreeType;
                // TreeRootLineNum and TreeItemQuantity are copied as plain numbers, so a null
                // value in the view arrives here as 0.
                TreeRootLineNum = view.TreeRootLineNum;
                TreeItemQuantity = view.TreeItemQuantity;
                ItemCode = view.ItemCode;
                Description = view.Description;
                Uom = view.Uom;
                // These flags arrive already turned into bool by the view's comparison with "Y",
                // so the original text is not kept.
                PartialSupplyOnHeader = view.PartialSupplyOnHeader;
                PartialSupplyOnLine = view.PartialSupplyOnLine;
                IsCustomerCollect = view.IsCustomerCollect;
                PickListType = view.PickListType;
                PickListTypeOnBusinessPartner = view.PickListTypeOnBusinessPartner;
                // NotLockedQuantity is fixed at construction; later changes to locking in the
                // database do not reach an existing DataRow.
                NotLockedQuantity = view.NotLockedQuantity;
                DocDueDate = view.DocDueDate;
                SupplierPalletNumber = view.SupplierPalletNumber;
                BatchNumber = view.BatchNumber;
                BatchAttributeCode1 = view.BatchAttributeCode1;
                BatchAttributeValue1 = view.BatchAttributeValue1;
                BatchAttributeCode2 = view.BatchAttributeCode2;
                BatchAttributeValue2 = view.BatchAttributeValue2;
                BatchAttributeCode3 = view.BatchAttributeCode3;
                BatchAttributeValue3 = view.BatchAttributeValue3;
                ItemPickType = view.ItemPickType;
                ItemPickType2 = view.ItemPickType2;
                MinimumQuantityUom2Required = view.MinimumQuantityUom2Required;
                QuantityPerUom = view.QuantityPerUom;
                // ShelfLifeOverride is the only nullable value copied, so the difference between
                // no value and a value of 0 can survive the copy.
                ShelfLifeOverride = view.ShelfLifeOverride;
                ShippingQualityOption = view.ShippingQualityOption;
                PackagingType = view.PackagingType;
                PackagingTypeQuantity = view.PackagingTypeQuantity;
                SboWhsCode = view.SboWhsCode;
                PickPackRemarks = view.PickPackRemarks;
                IsSampleOrder = view.IsSampleOrder;
                ShipToCode = view.ShipToCode;
                ShipToAddress = view.ShipToAddress;
                ShipToCountryCode = view.ShipToCountryCode;
                AllowMultipleBatches = view.AllowMultipleBatches;
                AutomaticShipping = view.AutomaticShipping;
            }

            /// <summary>
            /// The setters are private and only the constructor uses them, so each DataRow keeps
            /// the values it was built with.
            /// </summary>
            public int DocEntry { get; private set; }

            public string ObjectType { get; private set; }

            public string CardCode { get; private set; }

            public string CardName { get; private set; }

            public int DocNum { get; private set; }

            public int LineNum { get; private set; }

            public string TreeType { get; private set; }

            public int TreeRootLineNum { get; private set; }

            public double TreeItemQuantity { get; private set; }

            public string ItemCode { get; private set; }

            public string Description { get; private set; }

            public string Uom { get; private set; }

            public bool PartialSupplyOnHeader { get; private set; }

            public bool PartialSupplyOnLine { get; private set; }

            public string IsCustomerCollect { get; private set; }

            public string PickListType { get; private set; }

            public string PickListTypeOnBusinessPartner { get; private set; }

            public double NotLockedQuantity { get; private set; }

            /// <summary>
            /// The view converts this with Convert.ToDateTime, which gives DateTime.MinValue for
            /// null and throws on DBNull, so an empty due date never arrives here as null.
            /// </summary>
            public DateTime DocDueDate { get; private set; }

            public string SupplierPalletNumber { get; private set; }

            /// <summary>
            /// The view reads BatchNumber through GetTypedValue instead of Convert.ToString, so
            /// unlike the other strings it is not guaranteed to be non-null.
            /// </summary>
            public string BatchNumber { get; private set; }

            public string BatchAttributeCode1 { get; private set; }

            public string BatchAttributeValue1 { get; private set; }

            public string BatchAttributeCode2 { get; private set; }

            public string BatchAttributeValue2 { get; private set; }

            public string BatchAttributeCode3 { get; private set; }

            public string BatchAttributeValue3 { get; private set; }

            public string ItemPickType { get; private set; }

            public string ItemPickType2 { get; private set; }

            public bool MinimumQuantityUom2Required { get; private set; }

            public double QuantityPerUom { get; private set; }

            public int? ShelfLifeOverride { get; private set; }

            public string ShippingQualityOption { get; private set; }

            public string PackagingType { get; private set; }

            public double PackagingTypeQuantity { get; private set; }

            public string SboWhsCode { get; private set; }

            public string PickPackRemarks { get; private set; }

            public bool IsSampleOrder { get; private set; }

            public string ShipToCode { get; private set; }

            public string ShipToAddress { get; private set; }

            public string ShipToCountryCode { get; private set; }

            public bool AllowMultipleBatches { get; private set; }

            public string AutomaticShipping { get; private set; }
        }
    }
}
