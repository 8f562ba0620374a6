/*
 * Defines the settings and working-data holders used while proposing pick-list lines, plus
 * UsedFreeStock, a running ledger of free stock already claimed. Callers build a Key with
 * BuildUsedFreeStockKeyNew. Add posts a quantity to every total that key carries, and Get,
 * GetItemQuantity and GetItemItriQuantity read back one total, clamped at zero. IsChanged records
 * whether any Add happened since the last ClearChanged. Customer reservation usage is tracked
 * separately by lock key and does not affect IsChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
		/// <summary>
		/// Option set passed in one object instead of many parameters; nothing here validates or
		/// defaults its fields. The three batch attributes are given as code/value pairs numbered 1
		/// to 3.
		/// </summary>
		public class AddProposalLineUsingFreeStockData
		{
			public IDictionary<string, TordeniaParameterValue> Parameters;
			public bool AddEmptyRows;
			public bool CalculateStockStatus;
			public bool AddEmptyRowsWhenQtyIsZero;
			public FreeStockOrderBy OrderBy;
			public string OrderByCustomCode;
			public FreeStockSerialNumberOrderBy SerialNumberOrderBy;
			public bool AllowPartialSupplyOnHeader;
			public bool IsSampleOrder;
			public IList<string> QualityStatusesThatCanBeShipped;
			public TordeniaDictionary<string, int?> ShelfLifePerItemCode;
			public string PackagingType;
			public double PackagingTypeQuantity;
			public string BatchAttributeCode1;
			public string BatchAttributeValue1;
			public string BatchAttributeCode2;
			public string BatchAttributeValue2;
			public string BatchAttributeCode3;
			public string BatchAttributeValue3;
			public bool MinimumQuantityUom2Required;
		}

        private class CardData
        {
            /// <summary>
            /// Shelf life per item code, nullable so an item can have no value.
            /// </summary>
            public TordeniaDictionary<string, int?> ShelfLifePerItemCode;
            public readonly List<string> ItemCodes = new List<string>();
        }

        /// <summary>
        /// ReferenceQty is fixed at construction, while ReservedQty starts at 0 and is left for
        /// callers to raise.
        /// </summary>
        private class TreeItemQuantity
        {
            public double ReferenceQty;
            public double ReservedQty;

            public TreeItemQuantity(double referenceQty)
            {
                ReferenceQty = referenceQty;
            }
        }

        /// <summary>
        /// The two proposal references start null until assigned, but the collections are created
        /// eagerly so their readonly references are never null.
        /// </summary>
        private class PickListProposalData
        {
            public TordeniaPickListProposal Proposal;
            public TordeniaPickListProposal ProposalFullPallet;
            public readonly List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> SalesDocLines = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
            public readonly TordeniaDictionary<DocumentRef, bool> ListOfPartialSupplyOnHeaderByDocumentRef = new TordeniaDictionary<DocumentRef, bool>();
        }

        public class UsedFreeStock
        {
            /// <summary>
            /// Parallel totals at different granularities: m_data by Key.Global, m_dataWithLuid by
            /// Key.WithLuid, m_dataWithLocation by Key.WithLocation, m_dataItem by item code only,
            /// and m_dataItemItri by itri key only.
            /// </summary>
            private readonly TordeniaDictionary<string, double> m_data;
            private readonly TordeniaDictionary<string, double> m_dataWithLuid;
            private readonly TordeniaDictionary<string, double> m_dataWithLocation;
            private readonly TordeniaDictionary<string, double> m_dataItem;
            private readonly TordeniaDictionary<int, double> m_dataItemItri;
            private readonly TordeniaDictionary<int, double> m_usedCustomerReservations;

            public UsedFreeStock()
            {
                m_data = new TordeniaDictionary<string, double>();
                m_dataWithLuid = new TordeniaDictionary<string, double>();
                m_dataWithLocation = new TordeniaDictionary<string, double>();
                m_dataItem = new TordeniaDictionary<string, double>();
                m_dataItemItri = new TordeniaDictionary<int, double>();
                m_usedCustomerReservations = new TordeniaDictionary<int, double>();
            }

            /// <summary>
            /// Builds each of the six dictionaries from the matching one of srcToClone. IsChanged
            /// is not carried over and starts false.
            /// </summary>
            public UsedFreeStock(UsedFreeStock srcToClone)
            {
                m_data = new TordeniaDictionary<string, double>(srcToClone.m_data);
                m_dataWithLuid = new TordeniaDictionary<string, double>(srcToClone.m_dataWithLuid);
                m_dataWithLocation = new TordeniaDictionary<string, double>(srcToClone.m_dataWithLocation);
                m_dataItem = new TordeniaDictionary<string, double>(srcToClone.m_dataItem);
                m_dataItemItri = new TordeniaDictionary<int, double>(srcToClone.m_dataItemItri);
                m_usedCustomerReservations = new TordeniaDictionary<int, double>(srcToClone.m_usedCustomerReservations);
            }

            /// <summary>
            /// The composite strings are joined with '|', and a null itriKey or stockLuid formats
            /// as empty. Example: item "A", itri null, status "Q", isPickLocation "" gives Global
            /// "A||Q|". WithLuid is set only when stockLuid has a value. WithLocation is set only
            /// when stockLuid is null or -1 and locationCode is non-empty. So with stockLuid -1 and
            /// location "L1", both WithLuid "A||Q||-1" and WithLocation "A||Q||L1" are produced.
            /// </summary>
            public static Key BuildUsedFreeStockKeyNew(string itemCode, int? itriKey, string qualityStatusCode, int? stockLuid, string isPickLocation = "", string locationCode = "")
            {
                return new Key
                {
                    Global = string.Format("{0}|{1}|{2}|{3}", itemCode, itriKey, qualityStatusCode, isPickLocation),
                    WithLuid = stockLuid.HasValue ? string.Format("{0}|{1}|{2}|{3}|{4}", itemCode, itriKey, qualityStatusCode, isPickLocation, stockLuid) : null,
                    WithLocation = (stockLuid == null || stockLuid == -1) && !string.IsNullOrEmpty(locationCode) ? string.Format("{0}|{1}|{2}|{3}|{4}", itemCode, itriKey, qualityStatusCode, isPickLocation, locationCode) : null,
                    ItemCode = itemCode,
                    ItriKey = itriKey
                };
            }

            public bool IsChanged { get; private set; }

            public void ClearChanged()
            {
                IsChanged = false;
            }

            /// <summary>
            /// Global is always updated, and each other total only when its part of the key is
            /// present. A negative qty releases stock. A sum below zero is logged but still stored,
            /// and readers clamp it.
            /// </summary>
            public void Add(Key key, double qty)
            {
                // A key not yet seen reads as 0 through TryGetValue, so the first Add simply
                // stores qty.
                double cur;
                m_data.TryGetValue(key.Global, out cur);
                m_data[key.Global] = cur + qty;
                if (cur + qty < 0)
                {
                    // The format shows the prior total and the signed change, for example "5 -7.0"
                    // for a total that went to -2.
                    s_log.WarnFormat("Negative UsedFreeStock for [{0}]: {1} {2:+0.0;-0.0}", key.Global, cur, qty);
                }

                if (!string.IsNullOrEmpty(key.WithLuid))
                {
                    m_dataWithLuid.TryGetValue(key.WithLuid, out cur);
                    m_dataWithLuid[key.WithLuid] = cur + qty;
                    if (cur + qty < 0)
                    {
                        s_log.WarnFormat("Negative UsedFreeStock for [{0}]: {1} {2:+0.0;-0.0}", key.WithLuid, cur, qty);
                    }
                }

                if (!string.IsNullOrEmpty(key.WithLocation))
                {
                    m_dataWithLocation.TryGetValue(key.WithLocation, out cur);
                    m_dataWithLocation[key.WithLocation] = cur + qty;
                    if (cur + qty < 0)
                    {
                        s_log.WarnFormat("Negative UsedFreeStock for [{0}]: {1} {2:+0.0;-0.0}", key.WithLocation, cur, qty);
                    }
                }

                if (!string.IsNullOrEmpty(key.ItemCode))
                {
                    m_dataItem.TryGetValue(key.ItemCode, out cur);
                    m_dataItem[key.ItemCode] = cur + qty;
                    if (cur + qty < 0)
                    {
                        s_log.WarnFormat("Negative UsedFreeStock for item [{0}]: {1} {2:+0.0;-0.0}", key.ItemCode, cur, qty);
                    }
                }

                if (key.ItriKey.HasValue)
                {
                    m_dataItemItri.TryGetValue(key.ItriKey.Value, out cur);
                    m_dataItemItri[key.ItriKey.Value] = cur + qty;
                    if (cur + qty < 0)
                    {
                        s_log.WarnFormat("Negative UsedFreeStock for itri [{0}]: {1} {2:+0.0;-0.0}", key.ItriKey.Value, cur, qty);
                    }
                }

                IsChanged = true;
            }

            /// <summary>
            /// Picks one total by key shape. Keys without WithLuid read the Global total, even if
            /// WithLocation is set (stockLuid null). A key with both WithLuid and WithLocation can
            /// only come from stockLuid -1 and reads the location total. Any other stockLuid reads
            /// the per-luid total. The result is never negative.
            /// </summary>
            public double Get(Key key)
            {
                double ret;
                if (!string.IsNullOrEmpty(key.WithLuid))
                {
                    if (!string.IsNullOrEmpty(key.WithLocation))
                    {
                        m_dataWithLocation.TryGetValue(key.WithLocation, out ret);
                    }
                    else
                    {
                        m_dataWithLuid.TryGetValue(key.WithLuid, out ret);
                    }
                }
                else
                {
                    m_data.TryGetValue(key.Global, out ret);
                }
                return Math.Max(0, ret);
            }

            /// <summary>
            /// Sums usage of the item across every itri, quality status and location. It returns 0
            /// when ItemCode is empty or unseen.
            /// </summary>
            public double GetItemQuantity(Key key)
            {
                double ret = 0;
                if (!string.IsNullOrEmpty(key.ItemCode))
                {
                    m_dataItem.TryGetValue(key.ItemCode, out ret);
                }
                return Math.Max(0, ret);
            }

            /// <summary>
            /// Total per itri key regardless of item code string. It returns 0 when ItriKey is null
            /// or unseen.
            /// </summary>
            public double GetItemItriQuantity(Key key)
            {
                double ret = 0;
                if (key.ItriKey != null)
                {
                    m_dataItemItri.TryGetValue(key.ItriKey.Value, out ret);
                }
                return Math.Max(0, ret);
            }

            /// <summary>
            /// Reading has the side effect of inserting a zero entry for an unseen lockKey, and it
            /// never changes IsChanged.
            /// </summary>
            public double UsedCustomerReservations(int lockKey)
            {
                if (!m_usedCustomerReservations.ContainsKey(lockKey))
                {
                    m_usedCustomerReservations.Add(lockKey, 0);
                }
                return m_usedCustomerReservations[lockKey];
            }

            /// <summary>
            /// Accumulates usage per lock key, starting unseen keys at 0. Unlike Add, there is no
            /// negative-total warning and IsChanged is not set.
            /// </summary>
            public void AddToUsedCustomerReservations(int lockKey, double quantity)
            {
                if (!m_usedCustomerReservations.ContainsKey(lockKey))
                {
                    m_usedCustomerReservations.Add(lockKey, 0);
                }
                m_usedCustomerReservations[lockKey] += quantity;
            }

            /// <summary>
            /// Lookup parts for the ledger. WithLuid and WithLocation are null when the
            /// corresponding level does not apply, which Add and Get use to skip or choose totals.
            /// </summary>
            public struct Key
            {
                public string Global;
                public string WithLuid;
                public string ItemCode;
                public int? ItriKey;
                public string WithLocation;
            }
        }
    }
}
