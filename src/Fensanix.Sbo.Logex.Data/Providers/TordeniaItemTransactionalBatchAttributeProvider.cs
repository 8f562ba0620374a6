/*
 * Validates and stores batch attribute values for item transactional info records, and turns
 * attribute code/value pairs into lists of allowed transactional info keys for items and pick
 * lists. Two static caches are shared by every instance: valid values per attribute code and
 * attribute definitions per item code. Nothing in this class clears them, so they are filled once
 * per process. AddUpdateBatchAttributes writes attributes, mirrors country of origin and
 * manufacturing date onto the owning record, and copies batch-linked attributes to other records
 * with the same item and batch. The pick list methods read line attribute columns and feed them
 * through GetBatchAttributeSelectionList into one SQL lookup per line.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaItemTransactionalBatchAttributeProvider : TordeniaDataInternalKeyProvider<TordeniaItemTransactionalBatchAttribute>
    {
        /// <summary>
        /// Logger shared by all instances and passed to every query helper and error factory in
        /// this class.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod()
            .DeclaringType);

        /// <summary>
        /// Cache of allowed values per batch attribute code, filled lazily in CheckBO for "CONVVL"
        /// attributes. It is static, so every instance and connection shares it.
        /// </summary>
        private static readonly TordeniaDictionary<string, Collection<string>> s_listOfValidValues =
            new TordeniaDictionary<string, Collection<string>>();

        /// <summary>
        /// Cache of attribute definitions per item code, mapping attribute code to its name and
        /// convertor. Created lazily by GetBatchAttributeSelectionList or
        /// LoadBatchAttributeSelectionList, whichever runs first.
        /// </summary>
        private static TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>>s_listOfBatchAttributeInfosByItem;
        
        public TordeniaItemTransactionalBatchAttributeProvider()
        {
        }

        public TordeniaItemTransactionalBatchAttributeProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Adds the base checks, then checks a non-empty AttributeValue. Empty or null values skip
        /// the value checks.
        /// </summary>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaItemTransactionalBatchAttribute bo,
            bool baseDocumentIsClosing)
        {
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            var convProvider = new TordeniaConvertorProvider(Connection);
            if (!string.IsNullOrEmpty(bo.AttributeValue))
            {
                try
                {
                    // Parses the string to an object and formats it back with the attribute's
                    // convertor. The result is discarded; the call exists only so a value the
                    // convertor cannot handle throws and reaches the catch below.
                    convProvider.GetConvertor(bo.ValueConvertor)
                        .ConvertObjectToString(convProvider.GetConvertor(bo.ValueConvertor)
                            .ConvertStringToObject(Convert.ToString(bo.AttributeValue)));
                    if (bo.ValueConvertor == "CONVVL")
                    {
                        // The first check of a given code loads its valid values from the database
                        // once; later checks of the same code use the cached collection. The empty
                        // collection is added before the query runs.
                        if (!s_listOfValidValues.ContainsKey(bo.BatchAttributeCode))
                        {
                            s_listOfValidValues.Add(bo.BatchAttributeCode, new Collection<string>());

                            var sqlQuery = SboCommands.GetBatchAttributeValidValues(bo.BatchAttributeCode,
                                Connection.DbCultureInfo);
                            using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection, null))
                            {
                                while (!rs.EoF)
                                {
                                    // Skips duplicate rows so each valid value is stored once.
                                    if (!s_listOfValidValues[bo.BatchAttributeCode]
                                        .Contains(rs.GetTypedValue<string>("U_Value")))
                                    {
                                        s_listOfValidValues[bo.BatchAttributeCode]
                                            .Add(rs.GetTypedValue<string>("U_Value"));
                                    }

                                    rs.MoveNext();
                                }
                            }
                        }

                        // Membership is an exact, case-sensitive string comparison against the
                        // cached values.
                        if (!s_listOfValidValues[bo.BatchAttributeCode].Contains(bo.AttributeValue))
                        {
                            errors.Add(
                                FensanixErrors.BatchAttributeValueNotInValidValueList(s_log, bo.BatchAttributeCode,
                                    bo.AttributeValue));
                        }
                    }
                }
                catch
                {
                    // Every exception thrown in the try block lands here as a format error,
                    // including one from the valid-value query or the convertor lookup.
                    errors.Add(FensanixErrors.BatchAttributeValueNotInCorrectFormat(s_log, bo.BatchAttributeCode,
                        bo.ValueConvertor, bo.AttributeValue));
                }
            }
        }

        /// <summary>
        /// Finds the attribute record for one transactional info key and attribute code. Returns
        /// the first match if several rows fit the where clause, or null if none do.
        /// </summary>
        public TordeniaItemTransactionalBatchAttribute GetBO(int itriKey, string batchAttributeCode)
        {
            var list = new Collection<TordeniaItemTransactionalBatchAttribute>();
            var whereClause = SboCommands.GetWhereClauseGetItemTransactionalBatchAttribute(itriKey, batchAttributeCode,
                Connection.DbCultureInfo);
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection,
                typeof(TordeniaItemTransactionalBatchAttribute), whereClause, string.Empty, false, list);
            if (list.Count > 0)
            {
                return list[0];
            }

            return null;
        }

        /// <summary>
        /// Loads the transactional info record by key, runs the main overload with it and disposes
        /// the record afterwards, so callers need not own it.
        /// </summary>
        public void AddUpdateBatchAttributes(Collection<ItemTransactionalBatchAttributeInfo> list, int itriKey)
        {
            var itriProvider = new TordeniaItemTransactionalInfoProvider(Connection);
            using (var itri = itriProvider.GetBO(itriKey))
            {
                AddUpdateBatchAttributes(list, itri);
            }
        }
        
        /// <summary>
        /// Applies each incoming attribute to its record, mirrors two known codes onto the owning
        /// record, then spreads batch-linked attributes to sibling records. The owning record is
        /// saved once at the end, and only if a mirrored field changed.
        /// </summary>
        public void AddUpdateBatchAttributes(Collection<ItemTransactionalBatchAttributeInfo> list, TordeniaItemTransactionalInfo itri)
        {
            var updateItriBo = false;
            var convProvider = new TordeniaConvertorProvider(Connection);
            var attributes = new TordeniaDictionary<string, ItemTransactionalBatchAttributeInfo>();
            var itriProvider = new TordeniaItemTransactionalInfoProvider(Connection);
            foreach (var iba in list)
            {
                //1. iba.InternalKey == null == > update existing or create new [itba.InternalKey]
                //2. iba.InternalKey != null ==> update existing [itba.InternalKey]

                if (iba.InternalKey == null)
                {
                    // Records with no internal key are matched by owner key and attribute code
                    // when CheckForExisting is set. Otherwise a new record is always created, even
                    // if one for that code already exists.
                    var itbaIsNew = false;
                    TordeniaItemTransactionalBatchAttribute existingItba = null;
                    try
                    {
                        if (iba.CheckForExisting)
                        {
                            existingItba = GetBO(itri.InternalKey, iba.BatchAttributeCode);
                        }

                        if (existingItba == null)
                        {
                            itbaIsNew = true;
                            existingItba = GetNewBO();
                        }

                        existingItba.ItemTransactionalInfoKey = itri.InternalKey;
                        existingItba.BatchAttributeCode = iba.BatchAttributeCode;
                        existingItba.AttributeValue = iba.AttributeValue;
                        existingItba.ValueConvertor = iba.ValueConvertor;

                        if (itbaIsNew)
                        {
                            AddBO(existingItba);
                        }
                        else
                        {
                            UpdateBO(existingItba);
                        }
                    }
                    finally
                    {
                        // Disposes the record whether it was loaded or created, even when AddBO or
                        // UpdateBO throws.
                        existingItba?.Dispose();
                    }
                }
                else
                {
                    // With a known internal key, only the value is overwritten; owner, code and
                    // convertor stay as stored.
                    using (var itba = GetBO((int)iba.InternalKey))
                    {
                        itba.AttributeValue = iba.AttributeValue;
                        UpdateBO(itba);
                    }
                }

                // Mirrors two attribute codes onto the owning record. A country of origin is
                // copied as is, including empty. A manufacturing date is parsed with the item's
                // convertor only when non-empty, so an empty value leaves the existing date
                // unchanged.
                switch (iba.BatchAttributeCode)
                {
                        case "COUNTRY_OF_ORIGIN":
                        itri.CountryOfOrigin = iba.AttributeValue;
                        updateItriBo = true;
                        break;
                    case "MANUFACTURING_DATE":
                        if (!string.IsNullOrEmpty(iba.AttributeValue))
                        {
                            itri.ManufacturingDate =
                                (DateTime) convProvider.GetConvertor(iba.ValueConvertor)
                                    .ConvertStringToObject(iba.AttributeValue);
                            updateItriBo = true;
                        }

                        break;
                }

                // Only batch-linked attributes are collected for the propagation pass. They are
                // keyed by attribute code, so each code should appear at most once among linked
                // entries.
                if (iba.IsLinkedToBatch)
                {
                    attributes.Add(iba.BatchAttributeCode, iba);
                }
            }


            // The query uses the item code, first batch number and this record's key to find the
            // attribute rows of other records in the same batch. Each returned row is matched back
            // to its incoming attribute by code.
            if (attributes.Count > 0)
            {
                //add/update všetky unikátne itkers s iba.BatchAttributeCode(isLinkedToBatch) where batchnumber IN (itri.ItemCode, itri.BatchNumber1)  

                var query = SboCommands.GetBatchAttributesItriForLinkedBatch(itri.ItemCode, itri.BatchNumber1, itri.InternalKey, attributes,
                    Connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!rs.EoF)
                    {
                        var itriKey = rs.GetTypedValue<int>("ItriKey");
                        var itbaKey = rs.GetTypedValue<int>("InternalKey");
                        var attrValue = rs.GetTypedValue<string>("AttributeValue");
                        var attrCode = rs.GetTypedValue<string>("BatchAttributeCode");

                        var iba = attributes[attrCode];

                        // A row is rewritten only when its stored value differs. No CheckBO-style
                        // validation is applied here beyond what UpdateBO does.
                        if (iba.AttributeValue != attrValue)
                        {
                            //no CheckValidation
                            using (var itba = GetBO(itbaKey))
                            {
                                itba.AttributeValue = iba.AttributeValue;
                                UpdateBO(itba);
                            }
                        }

                        // The sibling record is reloaded and saved for the same two codes and
                        // under the same empty-date rule as above. This happens even when the
                        // attribute row itself was not changed, so each matching row costs one
                        // load and one save of its owner.
                        bool itriIsNeededToBeUpdated = false;
                        switch (iba.BatchAttributeCode)
                        {
                            case "COUNTRY_OF_ORIGIN":
                                itriIsNeededToBeUpdated = true;
                                break;
                            case "MANUFACTURING_DATE":
                                if (!string.IsNullOrEmpty(iba.AttributeValue))
                                {
                                    itriIsNeededToBeUpdated = true;
                                }

                                break;
                        }

                        if (itriIsNeededToBeUpdated)
                        {
                            using (var itri2 = itriProvider.GetBO(itriKey))
                            {
                                switch (iba.BatchAttributeCode)
                                {
                                    case "COUNTRY_OF_ORIGIN":
                                        itri2.CountryOfOrigin = iba.AttributeValue;
                                        break;
                                    case "MANUFACTURING_DATE":
                                        if (!string.IsNullOrEmpty(iba.AttributeValue))
                                        {
                                            itri2.ManufacturingDate =
                                                (DateTime)convProvider.GetConvertor(iba.ValueConvertor)
                                                    .ConvertStringToObject(iba.AttributeValue);
                                        }

                                        break;
                                }

                                itriProvider.UpdateBO(itri2);
                            }
                        }

                        rs.MoveNext();
                    }
                }
            }

            if (updateItriBo)
            {
                itriProvider.UpdateBO(itri);
            }
        }


        /// <summary>
        /// Turns a flat params array of alternating code and value into selection entries grouped
        /// by code. Example: ("COLOR","RED","SIZE","") gives one COLOR entry if COLOR is defined
        /// for the item; SIZE is dropped because its value is empty. Returns null for no arguments,
        /// for items without batch, second batch or best-before tracking, and when no pair survives
        /// the filters.
        /// </summary>
        public TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> GetBatchAttributeSelectionList(
            string itemCode, TordeniaItemInfo itemInfo, params object[] batchAttributesCodeAndValues)
        {
            //ValueFrom and ValueTo cannot be set
            // ImeasKey cannot be set
            if (batchAttributesCodeAndValues == null || batchAttributesCodeAndValues.Length==0)
            {
                return null;
            }
                
            // Item info is optional; when it is missing it is taken from the item cache by code.
            if (itemInfo == null)
            {
                var provider = new TordeniaItemAllConnectionsProvider(Connection);
                itemInfo = provider.GetCachedItemInfo(itemCode);
            }

            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> lista = null;
            if (itemInfo.HasBatchnumber|| itemInfo.HasSecondBatchNumber|| itemInfo.HasBestBeforeDate)
            {
                lista = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
                var convProvider = new TordeniaConvertorProvider(Connection);
                if (s_listOfBatchAttributeInfosByItem == null)
                {
                    s_listOfBatchAttributeInfosByItem = new TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>>();
                }

                TordeniaDictionary<string, BatchAttributeInfo> list;
                // Attribute definitions are read once per item code. An item with no definitions
                // gets an empty dictionary, which still marks it as loaded.
                if (!s_listOfBatchAttributeInfosByItem.ContainsKey(itemCode))
                {
                    s_listOfBatchAttributeInfosByItem.Add(itemCode, new TordeniaDictionary<string, BatchAttributeInfo>());
                    var sqlQuery = SboCommands.GetQueryGetAllBatchAttributeTypes(itemCode, Connection.DbTool);
                    using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection))
                    {
                        while (!rs.EoF)
                        {
                            var code = rs.GetTypedValue<string>("Code");
                            BatchAttributeInfo bai = new BatchAttributeInfo();
                            bai.Code = code;
                            bai.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
                            bai.Name = rs.GetTypedValue<string>("Name");
                            s_listOfBatchAttributeInfosByItem[itemCode].Add(code, bai);
                            rs.MoveNext();
                        }
                    }
                }

                list = s_listOfBatchAttributeInfosByItem[itemCode];

                // The bound Length - 1 stops at the last full pair. An odd trailing code is
                // ignored, so ("A","1","B") gives only A.
                for (var j = 0; j < batchAttributesCodeAndValues.Length - 1; j = j + 2)
                {
                    var attributeCode = Convert.ToString(batchAttributesCodeAndValues[j]);
                    if (!string.IsNullOrEmpty(attributeCode))
                    {
                        // Codes not defined for this item are skipped silently, as are empty codes
                        // and empty values.
                        if (list.ContainsKey(attributeCode))
                        {
                            var attributeValue = Convert.ToString(batchAttributesCodeAndValues[j + 1]);
                            if (!string.IsNullOrEmpty(attributeValue))
                            {
                                if (!lista.ContainsKey(attributeCode))
                                {
                                    lista.Add(attributeCode, new Collection<BatchAttributeSelectionInfo>());
                                }

                                var selectionInfo = new BatchAttributeSelectionInfo();
                                selectionInfo.Code = attributeCode;
                                selectionInfo.StringValueFrom = attributeValue;
                                selectionInfo.ConvertorCode = list[attributeCode].ConvertorCode;
                                // ValueFrom holds the typed value parsed by the attribute's
                                // convertor. A value that cannot be parsed throws here and is not
                                // caught in this method.
                                selectionInfo.ValueFrom = convProvider.GetConvertor(selectionInfo.ConvertorCode)
                                    .ConvertStringToObject(attributeValue);
                                lista[attributeCode].Add(selectionInfo);
                            }
                        }
                    }
                }
            }

            if (lista != null && lista.Count == 0)
            {
                return null;
            }

            return lista;
        }

        /// <summary>
        /// Bulk form of the per-item definition load: one query for every item code not yet cached,
        /// filling the shared cache before the per-line lookups run.
        /// </summary>
        private void LoadBatchAttributeSelectionList(Collection<string> itemCodes)
        {
            if (s_listOfBatchAttributeInfosByItem == null)
            {
                s_listOfBatchAttributeInfosByItem = new TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>>();
            }

            var itemsToBeLoaded = new Collection<string>();
            foreach (var itemCode in itemCodes)
            {
                if (!s_listOfBatchAttributeInfosByItem.ContainsKey(itemCode))
                {
                    itemsToBeLoaded.Add(itemCode);
                }
            }

            if (itemsToBeLoaded.Count > 0)
            {
                var sqlQuery = SboCommands.GetQueryGetAllItemBatchAttributeTypes(itemsToBeLoaded, Connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection))
                {
                    while (!rs.EoF)
                    {
                        var itemCode = rs.GetTypedValue<string>("ItemCode");
                        // Only items that return rows get an entry. An item with no attribute
                        // definitions stays uncached and is queried again by
                        // GetBatchAttributeSelectionList, which then stores an empty entry.
                        if (!s_listOfBatchAttributeInfosByItem.ContainsKey(itemCode))
                        {
                            s_listOfBatchAttributeInfosByItem.Add(itemCode, new TordeniaDictionary<string, BatchAttributeInfo>());
                        }

                        var code = rs.GetTypedValue<string>("Code");
                        BatchAttributeInfo bai = new BatchAttributeInfo();
                        bai.Code = code;
                        bai.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
                        bai.Name = rs.GetTypedValue<string>("Name");
                        s_listOfBatchAttributeInfosByItem[itemCode].Add(code, bai);
                        rs.MoveNext();
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the dictionary for just this line and returns that line's list, which is null
        /// when the line has no usable attribute filter.
        /// </summary>
        public Collection<int> GetListOfAllowedItriForPickListLine(int pickListDocEntry, int pickListLineNum)
        {
            return GetListOfAllowedItriForPickList(pickListDocEntry, pickListLineNum, null)[pickListLineNum];
        }
        
        /// <summary>
        /// Merges the allowed keys of every pick list line for one item into one list without
        /// duplicates. Returns null when no line yields a list, so null means no restriction was
        /// found.
        /// </summary>
        public Collection<int> GetListOfAllowedItriForPickListLine(int pickListDocEntry, string itemCode)
        {
            Collection<int> lista = null;
            // A second provider on the same connection is used. The attribute caches are static,
            // so it shares them with this instance.
            var provider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
            var dic = provider.GetListOfAllowedItriForPickList(pickListDocEntry, null, itemCode);
            if (dic != null && dic.Keys.Count > 0)
            {
                foreach (var key in dic.Keys)
                {
                    if (dic[key] != null)
                    {
                        if (lista == null)
                        {
                            lista = new Collection<int>();
                        }

                        foreach (var itriKey in dic[key])
                        {
                            if (!lista.Contains(itriKey))
                            {
                                lista.Add(itriKey);
                            }
                        }
                    }
                }
            }

            return lista;
        }
        
        /// <summary>
        /// Returns the transactional info keys whose batch attributes match every given code/value
        /// pair. Returns null both when no valid criteria remain and when the query finds no rows;
        /// a non-null result is never empty.
        /// </summary>
        public Collection<int> GetListOfAllowedItri(string itemCode, TordeniaItemInfo itemInfo,
            params object[] batchAttributesCodeAndValues)
        {
            Collection<int> allowedItriKeys = null;
            var list = GetBatchAttributeSelectionList(itemCode, itemInfo, batchAttributesCodeAndValues);

            if (list != null && list.Count>0)
            {
                var query = SboCommands.GetItriForBatchAttributes(itemCode, list, Connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!rs.EoF)
                    {
                        allowedItriKeys = new Collection<int>();
                    }
                    while (!rs.EoF)
                    {
                        var itriKey = rs.GetTypedValue<int>("ItemTransactionalInfoKey");
                        allowedItriKeys.Add(itriKey);
                        rs.MoveNext();
                    }
                }
            }

            return allowedItriKeys;
        }
        
        /// <summary>
        /// Builds a map from pick list line number to allowed keys. The recordset is read twice:
        /// the first pass collects distinct item codes, so item info and attribute definitions can
        /// be loaded in bulk before the second pass, which needs them for every line.
        /// </summary>
        public TordeniaDictionary<int, Collection<int>> GetListOfAllowedItriForPickList(int pickListDocEntry, int? pickListLineNum,
            string itemCode)
        {
            TordeniaDictionary<int, Collection<int>> dic = new TordeniaDictionary<int, Collection<int>>();
            var query = SboCommands.GetDocumentLineInfoForPickListLine(pickListDocEntry, pickListLineNum, itemCode,
                Connection.DbCultureInfo);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                var itemCodes = new Collection<string>();
                while (!rs.EoF)
                {
                    string itemCodea = rs.GetTypedValue<string>("ItemCode");
                    if (!itemCodes.Contains(itemCodea))
                    {
                        itemCodes.Add(itemCodea);
                    }

                    rs.MoveNext();
                }

                var provider = new TordeniaItemAllConnectionsProvider(Connection);
                var ii = provider.GetCachedItemInfoInDictionary( itemCodes);
                
                LoadBatchAttributeSelectionList(itemCodes);
                // Rewinds the same recordset for the second pass; this relies on the recordset
                // allowing MoveFirst after being read to the end.
                rs.MoveFirst();
                while (!rs.EoF)
                {
                
                    string itemCodea = rs.GetTypedValue<string>("ItemCode");
                    int lineNum = rs.GetTypedValue<int>("LineNum");
                    string ba1 = rs.GetTypedValue<string>("U_TORDENIA_BAC1");
                    string bav1 = rs.GetTypedValue<string>("U_TORDENIA_BAV1");
                    string ba2 = rs.GetTypedValue<string>("U_TORDENIA_BAC2");
                    string bav2 = rs.GetTypedValue<string>("U_TORDENIA_BAV2");
                    string ba3 = rs.GetTypedValue<string>("U_TORDENIA_BAC3");
                    string bav3 = rs.GetTypedValue<string>("U_TORDENIA_BAV3");

                    // Each line offers up to three code/value pairs from its columns. Empty pairs
                    // are dropped downstream, and a line with none maps to null. Line numbers are
                    // used as keys, so each should appear once in the query result.
                    dic.Add(lineNum, GetListOfAllowedItri(itemCodea, ii[itemCodea], ba1, bav1, ba2, bav2, ba3, bav3));
                    rs.MoveNext();
                }
            }

            return dic;
        }
    }
}
