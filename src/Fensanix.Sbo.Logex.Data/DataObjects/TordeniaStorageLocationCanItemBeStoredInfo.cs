using System.Collections.Generic;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{

    /// <summary>
    ///  информация о возможности сохранения товара на данном месте хранения
    /// </summary>
    public class TordeniaStorageLocationCanItemBeStoredInfo
	{
		/// <summary>
		/// количество товара, которые можно храниться на данном месте
		/// </summary>
		public double Quantity;

		/// <summary>
		/// ключевые номера записей
		/// </summary>
		public List<int> ItriKeys;

		/// <summary>
		/// Номер серии
		/// </summary>
		public List<string> BatchNums;

		/// <summary>
		/// тип статуса оповещения пользователя о сохранении товара на данном месте
		/// </summary>
		public TordeniaStorageLocationCanItemBeStored Status;

		/// <summary>
		/// Инициализация класса
		/// </summary>
		/// <param name="quantity">количество тваров, которые можно сохранить на данном месте</param>
		/// <param name="itriKeys">ключевые номера записей</param>
		/// <param name="batchNums">номер серии</param>
		public TordeniaStorageLocationCanItemBeStoredInfo(double quantity, List<int> itriKeys, List<string> batchNums)
		{
			// The lists are stored by reference, not copied, so later changes by the caller show
			// up here.
			Quantity = quantity;
			ItriKeys = itriKeys;
			BatchNums = batchNums;
			// The status starts as Yes; code that finds the item cannot be stored must overwrite
			// it.
			Status = TordeniaStorageLocationCanItemBeStored.Yes;
        }

		/// <summary>
		/// инициализация класса
		/// </summary>
		public TordeniaStorageLocationCanItemBeStoredInfo()
		{
			// Empty result: zero quantity, null key and batch lists, status Yes. Callers must
			// null-check ItriKeys and BatchNums before using them.
			Quantity = 0.0;
			ItriKeys = null;
			BatchNums = null;
            Status = TordeniaStorageLocationCanItemBeStored.Yes;
        }
	}
}
