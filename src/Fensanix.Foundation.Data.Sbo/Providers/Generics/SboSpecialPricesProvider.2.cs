/*
 * Reads and writes special-price records through the DI API ISpecialPrices object, where each
 * record is keyed by an item code and a card code. Add, update and delete throw unless Connection
 * already has an open transaction. Add and update also check that the wrapper's data-area list has
 * the same count as the COM collection before they call SBO. A FensanixException thrown inside a
 * method is rethrown unchanged, and any other exception is wrapped with the BO type and an
 * "item|card" key. Two helpers grow the nested lines, data areas under a special price and
 * quantity areas under a data area, so that each wrapper list stays matched to its COM collection.
 */
using System;
using System.Reflection;
using SAPbobsCOM;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboSpecialPricesProvider<T> : SboBOProviderBase<T> 
		where T : SboSpecialPrices
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region "Functions"

		protected SboSpecialPricesProvider()
		{
		}

		/// <summary>
		/// Asks the connection for a fresh ISpecialPrices COM object and only wraps it here; AddBO
		/// is what writes it.
		/// </summary>
		public override T GetNewBO()
		{
            try
            {
                s_log.Debug("Getting new special prices");
                ISpecialPrices sboNewObject = SboHelper.GetSBOBusinessObject<ISpecialPrices>(this.SboConnection, BoObjectTypes.oSpecialPrices);
                return ConvertSboObjectToBO(sboNewObject);
            }
            catch(FensanixException)
            {
                // The FensanixException is rethrown unchanged so that the specific errors raised
                // inside the try are not wrapped a second time as unknown errors.
                throw;
            }
            catch(Exception ex)
            {
                // Any other failure is wrapped with the BO type name and keeps the original
                // exception as the inner exception.
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
		}

		/// <summary>
		/// The two flags from the base signature are not read here; the whole object, header and
		/// data areas together, goes to a single Update call.
		/// </summary>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
            s_log.Debug("Updating special prices");
			Validate.IsNotNull(bo, "SboSpecialPrices");

			// This check sits before the try block, so its exception reaches the caller directly
			// and the object is never touched outside a transaction.
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

            try
            {
                // Catches a wrapper list and COM collection that have drifted apart, for example 2
                // wrapper data areas against 3 COM rows. The error reports both counts, and
                // nothing is sent to SBO.
                if (bo.SboObject.SpecialPricesDataAreas.Count != bo.SpecialPricesDataAreas.Count)
                {
                    throw new FensanixException(FensanixErrors.SpecialPricesDataAreasCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.ItemCode, bo.CardCode, bo.SpecialPricesDataAreas.Count, bo.SboObject.SpecialPricesDataAreas.Count));
                }

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode);
                }

                // The DI API signals failure with a non-zero return, and the company's last error
                // code and description are read straight away so that they describe this call.
                if (bo.SboObject.Update() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch(FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // In error messages the key is the item code and card code joined by "|", for
                // example "A100|C20".
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
		}

		public override string AddBO(T bo)
		{
            s_log.Debug("Adding special prices");
			Validate.IsNotNull(bo, "SboSpecialPrices");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

            try
            {
                if (bo.SboObject.SpecialPricesDataAreas.Count != bo.SpecialPricesDataAreas.Count)
                {
                    throw new FensanixException(FensanixErrors.SpecialPricesDataAreasCountInternalDifferentExternal(s_log, bo.GetType().ToString(), bo.ItemCode, bo.CardCode, bo.SpecialPricesDataAreas.Count, bo.SboObject.SpecialPricesDataAreas.Count));
                }

                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode);
                }

                if (bo.SboObject.Add() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
                // Returns the key that SBO assigned to the record just added, read from the
                // company right after a successful Add.
                return this.SboConnection.Company.GetNewObjectKey();
            }
            catch(FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
		}

		public override void DeleteBO(T bo)
		{
            s_log.Debug("Deleting special prices");
			Validate.IsNotNull(bo, "SboSpecialPrices");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting special prices with itemcode '{0}' and cardCode '{1}'", bo.ItemCode, bo.CardCode);
                }

                // Unlike AddBO and UpdateBO, no data-area count check is made before the removal.
                if (bo.SboObject.Remove() != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch(FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", bo.ItemCode, bo.CardCode), ex), ex);
            }
		}

		/// <summary>
		/// Looks up a special price by item code and card code, and returns null instead of
		/// throwing when GetByKey finds nothing.
		/// </summary>
		public T GetBO(string itemCode, string cardCode)
		{
			s_log.DebugFormat("Getting special price with item code '{0}' and card code '{1}'", itemCode, cardCode);

			Validate.IsNotNullOrEmpty(itemCode, "SpecialPricesItemCode");
			Validate.IsNotNullOrEmpty(itemCode, "SpecialPricesCardCode");

			ISpecialPrices sboObject = null;
			// This stays true unless the record is found. The finally block therefore releases the
			// COM object after a miss or an exception, but leaves it alive when the returned
			// wrapper holds it.
			bool sboObjectIsInvalid = true;
			try
			{
                sboObject = SboHelper.GetSBOBusinessObject<ISpecialPrices>(this.SboConnection, BoObjectTypes.oSpecialPrices);

				if (sboObject.GetByKey(itemCode, cardCode))
				{
					s_log.DebugFormat("Special price found with item code '{0}' and card code '{1}'", itemCode, cardCode);
					sboObjectIsInvalid = false;
					return ConvertSboObjectToBO(sboObject);
				}

				s_log.InfoFormat("No special price found with item code '{0}' and card code '{1}'", itemCode, cardCode);
				sboObjectIsInvalid = true;
				return null;
			}
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), String.Format("{0}|{1}", itemCode, cardCode), ex), ex);
            }
			finally
			{
				if (sboObjectIsInvalid && sboObject != null)
				{
					Marshal.ReleaseComObject(sboObject);
					sboObject = null;
				}
			}
		}

		/// <summary>
		/// Appends a data-area wrapper to specialPrices and returns it. When the wrapper list is
		/// empty, the new wrapper binds to the COM collection's current row instead of creating
		/// one. Each later call creates a new COM row, which keeps the two counts equal as AddBO
		/// and UpdateBO require.
		/// </summary>
		public virtual SboSpecialPricesDataAreas GetNewAddedSboSpecialPricesDataAreasLine(T specialPrices)
		{
			SboSpecialPricesDataAreas newDataAreasLine = new SboSpecialPricesDataAreas();
			if (specialPrices.SpecialPricesDataAreas.Count == 0)
			{
				newDataAreasLine.SetObjectAndLineNum(specialPrices.SboObject.SpecialPricesDataAreas, specialPrices.SboObject.SpecialPricesDataAreas.RowNumber);
			}
			else
			{
				newDataAreasLine.CreateNewSpecialPricesDataAreas(specialPrices.SboObject.SpecialPricesDataAreas);
			}
			specialPrices.SpecialPricesDataAreas.Add(newDataAreasLine);
			return newDataAreasLine;
		}

		/// <summary>
		/// Follows the same pattern one level down: the first quantity-area wrapper under a data
		/// area reuses the current COM row, and later ones create new rows.
		/// </summary>
		public virtual SboSpecialPricesQuantityAreas GetNewAddedSboSpecialPricesQuantityAreasLine(SboSpecialPricesDataAreas specialPricesDataAreas)
		{
			SboSpecialPricesQuantityAreas newQuantityAreasLine = new SboSpecialPricesQuantityAreas();
			if (specialPricesDataAreas.SpecialPricesQuantityAreas.Count == 0)
			{
                newQuantityAreasLine.SetObjectAndLineNum(specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas, specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas.RowNumber);
			}
			else
			{
				newQuantityAreasLine.CreateNewSpecialPricesQuantityAreas(specialPricesDataAreas.SboObject.SpecialPricesQuantityAreas);
			}
			specialPricesDataAreas.SpecialPricesQuantityAreas.Add(newQuantityAreasLine);
			return newQuantityAreasLine;
		}

		#endregion
	}
}
