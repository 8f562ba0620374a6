/*
 * Converts document references, packaging types, reasons, quality values, sales order lines and
 * request results between the shared data objects and their local counterparts, some in both
 * directions. Single-object methods return null for a null input and otherwise build a new object
 * from selected fields. Each collection method returns null for a null input, or else a new
 * collection with one mapped entry per source element in source order, so null elements pass
 * through as null entries. Several collection methods add source elements straight into local
 * collections and rely on implicit conversions, such as the one ReasonInfo defines.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Sbo.Logex.Data.DataObjects.Interfacing;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public static class Mapper
    {
        /// <summary>
        /// Builds through the two-argument constructor, so the local reference receives only the
        /// document type and entry from the shared one.
        /// </summary>
        public static DocumentRef LocalDocumentRef(Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef documentRef)
        {
            if (documentRef != null)
            {
                return new DocumentRef(documentRef.DocType, documentRef.DocEntry);
            }
            return null;
        }

        /// <summary>
        /// Copies entry, type and the IsDraft flag into a new shared reference; LocalDocumentRef
        /// reads only type and entry back.
        /// </summary>
        public static Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef SharedDocumentRef(DocumentRef documentRef)
        {
            if (documentRef != null)
            {
                return new Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef { DocEntry = documentRef.DocEntry, DocType = documentRef.DocType, IsDraft = documentRef.IsDraft };
            }
            return null;
        }

        /// <summary>
        /// Maps each element with LocalDocumentRef; an empty source gives an empty collection, not
        /// null.
        /// </summary>
        public static Collection<DocumentRef> LocalCollectionOfDocumentRefs(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef> documentRefs)
        {
            if (documentRefs == null)
            {
                return null;
            }
            Collection<DocumentRef> resultMapInstance = new Collection<DocumentRef>();
            foreach (var obj in documentRefs)
            {
                // A null element maps to null, so the result has the same count as the source.
                resultMapInstance.Add(LocalDocumentRef(obj));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Mirror of LocalCollectionOfDocumentRefs, using SharedDocumentRef for each element.
        /// </summary>
        public static Collection<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef> SharedCollectionOfDocumentRefs(Collection<DocumentRef> documentRefs)
        {
            if (documentRefs == null)
            {
                return null;
            }
            Collection<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef> resultMapInstance = new Collection<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentRef>();
            foreach (var obj in documentRefs)
            {
                resultMapInstance.Add(SharedDocumentRef(obj));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Passes type, entry and line number to the constructor; InventoryQuantity is not read
        /// here, whereas SharedDocumentLineRef does copy it in the other direction.
        /// </summary>
        public static DocumentLineRef LocalDocumentLineRef(Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef documentLineRef)
        {
            if (documentLineRef != null)
            {
                return new DocumentLineRef(documentLineRef.DocType, documentLineRef.DocEntry, documentLineRef.LineNum);
            }
            return null;
        }

        /// <summary>
        /// Copies entry, type, line number and InventoryQuantity into a new shared line reference.
        /// </summary>
        public static Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef SharedDocumentLineRef(DocumentLineRef documentLineRef)
        {
            if (documentLineRef != null)
            {
                return new Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef { DocEntry = documentLineRef.DocEntry, DocType = documentLineRef.DocType, InventoryQuantity = documentLineRef.InventoryQuantity, LineNum = documentLineRef.LineNum };
            }
            return null;
        }

        /// <summary>
        /// Keeps list order, so the n-th local line reference comes from the n-th shared one.
        /// </summary>
        public static List<DocumentLineRef> LocalListOfDocumentLineRefs(List<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef> documentLineRefs)
        {
            if (documentLineRefs == null)
            {
                return null;
            }
            List<DocumentLineRef> resultMapInstance = new List<DocumentLineRef>();
            foreach (var obj in documentLineRefs)
            {
                // Null shared line references become null entries rather than being skipped.
                resultMapInstance.Add(LocalDocumentLineRef(obj));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Same loop as LocalListOfDocumentLineRefs in the other direction, via
        /// SharedDocumentLineRef.
        /// </summary>
        public static List<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef> SharedListOfDocumentLineRefs(List<DocumentLineRef> documentLineRefs)
        {
            if (documentLineRefs == null)
            {
                return null;
            }
            List<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef> resultMapInstance = new List<Fensanix.Sbo.Logex.Shared.DataObjects.DocumentLineRef>();
            foreach (var obj in documentLineRefs)
            {
                resultMapInstance.Add(SharedDocumentLineRef(obj));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Copies each listed packaging property one to one into a new local PackagingTypeInfo,
        /// including barcode, quantities, decimals and the two display flags.
        /// </summary>
        public static PackagingTypeInfo LocalPackagingTypeInfo(Fensanix.Sbo.Logex.Shared.DataObjects.PackagingTypeInfo packagingTypeInfo)
        {
            if (packagingTypeInfo != null)
            {
                return new PackagingTypeInfo { Barcode = packagingTypeInfo.Barcode, HideDuringEnteringQuantity = packagingTypeInfo.HideDuringEnteringQuantity, InitialQuantity = packagingTypeInfo.InitialQuantity, NumberOfDecimals = packagingTypeInfo.NumberOfDecimals, PackagingTypeCode = packagingTypeInfo.PackagingTypeCode, PackagingTypeName = packagingTypeInfo.PackagingTypeName, Quantity = packagingTypeInfo.Quantity, QuantityPerPack = packagingTypeInfo.QuantityPerPack, ShowOnScreen = packagingTypeInfo.ShowOnScreen, };
            }
            return null;
        }

        /// <summary>
        /// Maps each element through LocalPackagingTypeInfo, so null entries stay null.
        /// </summary>
        public static Collection<PackagingTypeInfo> LocalCollectionOfPackagingTypeInfos(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.PackagingTypeInfo> packagingTypeInfos)
        {
            if (packagingTypeInfos == null)
            {
                return null;
            }
            Collection<PackagingTypeInfo> resultMapInstance = new Collection<PackagingTypeInfo>();
            foreach (var obj in packagingTypeInfos)
            {
                resultMapInstance.Add(LocalPackagingTypeInfo(obj));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Adds each shared element directly; Add accepts it only through an implicit conversion
        /// from the shared type to the local one.
        /// </summary>
        public static Collection<ItemTransactionalBatchAttributeInfo> LocalCollectionOfItemTransactionalBatchAttributeInfos(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.ItemTransactionalBatchAttributeInfo> itemTransactionalBatchAttributeInfos)
        {
            if (itemTransactionalBatchAttributeInfos == null)
            {
                return null;
            }
            Collection<ItemTransactionalBatchAttributeInfo> resultMapInstance = new Collection<ItemTransactionalBatchAttributeInfo>();
            foreach (var obj in itemTransactionalBatchAttributeInfos)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Works like LocalCollectionOfItemTransactionalBatchAttributeInfos and relies on an
        /// implicit conversion for each packaging type element.
        /// </summary>
        public static Collection<ItemTransactionalPackagingTypeInfo> LocalCollectionOfItemTransactionalPackagingTypeInfos(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.ItemTransactionalPackagingTypeInfo> itemTransactionalPackagingTypeInfos)
        {
            if (itemTransactionalPackagingTypeInfos == null)
            {
                return null;
            }
            Collection<ItemTransactionalPackagingTypeInfo> resultMapInstance = new Collection<ItemTransactionalPackagingTypeInfo>();
            foreach (var obj in itemTransactionalPackagingTypeInfos)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Keys are copied unchanged, and each value passes through the ReasonInfo implicit
        /// operator, which returns null for a null value.
        /// </summary>
        public static TordeniaDictionary<string, ReasonInfo> LocalDictionaryOfReasonInfos(Dictionary<string, Fensanix.Sbo.Logex.Shared.DataObjects.ReasonInfo> reasonInfos)
        {
            if (reasonInfos == null)
            {
                return null;
            }
            TordeniaDictionary<string, ReasonInfo> resultMapInstance = new TordeniaDictionary<string, ReasonInfo>();
            foreach (var kvp in reasonInfos)
            {
                // kvp.Value is a shared ReasonInfo that Add converts, so an entry with empty code
                // and free text ends up with both properties null but keeps ReasonLocationCode.
                resultMapInstance.Add(kvp.Key, kvp.Value);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Copies goods receipt item elements one by one into a new local collection, converting
        /// each implicitly.
        /// </summary>
        public static Collection<LogisticUnitItemGoodReceipt> LocalCollectionOfLogisticUnitItemGoodReceipts(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.LogisticUnitItemGoodReceipt> logisticUnitItemGoodReceipts)
        {
            if (logisticUnitItemGoodReceipts == null)
            {
                return null;
            }
            Collection<LogisticUnitItemGoodReceipt> resultMapInstance = new Collection<LogisticUnitItemGoodReceipt>();
            foreach (var obj in logisticUnitItemGoodReceipts)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Same element-wise copy, for logistic unit goods receipts.
        /// </summary>
        public static Collection<LogisticUnitGoodsReceipt> LocalCollectionOfLogisticUnitGoodsReceipts(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.LogisticUnitGoodsReceipt> logisticUnitGoodsReceipts)
        {
            if (logisticUnitGoodsReceipts == null)
            {
                return null;
            }
            Collection<LogisticUnitGoodsReceipt> resultMapInstance = new Collection<LogisticUnitGoodsReceipt>();
            foreach (var obj in logisticUnitGoodsReceipts)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Element-wise copy that LocalDictionaryOfQualityValueInfoCollections uses for each
        /// moment's values; a null inner collection comes back as null.
        /// </summary>
        public static Collection<QualityValueInfo> LocalCollectionOfQualityValueInfos(Collection<Fensanix.Sbo.Logex.Shared.DataObjects.QualityValueInfo> qualityValueInfos)
        {
            if (qualityValueInfos == null)
            {
                return null;
            }
            Collection<QualityValueInfo> resultMapInstance = new Collection<QualityValueInfo>();
            foreach (var obj in qualityValueInfos)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Turns the list of per-moment groups into a dictionary keyed by moment of capture, with
        /// each value mapped through LocalCollectionOfQualityValueInfos. Two groups with different
        /// moments give two keys, and a group whose QualityValueInfos is null gives its key a null
        /// value.
        /// </summary>
        public static TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> LocalDictionaryOfQualityValueInfoCollections(List<Fensanix.Sbo.Logex.Shared.DataObjects.QualityValueInfosByMomentOfCapture> qualityValueInfosByMomentOfCapture)
        {
            if (qualityValueInfosByMomentOfCapture == null)
            {
                return null;
            }
            TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>> resultMapInstance = new TordeniaDictionary<TordeniaMomentOfCapture, Collection<QualityValueInfo>>();
            foreach (var elem in qualityValueInfosByMomentOfCapture)
            {
                // Matches moments of capture by enum name, not numeric value; a name missing from
                // TordeniaMomentOfCapture makes Enum.Parse throw, and a repeated moment makes Add
                // throw.
                resultMapInstance.Add((TordeniaMomentOfCapture)Enum.Parse(typeof(TordeniaMomentOfCapture), elem.MomentOfCapture.ToString()), LocalCollectionOfQualityValueInfos(elem.QualityValueInfos));
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Copies sales order line data into a new list, one implicitly converted element per
        /// source element.
        /// </summary>
        public static List<SboSalesOrderLineData> LocalListOfSboSalesOrderLineDatas(List<Fensanix.Sbo.Logex.Shared.DataObjects.SboSalesOrderLineData> sboSalesOrderLineDatas)
        {
            if (sboSalesOrderLineDatas == null)
            {
                return null;
            }
            List<SboSalesOrderLineData> resultMapInstance = new List<SboSalesOrderLineData>();
            foreach (var obj in sboSalesOrderLineDatas)
            {
                resultMapInstance.Add(obj);
            }
            return resultMapInstance;
        }

        /// <summary>
        /// Copies the header fields, then appends one shared line per result line, renaming
        /// BeasDocEntry to DocEntry, BeasLineNumber to LineNumber, LUID to RFID and ResultInfo to
        /// Info.
        /// </summary>
        public static Fensanix.Sbo.Logex.Shared.DataObjects.Beas.ProcessBeasRequestResult SharedBeasResult(BeasRequestResult resultObject)
        {
            if(resultObject == null)
            {
                return null;
            }
            // ErrorMessage and IsPickListReady are copied alongside the two optional pick list
            // entries; none of them is checked or combined here.
            Fensanix.Sbo.Logex.Shared.DataObjects.Beas.ProcessBeasRequestResult processBeasRequestResult = new Fensanix.Sbo.Logex.Shared.DataObjects.Beas.ProcessBeasRequestResult
            {
                TargetLocationCode = resultObject.TargetLocationCode,
                PickListProposalDocEntry = resultObject.PickListProposalDocEntry,
                PickListDocEntry = resultObject.PickListDocEntry,
                IsPickListReady = resultObject.IsPickListReady,
                ErrorMessage = resultObject.ErrorMessage
            };

            // Lines is read without a null check and stays non-null unless a caller assigns null,
            // because BeasRequestResult starts it as an empty collection. An empty Lines gives a
            // result with no lines.
            foreach (BeasRequestResultLine Line in resultObject.Lines)
            {
                processBeasRequestResult.Lines.Add(new Fensanix.Sbo.Logex.Shared.DataObjects.Beas.ProcessBeasRequestLine {
                    DocEntry = Line.BeasDocEntry,
                    LineNumber = Line.BeasLineNumber,
                    ItemCode = Line.ItemCode,
                    Quantity = Line.Quantity,
                    RFID = Line.LUID,
                    Info = Line.ResultInfo
                });
            }
            return processBeasRequestResult;
        }
    }
}
