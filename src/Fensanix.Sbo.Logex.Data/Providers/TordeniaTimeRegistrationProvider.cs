/*
 * Records time spent on a base document line, identified by base type, entry, line and item, as
 * time registration documents that carry operator lines and down-time lines. A registration is
 * created either as a timed round (StartNewTimeRegistration, then StopTimeRegistration) or by
 * LogHours; AdjustOperators, AdjustHours and AddDownTime change it afterwards. Every method that
 * edits an existing document first reloads it by DocEntry and throws if its base type, entry, line
 * or item differ from the arguments. Each write runs in a new transaction scope whose Complete is
 * reached only after AddBO or UpdateBO returns. GetItemsToConsumeForProduction turns a production
 * order's registrations into resource lines or per-location stock lines.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Collections.ObjectModel;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for the time registrations.
    /// </summary>
    public class TordeniaTimeRegistrationProvider : TordeniaBasicDocumentProvider<TordeniaTimeRegistration, TordeniaTimeRegistrationOperator>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaTimeRegistrationProvider() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public TordeniaTimeRegistrationProvider(TordeniaDbConnection conn) { Connection = conn; }

        /// <summary>
        /// Adds and returns a new down times  line to the provided time registration.
        /// </summary>
        /// <param name="timeRegistration">The time registration to modify.</param>
        /// <returns>The new down time line, added to the provided time registration.</returns>
        public TordeniaTimeRegistrationDownTime GetNewAddedDownTimeLine(TordeniaTimeRegistration timeRegistration)
        {
            // The base provider creates the line for the DownTime collection, and it is appended
            // here so callers receive a line already attached to the document.
            var line = GetNewExtraLineOfBO(timeRegistration, timeRegistration.DownTime, false);
            timeRegistration.DownTime.Add(line);
            return line;
        }

        /// <summary>
        /// Closes a document, it handles the extra lines too.
        /// </summary>
        public override void CloseDocument(TordeniaTimeRegistration document)
        {
            // The down-time lines are closed before the document itself, so the base close runs
            // after the extra lines are handled.
            CloseExtraDocumentLines(document, document.DownTime);
            base.CloseDocument(document);
        }

        /// <summary>
        /// Gets the docentry of the already existing partial time registration.
        /// </summary>
        /// <param name="baseType">The objType of the base document</param>
        /// <param name="baseEntry">The entry of the base document</param>
        /// <param name="baseLine">The lineid of the base document line</param>
        public int? GetPartialTimeRegistration(string baseType, int? baseEntry, int? baseLine, string itemCode)
        {
            // The query text is built for the connection's DbTool, so the same call works on each
            // supported database dialect.
            string query = SboCommands.GetPartialTimeRegistration(baseType, baseEntry, baseLine, itemCode, Connection.DbTool);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Only the first row's DocEntry is used; an empty result falls through and returns
                // null, meaning no partial registration exists.
                if (!recordset.EoF)
                {
                    return recordset.GetTypedValue<int>("DocEntry");
                }
            }

            return null;
        }

        /// <summary>
        /// Starts a new time registration round.
        /// </summary>
        public int StartNewTimeRegistration(string baseType, int baseEntry, int? baseLine, string itemCode)
        {
            int startedTimeRegistration;
            // The start time is local time taken when the method is entered, before the
            // transaction opens.
            DateTime timestamp = DateTime.Now;

            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var timeRegistration = GetNewBO())
                {
                    timeRegistration.BaseEntry = baseEntry;
                    timeRegistration.BaseLine = baseLine;
                    timeRegistration.BaseType = baseType;
                    timeRegistration.ItemCode = itemCode;

                    timeRegistration.Start = timestamp;
                    // The key returned by AddBO becomes the handle that callers pass later to
                    // StopTimeRegistration, AddDownTime or LogHours.
                    startedTimeRegistration = Convert.ToInt32(AddBO(timeRegistration));
                }
                // Complete is reached only if AddBO returned without throwing.
                transaction.Complete();
            }

            return startedTimeRegistration;
        }

        /// <summary>
        /// Stops a running time registration round.
        /// </summary>
        public int StopTimeRegistration(int startedTimeRegistration, DateTime? stopTime, string baseType, int baseEntry, int? baseLine, string itemCode, List<int> operators)
        {
            // A missing stop time defaults to the moment of the call.
            if (!stopTime.HasValue)
            {
                stopTime = DateTime.Now;
            }
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var timeRegistration = GetBO(startedTimeRegistration))
                {
                    Validate.IsNotNull(timeRegistration, "StartedTimeRegistration BO");

                    // Each of these four checks compares a stored field with the argument; for the
                    // nullable BaseLine, null equals null, but null against a value counts as a
                    // mismatch and throws.
                    if (timeRegistration.BaseEntry != baseEntry) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseEntry", Convert.ToString(timeRegistration.BaseEntry), Convert.ToString(baseEntry))); }
                    if (timeRegistration.BaseLine != baseLine) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseLine", Convert.ToString(timeRegistration.BaseLine), Convert.ToString(baseLine))); }
                    if (timeRegistration.BaseType != baseType) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseType", Convert.ToString(timeRegistration.BaseType), Convert.ToString(baseType))); }
                    if (timeRegistration.ItemCode != itemCode) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "ItemCode", Convert.ToString(timeRegistration.ItemCode), Convert.ToString(itemCode))); }

                    timeRegistration.Stop = stopTime;

                    // The operators list must not be null; its count is stored as is, so a
                    // duplicated employee id is counted twice.
                    timeRegistration.NumberOfOperators = operators.Count;
                    // Worked example: Start 08:00 and Stop 10:30 give 2.5 hours. Start must be
                    // set, as StartNewTimeRegistration does; if AdjustHours has cleared it,
                    // Start.Value throws InvalidOperationException.
                    timeRegistration.Hours = (timeRegistration.Stop.Value - timeRegistration.Start.Value).TotalHours;
                    // One operator line is appended per id; lines already on the document are
                    // kept, so stopping with the same operators again adds further lines.
                    foreach (var emp in operators)
                    {
                        var line = GetNewAddedLine(timeRegistration);
                        line.EmployeeID = emp;
                    }

                    UpdateBO(timeRegistration);
                }

                transaction.Complete();
            }
            return startedTimeRegistration;
        }

        /// <summary>
        /// Adds new hours to a new or to an already running time registration round.
        /// </summary>
        public int LogHours(int? startedTimeRegistration, string baseType, int baseEntry, int? baseLine, string itemCode, List<int> operators, TordeniaDictionary<string, double> listOfDownTime, double hours)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaTimeRegistration timeRegistration = null;
                try
                {
                    // A given key edits that document after the same base-document checks; a null
                    // key builds a new document for the base line.
                    if (startedTimeRegistration != null)
                    {
                        timeRegistration = GetBO(startedTimeRegistration.Value);
                        Validate.IsNotNull(timeRegistration, "StartedTimeRegistration BO");

                        if (timeRegistration.BaseEntry != baseEntry) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration.Value, "BaseEntry", Convert.ToString(timeRegistration.BaseEntry), Convert.ToString(baseEntry))); }
                        if (timeRegistration.BaseLine != baseLine) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration.Value, "BaseLine", Convert.ToString(timeRegistration.BaseLine), Convert.ToString(baseLine))); }
                        if (timeRegistration.BaseType != baseType) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration.Value, "BaseType", Convert.ToString(timeRegistration.BaseType), Convert.ToString(baseType))); }
                        if (timeRegistration.ItemCode != itemCode) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration.Value, "ItemCode", Convert.ToString(timeRegistration.ItemCode), Convert.ToString(itemCode))); }
                    }
                    else
                    {
                        timeRegistration = GetNewBO();
                        timeRegistration.BaseEntry = baseEntry;
                        timeRegistration.BaseLine = baseLine;
                        timeRegistration.BaseType = baseType;
                        timeRegistration.ItemCode = itemCode;
                    }

                    // Hours replaces the stored value rather than adding to it: an existing 2.0
                    // and hours 1.5 leave 1.5.
                    timeRegistration.NumberOfOperators = operators.Count;
                    timeRegistration.Hours = hours;

                    // Operator lines are appended to any existing ones, without checking for
                    // duplicates.
                    foreach (var emp in operators)
                    {
                        var line = GetNewAddedLine(timeRegistration);
                        line.EmployeeID = emp;
                    }

                    // listOfDownTime must not be null here; each key becomes one new down-time
                    // line carrying that key's hours, added to any down-time lines already
                    // present.
                    foreach (var downtime in listOfDownTime.Keys)
                    {
                        var line = GetNewAddedDownTimeLine(timeRegistration);
                        line.DownTimeType = downtime;
                        line.Hours = listOfDownTime[downtime];
                    }

                    // Whether to update or add depends on the original argument; the new key is
                    // written back so the final return covers both paths.
                    if (startedTimeRegistration != null)
                    {
                        UpdateBO(timeRegistration);
                    }
                    else
                    {
                        startedTimeRegistration = Convert.ToInt32(AddBO(timeRegistration));
                    }
                    transaction.Complete();
                }
                finally
                {
                    // The business object is disposed whether or not the save succeeded; the null
                    // check covers a failure in GetBO or GetNewBO before assignment.
                    timeRegistration?.Dispose();
                }

                return startedTimeRegistration.Value;
            }
        }

        /// <summary>
        /// Adjusts operators on an existing time registration object.
        /// </summary>
        public int AdjustOperators(int docentry, string baseType, int baseEntry, int? baseLine, string itemCode, List<int> operators)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaTimeRegistration timeRegistration = null;
                try
                {
                    timeRegistration = GetBO(docentry);
                    Validate.IsNotNull(timeRegistration, "TimeRegistration BO");

                    if (timeRegistration.BaseEntry != baseEntry) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseEntry", Convert.ToString(timeRegistration.BaseEntry), Convert.ToString(baseEntry))); }
                    if (timeRegistration.BaseLine != baseLine) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseLine", Convert.ToString(timeRegistration.BaseLine), Convert.ToString(baseLine))); }
                    if (timeRegistration.BaseType != baseType) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseType", Convert.ToString(timeRegistration.BaseType), Convert.ToString(baseType))); }
                    if (timeRegistration.ItemCode != itemCode) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "ItemCode", Convert.ToString(timeRegistration.ItemCode), Convert.ToString(itemCode))); }

                    // The stored count follows the list as given, including duplicates, even
                    // though the line sync below adds one line per distinct missing id.
                    timeRegistration.NumberOfOperators = operators.Count;

                    var existingOperators = new Collection<int>();
                    var operatorLinesToBeRemoved = new Collection<TordeniaTimeRegistrationOperator>();
                    // Lines to drop are collected first and removed afterwards, because removing
                    // from Lines while enumerating it would change the collection under the loop.
                    foreach (var line in timeRegistration.Lines)
                    {
                        if (!operators.Contains(line.EmployeeID))
                        {
                            operatorLinesToBeRemoved.Add(line);
                            continue;
                        }
                        existingOperators.Add(line.EmployeeID);
                    }

                    foreach (var line in operatorLinesToBeRemoved)
                    {
                        timeRegistration.Lines.Remove(line);
                    }

                    // Only ids without a kept line are added. Example: lines {5, 7} with operators
                    // {7, 9} remove 5, keep 7 and add 9, and NumberOfOperators becomes 2.
                    foreach (var emp in operators)
                    {
                        if (!existingOperators.Contains(emp))
                        {
                            var line = GetNewAddedLine(timeRegistration);
                            line.EmployeeID = emp;
                        }
                    }

                    UpdateBO(timeRegistration);
                    transaction.Complete();
                }
                finally
                {
                    timeRegistration?.Dispose();
                }

                return docentry;
            }
        }

        /// <summary>
        /// Adjusts hours on an existing time registration object.
        /// </summary>
        public int AdjustHours(int docentry, string baseType, int baseEntry, int? baseLine, string itemCode, TordeniaDictionary<string, double> listOfDownTime, double hours)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaTimeRegistration timeRegistration = null;
                try
                {
                    timeRegistration = GetBO(docentry);
                    Validate.IsNotNull(timeRegistration, "TimeRegistration BO");

                    if (timeRegistration.BaseEntry != baseEntry) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseEntry", Convert.ToString(timeRegistration.BaseEntry), Convert.ToString(baseEntry))); }
                    if (timeRegistration.BaseLine != baseLine) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseLine", Convert.ToString(timeRegistration.BaseLine), Convert.ToString(baseLine))); }
                    if (timeRegistration.BaseType != baseType) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "BaseType", Convert.ToString(timeRegistration.BaseType), Convert.ToString(baseType))); }
                    if (timeRegistration.ItemCode != itemCode) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, docentry, "ItemCode", Convert.ToString(timeRegistration.ItemCode), Convert.ToString(itemCode))); }

                    // Clearing Start and Stop turns the registration into a manual-hours entry, so
                    // Hours no longer derives from timestamps.
                    timeRegistration.Hours = hours;
                    timeRegistration.Start = null;
                    timeRegistration.Stop = null;

                    // A null or empty dictionary keeps the existing down-time lines; otherwise
                    // they are all replaced by one line per key.
                    if (listOfDownTime != null && listOfDownTime.Count > 0)
                    {
                        timeRegistration.DownTime.Clear();
                        foreach (var downtime in listOfDownTime.Keys)
                        {
                            var line = GetNewAddedDownTimeLine(timeRegistration);
                            line.DownTimeType = downtime;
                            line.Hours = listOfDownTime[downtime];
                        }
                    }

                    UpdateBO(timeRegistration);
                    transaction.Complete();
                }
                finally
                {
                    timeRegistration?.Dispose();
                }

                return docentry;
            }
        }

        /// <summary>
        /// Adds down time to an already running time registration round.
        /// </summary>
        public int AddDownTime(int startedTimeRegistration, string baseType, int baseEntry, int? baseLine, string itemCode, double hours, string downTypeCode)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var timeRegistration = GetBO(startedTimeRegistration))
                {
                    Validate.IsNotNull(timeRegistration, "StartedTimeRegistration BO");

                    if (timeRegistration.BaseEntry != baseEntry) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseEntry", Convert.ToString(timeRegistration.BaseEntry), Convert.ToString(baseEntry))); }
                    if (timeRegistration.BaseLine != baseLine) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseLine", Convert.ToString(timeRegistration.BaseLine), Convert.ToString(baseLine))); }
                    if (timeRegistration.BaseType != baseType) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "BaseType", Convert.ToString(timeRegistration.BaseType), Convert.ToString(baseType))); }
                    if (timeRegistration.ItemCode != itemCode) { throw new FensanixException(FensanixErrors.StopTimeRegistrationIncorrectBaseDocument(s_log, startedTimeRegistration, "ItemCode", Convert.ToString(timeRegistration.ItemCode), Convert.ToString(itemCode))); }

                    // One down-time line is appended; existing down-time lines and Hours are left
                    // as they are.
                    var line = GetNewAddedDownTimeLine(timeRegistration);
                    line.DownTimeType = downTypeCode;
                    line.Hours = hours;

                    UpdateBO(timeRegistration);
                }
                transaction.Complete();
            }

            return startedTimeRegistration;
        }

        /// <summary>
        /// Retrieves the items which was used on the production order.
        /// </summary>
        public Collection<ConsumeItemInfo> GetItemsToConsume(string baseType, int baseEntry, int? baseLine)
        {
            // Only production orders are supported as base documents; any other base type throws.
            if (baseType == SboObjectTypes.ProductionOrder)
            {
                return GetItemsToConsumeForProduction(baseEntry);
            }

            throw new FensanixException(FensanixErrors.NotSupportedBaseTypeForObject(s_log, "TORDENIA_TRHE", baseType));
        }

        /// <summary>
        /// Retrieves the items which was used on the production order.
        /// </summary>
        public Collection<ConsumeItemInfo> GetItemsToConsumeForProduction(int prodEntry)
        {
            Collection<ConsumeItemInfo> idList = new Collection<ConsumeItemInfo>();

            TordeniaItemAllConnectionsProvider itemConnectionProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaOseStorageLocationProvider osestorageProvider = new TordeniaOseStorageLocationProvider(Connection);
            // Each row of the query is an item or resource code with its registered hours and
            // warehouse.
            var query = SboCommands.GetTimeRegistrations(prodEntry, Connection.DbTool);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    string itemCode = recordset.GetTypedValue<string>("ItemCode");
                    var itemInfo = itemConnectionProvider.GetCachedItemInfo(itemCode);
                    var quantity = recordset.GetTypedValue<double>("Hours");
                    // No cached item info means the code is treated as a resource: it yields
                    // exactly one line per row, with hours rounded to 6 decimals.
                    if (itemInfo == null)//resource
                    {
                        var resourceProvider = new SboResourceProvider(Connection);
                        // The resource is used without a null check, so the code must exist as a
                        // resource.
                        var resource = resourceProvider.GetBO(itemCode);
                        quantity = FormattingHelper.RoundSAPDecimal(quantity, 6);
                        var item = new ConsumeItemInfo();
                        item.ItemCode = resource.Code;
                        item.ItemDescription = resource.Name;
                        item.QuantityUsed = quantity;
                        item.IsResource = true;
                        item.Warehouse = recordset.GetTypedValue<string>("WhsCode");
                        idList.Add(item);
                    }
                    else
                    {
                        // For stock items the quantity is rounded to the item's unit-of-measure
                        // decimals before locations are chosen.
                        quantity = FormattingHelper.RoundSAPDecimal(quantity, itemInfo.UomDecimals);
                        var warehouse = recordset.GetTypedValue<string>("WhsCode");
                        // U_TORDENIA_IMBP turned off means only SBO stock is checked, so no storage
                        // locations are used.
                        bool isSboStockOnly = !(bool)(new SboBooleanConvertor().ConvertColumnToBOProperty(recordset["U_TORDENIA_IMBP"]));
                        bool isStockEnough;
                      
                        // The storage provider picks locations that cover the quantity;
                        // insufficient stock throws, and the whole list built so far is discarded.
                        var locationInfos = osestorageProvider.GetItemsToConsumeExtended(null, warehouse, itemCode, null, null, null, null, null, quantity, isSboStockOnly, out isStockEnough);
                        if (!isStockEnough)
                        {
                            throw new FensanixException(FensanixErrors.NotEnoughStockForConsummation(s_log, null, itemCode, quantity));
                        }
                        // One output line per chosen location, each carrying that location's
                        // quantity, batch data and the SBO-only flag.
                        foreach (var loc in locationInfos)
                        {
                            ConsumeItemInfo item = new ConsumeItemInfo();
                            item.BatchNumber1 = loc.BatchNumber;
                            item.BatchNumber2 = loc.SecondBatchNumber;
                            item.BestBeforeDate = loc.BestBeforeDate;
                            item.ItemCode = loc.ItemCode;
                            item.ItemDescription = loc.ItemDescription;
                            item.LocationCode = loc.LocationCode;
                            item.LogisticUnitIdentKey = loc.LogisticUnitIdentKey;
                            item.QualityStatusCode = loc.QualityStatusCode;
                            item.QuantityUsed = loc.Quantity;
                            item.SSCC = loc.SSCC;
                            item.SboStockOnly = isSboStockOnly;
                            item.QuantityUom2Used = loc.QuantityUom2;

                            idList.Add(item);
                        }
                    }
                    // The loop ends when the recordset reaches EoF; an order without registrations
                    // returns an empty collection.
                    recordset.MoveNext();
                }
            }

            return idList;
        }
    }
}
