using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Free stock per item, quality status, batch and best before date.
    /// </summary>
    public class TordeniaGetFreeStockBatchNumberBestBeforeDateView : TordeniaGetFreeStockItemQualityStatusView
    {
        public TordeniaGetFreeStockBatchNumberBestBeforeDateView() : base()
        {
        }

        public string BatchNumber
        {
            get { return Convert.ToString(this["BatchNumber"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber2
        {
            get { return Convert.ToString(this["BatchNumber2"], CultureInfo.InvariantCulture); }
        }

        public DateTime? BestBeforeDate
        {
            get { return Convertor.ConvertToDateTimeNullable(this["BestBeforeDate"]); }
        }

        /// <summary>
        /// "Y" when the stock sits on a pick location.
        /// </summary>
        public string IsPickLoc
        {
            get { return Convert.ToString(this["IsPickLoc"], CultureInfo.InvariantCulture); }
        }

        public int? ItemTransactionalInfoKey
        {
            get { return NullableInt32("ItemTransactionalInfoKey"); }
        }

        /// <summary>
        /// An integer column, null where the query's "_IsNull" flag of it says so: the DI API reads an
        /// empty integer as 0.
        /// </summary>
        protected int? NullableInt32(string column)
        {
            string nullFlagColumn = SboRecordsetHelper.GetSpecialColumnNameForNullCheck(column);
            for (int i = 0; i < FieldCount; i++)
            {
                if (GetFieldName(i) == nullFlagColumn && Convert.ToInt32(this[nullFlagColumn], CultureInfo.InvariantCulture) == 1)
                {
                    return null;
                }
            }
            return Convertor.ConvertToInt32Nullable(this[column]);
        }
    }
}
