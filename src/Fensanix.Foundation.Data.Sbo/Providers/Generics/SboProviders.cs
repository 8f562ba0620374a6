/*
 * Generic providers here map business objects onto SAP Business One DI API COM objects
 * (SAPbobsCOM). The stock transfer and shipping type providers get a COM object from SboHelper and
 * turn it into a business object through an abstract conversion method. They run Add, Update or
 * Remove on the COM object held by the business object, and only while the connection is in a
 * transaction. A nonzero DI API return code is turned into a FensanixException built from the
 * company's last error, and any other exception is wrapped the same way. SboBOProviderBase
 * supplies the typed connection and the existence check, and the invoice and production providers
 * only bind type parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Queries;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Providers.Connections;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Modules.MasterData.Utilities;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	/// <summary>
	/// Adds no members; it only binds the document and line type parameters of SboDocumentProvider
	/// to purchase invoices and their lines.
	/// </summary>
	public abstract class SboPurchaseInvoiceProvider<T, S> : SboDocumentProvider<T, S>
		where T : SboPurchaseInvoice<S>, new()
		where S : SboPurchaseInvoiceLine, new()
	{
	}

	/// <summary>
	/// Adds no members; it only binds the document and line type parameters of SboDocumentProvider
	/// to sales invoices and their lines.
	/// </summary>
	public abstract class SboSalesInvoiceProvider<T, S> : SboDocumentProvider<T, S>
		where T : SboSalesInvoice<S>, new()
		where S : SboSalesInvoiceLine, new()
	{
	}

	/// <summary>
	/// Reads, adds, updates and removes DI API stock transfers. Every change requires an open
	/// transaction, and every failure surfaces as a FensanixException.
	/// </summary>
	public abstract class SboStockTransferProvider<T, S> : SboBOProviderBase<T>
		where T : SboStockTransfer<S>
        where S : SboStockTransferLine, new()
	{
		#region fields

		/// <summary>
		/// Static fields in a generic class exist once per constructed type, so each T/S pair has
		/// its own logger.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Stays null until LogDocumentAsXML first reads the app setting, then caches the parsed
		/// flag for the rest of the process, once per constructed type.
		/// </summary>
		private static Boolean? s_logDocumentAsXML = null;

		#endregion

		#region methods

		#region override methods

		#region BOProvider

		/// <summary>
		/// Subclasses build T around the DI API object; isNewDocument is true when called from
		/// GetNewBO and false when called from GetBO.
		/// </summary>
		[CLSCompliant(false)]
		#pragma warning disable RECS0165
		protected abstract T ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, Boolean isNewDocument);

		/// <summary>
		/// Wraps an empty DI API stock transfer. Unlike GetBO(Int32), no finally block releases the
		/// COM object here.
		/// </summary>
		public override T GetNewBO()
		{
			try
			{
				SboStockTransferProvider<T, S>.s_log.DebugFormat("Getting new stock transfer of type '{0}'", typeof(T));

				SAPbobsCOM.IStockTransfer sboDocObj = GetSBOStockTransferObject();
				
				return this.ConvertSboObjectToBO(sboDocObj, true);
			}
			catch (FensanixException)
			{
				// Errors already raised as FensanixException, for example from the subclass
				// conversion, pass through unchanged so they are not wrapped twice.
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorGettingNewBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), ex),
					ex);
			}
		}

		public override T GetBO(String key)
		{
			// Parses with the current thread culture. A null key becomes 0, and a non-numeric key
			// throws before GetBO(Int32) can wrap anything.
			return this.GetBO(Convert.ToInt32(key));
		}

		/// <summary>
		/// Steps run in a fixed order: null check, transaction check, IsBOValid, then the DI API
		/// Update on the COM object the business object holds.
		/// </summary>
		public override void UpdateBO(T bo, Boolean onlyUpdateHeader, Boolean baseDocumentIsClosing)
		{
			SboStockTransferProvider<T, S>.s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));

			Validate.IsNotNull(bo, "SboStockTransfer");

			// Every write path here requires an open transaction on the connection, so the DI API
			// change can be committed or rolled back with the rest of the unit of work.
			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboStockTransferProvider<T, S>.s_log));
			}

            // Validation errors stop the update before the DI API is touched, so a rejected
            // document never reaches the server.
            var errors = IsBOValid(bo);

            if ((errors.HasErrors()))
            {
                throw new FensanixException(
                    FensanixErrors.ErrorUpdatingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (SboStockTransferProvider<T, S>.s_log.IsDebugEnabled)
                {
                    SboStockTransferProvider<T, S>.s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T), bo.DocEntry);
                }

				// The DI API signals success with 0; any other value means the reason must be read
				// from the company object's last error.
				Int32 result = bo.SboObject.Update();

				if (result != 0)
				{
					throw new FensanixException(
						FensanixErrors.SboErrorUpdatingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo),
							SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorUpdatingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo), ex),
					ex);
			}
		}

		/// <summary>
		/// Returns the key the DI API assigns to the new stock transfer. Errors use "0" as the key
		/// because none exists before the Add succeeds.
		/// </summary>
		public override String AddBO(T bo)
		{
			SboStockTransferProvider<T, S>.s_log.Debug("Adding stock transfer");

			Validate.IsNotNull(bo, "SboStockTransfer");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboStockTransferProvider<T, S>.s_log));
			}

            var errors = this.IsNewBOValid(bo);

            if ((errors.HasErrors()))
            {
                throw new FensanixException(
                    FensanixErrors.ErrorAddingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), "0", errors));
            }

			try
			{
				if (SboStockTransferProvider<T, S>.s_log.IsDebugEnabled)
				{
					SboStockTransferProvider<T, S>.s_log.DebugFormat("Adding product tree of type '{0}'", typeof(T));
				}

				Int32 result = bo.SboObject.Add();

				if (result != 0)
				{
					Int32 errorCode;
					String message;
					// Reads code and message in one call so both describe the same failed Add.
					SboConnection.Company.GetLastError(out errorCode, out message);

                    // Code -10 is reported with only the DI API message. Every other code is
                    // reported with the object type and the numeric code.
                    if (errorCode == -10)
                    {
                        throw new FensanixException(FensanixErrors.GeneralSAPError(SboStockTransferProvider<T, S>.s_log, message));
                    }
                    else
                    {
                        throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), "0", errorCode, message));
                    }
				}
				
				String newCode;
				// GetNewObjectCode reports the key of the most recently added object on this
				// company, so it is read straight after the successful Add.
				SboConnection.Company.GetNewObjectCode(out newCode);
				
				return newCode;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorAddingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), "0", ex),
					ex);
			}
		}

        /// <summary>
        /// Parses the "LogDocumentAsXML" app setting with Boolean.TryParse, so "true" or "True"
        /// turns logging on, and any value it rejects, such as "yes", counts as false. The result
        /// is cached, so later changes to the setting do not take effect in a running process.
        /// </summary>
        private Boolean LogDocumentAsXML()
        {
            if (!SboStockTransferProvider <T, S> .s_logDocumentAsXML.HasValue)
            {
                Boolean result;
                String settingValue = ConfigMgr.GI.GetAppSetting("LogDocumentAsXML");

                if (Boolean.TryParse(settingValue, out result))
                {
                    s_logDocumentAsXML = result;
                }
                else
                {
                    s_logDocumentAsXML = false;
                }
            }

            return SboStockTransferProvider<T, S>.s_logDocumentAsXML.Value;
        }

		/// <summary>
		/// Adds a stock transfer from row objects rather than from T: the rows are validated, then
		/// serializeBO produces the DI API XML, which is loaded into a fresh COM object and added.
		/// serializeBO runs only after the transaction and validation checks pass.
		/// </summary>
		public virtual String AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, String docObjectType, Func<String> serializeBO)
		{
			SboStockTransferProvider<T, S>.s_log.Debug("Adding stock transfer");

			Validate.IsNotNull(document, "SboStockTransfer");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboStockTransferProvider<T, S>.s_log));
			}

			// Uses the overload of IsNewBOValid that checks the header row together with its line
			// rows.
			var errors = this.IsNewBOValid(document, documentLines);
			
			if ((errors.HasErrors()))
			{
				throw new FensanixException(
					FensanixErrors.ErrorAddingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), "0", errors));
			}

			try
			{			
				String serializedXml = serializeBO();

                // Logged at Info level, so when the setting is on, the whole XML document appears
                // in the log.
                if (LogDocumentAsXML())
                {
                    SboStockTransferProvider<T, S>.s_log.InfoFormat("AddBo for Stock Transfer in XML: {0} {1}", Environment.NewLine, serializedXml);
                }

				// With XMLAsString set, GetBusinessObjectFromXML treats its first argument as XML
				// content instead of a file path. The flag is set on the shared company object and
				// stays set after this call.
				SboConnection.Company.XMLAsString = true;
				
				// Index 0 selects the first business object described in the XML.
				SAPbobsCOM.IStockTransfer transfer = (SAPbobsCOM.IStockTransfer)SboConnection.Company.GetBusinessObjectFromXML(serializedXml, 0);

				if (SboStockTransferProvider<T, S>.s_log.IsDebugEnabled)
				{
					SboStockTransferProvider<T, S>.s_log.Debug("Adding stock transfer");
				}

				Int32 result = transfer.Add();

				if (result != 0)
				{
					Int32 errorCode;
					String message;
					SboConnection.Company.GetLastError(out errorCode, out message);

                    // Same error split as in AddBO: -10 becomes a general SAP error carrying only
                    // the message.
                    if (errorCode == -10)
                    {
                        throw new FensanixException(FensanixErrors.GeneralSAPError(SboStockTransferProvider<T, S>.s_log, message));
                    }
                    else
                    {
                        throw new FensanixException(
                        FensanixErrors.SboErrorAddingBO(SboStockTransferProvider <T, S>.s_log, typeof(T).ToString(), "0", errorCode, message));
                    }
				}

				String newCode;
				// Read directly after Add, for the same reason as in AddBO.
				SboConnection.Company.GetNewObjectCode(out newCode);
				
				return newCode;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorAddingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), "0", ex),
					ex);
			}
		}

		/// <summary>
		/// Same order as UpdateBO, but checked with IsDeleteBOValid and ending in a DI API Remove.
		/// </summary>
		public override void DeleteBO(T bo)
		{
			SboStockTransferProvider<T, S>.s_log.Debug("Deleting stock transfer");

			Validate.IsNotNull(bo, "SboStockTransfer");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboStockTransferProvider<T, S>.s_log));
			}

            var errors = this.IsDeleteBOValid(bo);

            if ((errors.HasErrors()))
            {
                throw new FensanixException(
                    FensanixErrors.ErrorDeletingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

			try
			{
				if (SboStockTransferProvider<T, S>.s_log.IsDebugEnabled)
				{
                    SboStockTransferProvider<T, S>.s_log.DebugFormat("Deleting stock transfer with key '{0}'", bo.DocEntry);
				}

				// Remove acts on the COM object the business object already holds, so bo must have
				// been loaded through this provider, not just filled with a DocEntry.
				Int32 result = bo.SboObject.Remove();

				if (result != 0)
				{
					throw new FensanixException(
						FensanixErrors.SboErrorDeletingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo),
							SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorDeletingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), bo.DocEntry.ToString(this.Connection.DbCultureInfo), ex),
					ex);
			}
		}

		/// <summary>
		/// Blocks the one-argument conversion inherited from the base, so every caller goes through
		/// the form that carries the new/existing flag.
		/// </summary>
		protected override T ConvertSboObjectToBO(Object obj)
		{
			throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
		}
		#endregion

		#endregion

		#region tordenia methods

		/// <summary>
		/// Returns null when GetByKey finds no stock transfer. The release flag stays true until a
		/// match is found, so the finally releases the COM object on a miss or when GetByKey
		/// throws, and leaves it alive once it is handed to ConvertSboObjectToBO.
		/// </summary>
		public T GetBO(Int32 key)
        {
            SAPbobsCOM.IStockTransfer inventoryTransfer = null;
            Boolean releaseInventoryTransfer = true;

            try
            {
                inventoryTransfer = GetSBOStockTransferObject();
                if (inventoryTransfer.GetByKey(key))
                {
                    SboStockTransferProvider<T, S>.s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));
                    releaseInventoryTransfer = false;

                    return ConvertSboObjectToBO(inventoryTransfer, false);
                }

                SboStockTransferProvider<T, S>.s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));
                releaseInventoryTransfer = true;

                return null;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(
                    FensanixErrors.UnknownErrorGettingBO(SboStockTransferProvider<T, S>.s_log, typeof(T).ToString(), key.ToString(this.Connection.DbCultureInfo), ex),
                    ex);
            }
            finally
            {
                if (releaseInventoryTransfer && inventoryTransfer != null)
                {
                    Marshal.ReleaseComObject(inventoryTransfer);
                    inventoryTransfer = null;
                }
            }
        }

		[CLSCompliant(false)]
		protected SAPbobsCOM.IStockTransfer GetSBOStockTransferObject()
		{
			// Every stock transfer COM object in this provider is created here through SboHelper,
			// from the provider's SboConnection.
			return SboHelper.GetSBOBusinessObject<SAPbobsCOM.IStockTransfer>(SboConnection, SAPbobsCOM.BoObjectTypes.oStockTransfer);
		}
		#endregion

		#region add line methods

		/// <summary>
		/// A DI API document's Lines collection already holds one line, so the first wrapper binds
		/// to index 0 instead of adding one. Later wrappers ask CreateNewStockTransferLine to
		/// extend the COM collection. The choice depends on the wrapper list count, not the COM
		/// count, so both must stay in step.
		/// </summary>
		public virtual S GetNewAddedStockTransferLine(T stockTransfer)
        {
			S stockTransferLine = new S();
            if (stockTransfer.Lines.Count == 0)
            {
				stockTransferLine.SetObjectAndLineNum(stockTransfer.SboObject.Lines, 0, true);
			}
            else
            {
                stockTransferLine.CreateNewStockTransferLine(stockTransfer.SboObject.Lines);
			}

			stockTransfer.Lines.Add(stockTransferLine);

			return stockTransferLine;
		}

		/// <summary>
		/// Same first-entry rule as for lines. With 2 entries already present, the COM
		/// SerialNumbers count is 2, Add appends, and the new wrapper points at index 2, the count
		/// taken before the Add.
		/// </summary>
		public SboSerialNumber GetNewAddedSerialNumber(S docLine)
        {
            SboSerialNumber result;
            if (docLine.SerialNumbers.Count == 0)
            {
                result = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                Int32 oldCount = docLine.SboObject.SerialNumbers.Count;

                docLine.SboObject.SerialNumbers.Add();

                result = new SboSerialNumber(docLine.SboObject, docLine.LineNum, oldCount);
            }

            docLine.SerialNumbers.Add(result);

            return result;
        }

        /// <summary>
        /// Mirrors GetNewAddedSerialNumber for batch numbers. An SboBatchNumberAdd is created, and
        /// it is returned as SboBatchNumber.
        /// </summary>
        public SboBatchNumber GetNewAddedBatchNumber(S docLine)
        {
            SboBatchNumberAdd result;

            if (docLine.BatchNumbers.Count == 0)
            {
                result = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                Int32 oldCount = docLine.SboObject.BatchNumbers.Count;

                docLine.SboObject.BatchNumbers.Add();

                result = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, oldCount);
            }

            docLine.BatchNumbers.Add(result);

            return result;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Runs one batch-number query per line through a separate command provider on the same
        /// connection. Lines with no rows are skipped, and every other line gets one view built
        /// from its recordset.
        /// </summary>
        private void AddBatchNumberOfDocumentToLines(T bo)
        {
            TordeniaCommandProviderInternal provider = new TordeniaCommandProviderInternal(this.Connection);

            foreach (S docLine in bo.Lines)
            {
                ISboRecordset recordset = provider.RunQuery(SboCommands.GetQueryGetBatchNumbersStockTransferLine(bo, docLine));

                if (recordset.RecordCount == 0)
                {
                    continue;
                }

                SboBatchNumberView data = recordset.ConvertSboRecordsetRowToBO<SboBatchNumberView>();

                // Batch data read back from the database is marked as not editable.
                data.CanEditData = false;

                docLine.BatchNumbers.Add(data);
            }
        }
        #endregion

        #endregion
    }

	/// <summary>
	/// Unlike the stock transfer provider, no validation step runs before Add or Update, and
	/// DeleteBO does not remove anything.
	/// </summary>
	public abstract class SboShippingTypeProvider<T> : SboBOProviderBase<T> where T : SboShippingType
	{
		#region "Fields"

		private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region methods

		#region override methods

		#region BOProvider

		public override T GetNewBO()
		{
			try
			{
				SboShippingTypeProvider<T>.s_log.Debug("Getting new shipping type");

				// As with stock transfers, the new COM object is not released here.
				SAPbobsCOM.IShippingTypes sboDocObj = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IShippingTypes>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oShippingTypes);
				
				return ConvertSboObjectToBO(sboDocObj);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorGettingNewBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), ex),
					ex);
			}
		}

		public override T GetBO(String key)
		{
			// Logs the raw string key before it is parsed.
			SboShippingTypeProvider<T>.s_log.DebugFormat("Getting shipping type of type '{1}' with key '{0}'", key, typeof(T));

			// Parses with the database culture. A null key becomes 0, and a non-numeric key is not
			// wrapped in a FensanixException.
			return this.GetBO(Convert.ToInt32(key, this.Connection.DbCultureInfo));
		}

		public override void UpdateBO(T bo, Boolean onlyUpdateHeader, Boolean baseDocumentIsClosing)
		{
			SboShippingTypeProvider<T>.s_log.Debug("Updating shipping type");

			Validate.IsNotNull(bo, "SboShippingType");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboShippingTypeProvider<T>.s_log));
			}

			try
			{
                if (SboShippingTypeProvider<T>.s_log.IsDebugEnabled)
                {
                    SboShippingTypeProvider<T>.s_log.DebugFormat("Updating shipping type with code '{0}'", bo.Code);
                }

				// Update acts on the COM object held by bo. A nonzero result is turned into a
				// FensanixException with the company's last error code and description.
				Int32 result = bo.SboObject.Update();

				if (result != 0)
				{
					throw new FensanixException(
					FensanixErrors.SboErrorUpdatingBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), bo.Code.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorUpdatingBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), bo.Code.ToString(), ex),
					ex);
			}
		}

		public override String AddBO(T bo)
		{
			SboShippingTypeProvider<T>.s_log.Debug("Adding shipping type");

			Validate.IsNotNull(bo, "SboShippingType");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(SboShippingTypeProvider<T>.s_log));
			}

			try
			{
                if (SboShippingTypeProvider<T>.s_log.IsDebugEnabled)
                {
                    SboShippingTypeProvider<T>.s_log.DebugFormat("Adding shipping type with code '{0}'", bo.Code);
                }

				Int32 result = bo.SboObject.Add();

				if (result != 0)
				{
					throw new FensanixException(
					FensanixErrors.SboErrorAddingBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), bo.Code.ToString(), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
				}
				
				// Unlike the stock transfer provider, this reads the new key with GetNewObjectKey.
				return SboConnection.Company.GetNewObjectKey();
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorAddingBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), bo.Code.ToString(), ex),
					ex);
			}
		}

		/// <summary>
		/// Only writes a debug log entry. It throws nothing, so callers get no sign that the
		/// shipping type was kept.
		/// </summary>
		public override void DeleteBO(T bo)
		{
			SboShippingTypeProvider<T>.s_log.Debug("Deleting shipping type is not possible!");
		}

		#endregion

		#endregion		

		#region tordenia methods

		/// <summary>
		/// Returns null when no shipping type has the key, and uses the same release-flag pattern
		/// as the stock transfer GetBO(Int32): the COM object is released unless it was handed to
		/// ConvertSboObjectToBO.
		/// </summary>
		public T GetBO(Int32 key)
		{
			SboShippingTypeProvider<T>.s_log.DebugFormat("Getting shipping type with key '{0}'", key);

			SAPbobsCOM.IShippingTypes shippingTypes = null;
			Boolean releaseShippingType = true;

			try
			{
                shippingTypes = SboHelper.GetSBOBusinessObject<SAPbobsCOM.IShippingTypes>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oShippingTypes);
                if (shippingTypes.GetByKey(key))
				{
					SboShippingTypeProvider<T>.s_log.DebugFormat("Shipping found with key '{0}'", key);
					releaseShippingType = false;

					return ConvertSboObjectToBO(shippingTypes);
				}
				
				SboShippingTypeProvider<T>.s_log.InfoFormat("No shipping type found with key '{0}'", key);
				releaseShippingType = true;

				return null;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new FensanixException(
					FensanixErrors.UnknownErrorGettingBO(SboShippingTypeProvider<T>.s_log, typeof(T).ToString(), key.ToString(), ex),
					ex);
			}
			finally
			{
				if (releaseShippingType && shippingTypes != null)
				{
					Marshal.ReleaseComObject(shippingTypes);
					shippingTypes = null;
				}
			}
		}

        #endregion
        #endregion
    }

    /// <summary>
    /// Common base for the providers above: it fixes connection validation and gives them a typed
    /// SboConnection and an existence check.
    /// </summary>
    public abstract class SboBOProviderBase<T> : SboBOProvider<T> where T : SboBusinessObject
    {
		#region fields
		
		private static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		#endregion

		#region protected/virtual methods

		/// <summary>
		/// Calls only the base method; sealing it stops any derived provider from changing how the
		/// connection type is checked.
		/// </summary>
		protected sealed override void ValidateConnectionType()
		{
			base.ValidateConnectionType();
		}
		#endregion

		#region public/override methods

		/// <summary>
		/// Delegates to the shared helper, passing T's runtime type and the raw string key.
		/// </summary>
		public override Boolean DoesBOExists(String key)
		{
			return TordeniaInternalBusinessObjectHelper.DoesBOExists(s_log, this.Connection, typeof(T), key);
		}

		#endregion

		#region tordenia methods

		/// <summary>
		/// Re-exposes base.SboConnection through an "as" cast, so it yields null instead of
		/// throwing when the base connection is not an SboConnection.
		/// </summary>
		public SboConnection SboConnection
		{
			get
			{
				return base.SboConnection as SboConnection;
			}
		}

		#endregion
	}

	/// <summary>
	/// Adds no members; it only binds the document and line type parameters of SboDocumentProvider
	/// to production issues and their lines.
	/// </summary>
	public abstract class SboProductionIssueProvider<T, S> : SboDocumentProvider<T, S>
		where T : SboProductionIssue<S>, new()
		where S : SboProductionIssueLine, new()
	{
	}

	/// <summary>
	/// Adds no members; it only binds the document and line type parameters of SboDocumentProvider
	/// to production receipts and their lines.
	/// </summary>
	public abstract class SboProductionReceiptProvider<T, S> : SboDocumentProvider<T, S>
		where T : SboProductionReceipt<S>, new()
		where S : SboProductionReceiptLine, new()
	{
	}
}
