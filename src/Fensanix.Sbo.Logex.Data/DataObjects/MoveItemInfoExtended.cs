/*
 * Extends a move line with item details, packaging types and posting data such as batch,
 * best-before date, source SSCC and business partner, and can be built by copying a plain
 * MoveItemInfo.
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class MoveItemInfoExtended : MoveItemInfo
    {
        Collection<ItemTransactionalPackagingTypeInfo> m_listOfPackagingTypes;

        public TordeniaItemInfo ItemInfo { get; set; }

        /// <summary>
        /// The getter creates an empty collection whenever the field is null, so it never returns
        /// null, even right after null was assigned.
        /// </summary>
        public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes
        {
            get
            {
                if (m_listOfPackagingTypes == null)
                {
                    m_listOfPackagingTypes = new Collection<ItemTransactionalPackagingTypeInfo>();
                }
                return m_listOfPackagingTypes;
            }
            set
            {
                m_listOfPackagingTypes = value;
            }
        }

        //POSTING INFOS
        public string BatchNumber { get; set; }
        public DateTime? BBD { get; set; }
        public string SourceSSCC { get; set; }
        public string CardCode { get; set; }
        public string CardName { get; set; }

        public MoveItemInfoExtended()
        {
        }

        /// <summary>
        /// Copies sixteen inherited members one by one; ItemInfo, packaging types and the posting
        /// fields stay unset. A null copyFrom throws NullReferenceException on the first read, and
        /// a member later added to MoveItemInfo is not carried over unless copied here.
        /// </summary>
        public MoveItemInfoExtended(MoveItemInfo copyFrom)
        {
            ItemCode = copyFrom.ItemCode;
            ItemTransactionalInfoKey = copyFrom.ItemTransactionalInfoKey;
            Quantity = copyFrom.Quantity;
            SourceLocationCode = copyFrom.SourceLocationCode;
            SourceQualityStatusCode = copyFrom.SourceQualityStatusCode;
            DestinationQualityStatusCode = copyFrom.DestinationQualityStatusCode;
            SourceLogisticUnitIdentKey = copyFrom.SourceLogisticUnitIdentKey;
            ItemDescription = copyFrom.ItemDescription;
            DestinationLocationCode = copyFrom.DestinationLocationCode;
            DestinationLogisticUnitIdentKey = copyFrom.DestinationLogisticUnitIdentKey;
            Uom = copyFrom.Uom;
            QuantityPerUom = copyFrom.QuantityPerUom;
            IsLogisticCarrier = copyFrom.IsLogisticCarrier;
            BaseType = copyFrom.BaseType;
            BaseEntry = copyFrom.BaseEntry;
            BaseLine = copyFrom.BaseLine;
        }
    }
}
