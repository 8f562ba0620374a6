/*
 * Holds one batch attribute value attached to an item transactional record, and lets the class of
 * the same name in the Shared.DataObjects namespace convert to it implicitly.
 */
using System;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ItemTransactionalBatchAttributeInfo
    {
        public String ItemCode { get; set; }
        public String BatchAttributeCode { get; set; }
        public String ValueConvertor { get; set; }
        public String AttributeValue { get; set; }
        public Int32? ItriKey { get; set; }
        public Int32? InternalKey { get; set; }
        public Boolean IsLinkedToBatch { get; set; }
        public Boolean CheckForExisting { get; set; }


        /// <summary>
        /// Copies all eight properties one to one into a new instance, and null in gives null out
        /// rather than throwing. Being implicit, it runs on plain assignment from the shared type;
        /// a property later added to both classes must also be copied here or it is dropped during
        /// conversion.
        /// </summary>
        public static implicit operator ItemTransactionalBatchAttributeInfo(Fensanix.Sbo.Logex.Shared.DataObjects.ItemTransactionalBatchAttributeInfo itemTransactionalBatchAttributeInfo)
        {
            if (itemTransactionalBatchAttributeInfo != null)
            {
                return new ItemTransactionalBatchAttributeInfo
                       {
                           AttributeValue = itemTransactionalBatchAttributeInfo.AttributeValue,
                           BatchAttributeCode = itemTransactionalBatchAttributeInfo.BatchAttributeCode,
                           CheckForExisting = itemTransactionalBatchAttributeInfo.CheckForExisting,
                           InternalKey = itemTransactionalBatchAttributeInfo.InternalKey,
                           IsLinkedToBatch = itemTransactionalBatchAttributeInfo.IsLinkedToBatch,
                           ItemCode = itemTransactionalBatchAttributeInfo.ItemCode,
                           ItriKey = itemTransactionalBatchAttributeInfo.ItriKey,
                           ValueConvertor = itemTransactionalBatchAttributeInfo.ValueConvertor
                       };
            }
            return null;
        }
    }
}
