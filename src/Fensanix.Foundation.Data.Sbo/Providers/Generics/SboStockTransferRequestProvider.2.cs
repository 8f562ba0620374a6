namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.InteropServices;

	using Fensanix.Foundation.Data.Sbo.BusinessObjects;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
	using Fensanix.Foundation.Data.Sbo.Utilities;
	using Fensanix.Foundation.Diagnostics;
	using Fensanix.Foundation.Utilities;



	/// <summary>
	/// The base class for sbo stock transfer request providers
	/// </summary>
	public abstract class SboStockTransferRequestProvider<T, S> : SboBOProviderBase<T>
		where T : SboStockTransferRequest<S>
		where S : SboStockTransferRequestLine, new()
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static bool? s_logDocumentAsXML;

		/// <summary>
		/// SboStockTransferRequestProvider Constructor
		/// </summary>
		protected SboStockTransferRequestProvider()
		{
		}

		/// <summary>
		/// Reads the content of the sboObject, and puts it into a Business Object.
		/// </summary>
		/// <param name="obj">The sap object to convert.</param>
		/// <param name="isNewDocument">If set to <c>true</c> [is newly created document].</param>
		/// <returns></returns>
		[CLSCompliant(false)]
		protected abstract T ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, bool isNewDocument);

		/// <summary>
		/// Closes the document. No changes to the document can be done after that.
		/// </summary>
		/// <param name="bo">The business object representing the e.g. stock transfer.</param>
		public void CloseBO(T bo)
		{
			// Closing is not checked against an open transaction, unlike add, update and delete.
			s_log.DebugFormat("Close document of type '{0}'.", typeof(T));

			Validate.IsNotNull(bo, "bo");

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Close document of type '{0}' with docEntry '{1}'", typeof(T), bo.DocEntry);
				}

				// The DI API reports failure through a non-zero return value rather than an
				// exception, so the result must be checked and the company's last error read.
				int retVal = bo.SboObject.Close();

				if (retVal != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorClosingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorClosingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), exc), exc);
			}
		}//CloseBO()

		/// <Summary>
		/// Gets a new sbo stock transfer request object.
		/// </Summary>
		public override T GetNewBO()
		{
			try
			{
				s_log.DebugFormat("Getting new stock transfer request of type '{0}'", typeof(T));

				SAPbobsCOM.IStockTransfer sboStockTransferRequest = this.GetSBOStockTransferRequestObject();

				return this.ConvertSboObjectToBO(sboStockTransferRequest, true);
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), exc), exc);
			}
		}// GetNewBO()

		/// <Summary>
		/// Gets the sbo stock transfer request object with the specified key.
		/// </Summary>
		public override T GetBO(string key)
		{
			// Convert.ToInt32 throws on a non-numeric key, and that exception is not wrapped here;
			// a null key becomes 0.
			return this.GetBO(Convert.ToInt32(key));
		}

		/// <summary>
		/// Updates the stock transfer request in the database.
		/// </summary>
		/// <param name="bo">The business object representing the stock transfer request.</param>
		public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
		{
			s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));

			Validate.IsNotNull(bo, "SboStockTransferRequest");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			// Validation runs before any DI call, so an invalid document is rejected with every
			// validation error and nothing is written.
			Collection<FensanixError> validationErrors = this.IsBOValid(bo);

			if (validationErrors.HasErrors())
			{
				throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), validationErrors));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T), bo.DocEntry);
				}

				int retVal = bo.SboObject.Update();
				if (retVal != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), exc), exc);
			}
		}//UpdateBO()

		/// <summary>
		/// Adds the stock transfer request in the database.
		/// </summary>
		/// <param name="bo">The business object representing the stock transfer request.</param>
		/// <returns>The new key of the added stock transfer request.</returns>
		public override string AddBO(T bo)
		{
			s_log.Debug("Adding stock transfer request");

			Validate.IsNotNull(bo, "SboStockTransferRequest");

			if (!Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Adding product tree of type '{0}'", typeof(T));
				}

				int retVal = bo.SboObject.Add();

				if (retVal != 0)
				{
					// The error must be read right after the failed Add, before any other DI call
					// replaces the last error.
					this.SboConnection.Company.GetLastError(out int errorCode, out string errorDescription);

					// Error code -10 is reported as a general error carrying only the description;
					// any other code is reported as an add error for this document type.
					if (errorCode == -10)
					{
						throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, errorDescription));
					}
					else
					{
						throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0", errorCode, errorDescription));
					}
				}

				// The key of the new document comes from the company, not from the business
				// object, and is returned as a string.
				this.SboConnection.Company.GetNewObjectCode(out string newKey);
				return newKey;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", exc), exc);
			}
		}// AddBO()

		private bool LogDocumentAsXML()
		{
			// The setting is read once and cached for all instances of this closed generic type; a
			// missing or unparsable value counts as false.
			if (!s_logDocumentAsXML.HasValue)
			{
				bool value;
				if (bool.TryParse(ConfigMgr.GI.GetAppSetting("LogDocumentAsXML"), out value))
				{
					s_logDocumentAsXML = value;
				}
				else
				{
					s_logDocumentAsXML = false;
				}
			}
			return s_logDocumentAsXML.Value;
		}

		/// <summary>
		/// Adds the stock transfer request in the database from its XML representation.
		/// </summary>
		/// <returns>The new key of the added stock transfer request.</returns>
		public virtual string AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, string docObjectType, Func<string> serializeBO)
		{
			s_log.Debug("Adding stock transfer request");

			Validate.IsNotNull(document, "SboStockTransferRequest");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				// The caller supplies the XML, so its content decides the document that is
				// created, whatever is passed in document and documentLines.
				string xml = serializeBO();

				if (this.LogDocumentAsXML())
				{
					s_log.InfoFormat("AddBo for Stock Transfer Request in XML: {0} {1}", Environment.NewLine, xml);
				}
				// Makes GetBusinessObjectFromXML read the argument as an XML string instead of a
				// file path; this setting stays on the shared company afterwards.
				this.SboConnection.Company.XMLAsString = true;

				SAPbobsCOM.IStockTransfer myOrderDocumentOrderMainDocument = (SAPbobsCOM.IStockTransfer)this.SboConnection.Company.GetBusinessObjectFromXML(xml, 0);

				if (s_log.IsDebugEnabled)
				{
					s_log.Debug("Adding stock transfer request");
				}

				int retVal = myOrderDocumentOrderMainDocument.Add();

				if (retVal != 0)
				{
					this.SboConnection.Company.GetLastError(out int errorCode, out string errorDescription);

					if (errorCode == -10)
					{
						throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, errorDescription));
					}
					else
					{
						throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0", errorCode, errorDescription));
					}
				}

				this.SboConnection.Company.GetNewObjectCode(out string newKey);
				return newKey;
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", exc), exc);
			}
		}// AddBOXml()

		/// <summary>
		/// Deletes the stock transfer request from the database.
		/// </summary>
		/// <param name="bo">The business object representing the stock transfer request to delete.</param>
		public override void DeleteBO(T bo)
		{
			s_log.Debug("Deleting stock transfer request");

			Validate.IsNotNull(bo, "SboStockTransferRequest");

			if (!this.Connection.InTransaction)
			{
				throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
			}

			try
			{
				if (s_log.IsDebugEnabled)
				{
					s_log.DebugFormat("Deleting stock transfer request with key '{0}'", bo.DocEntry);
				}

				int retVal = bo.SboObject.Remove();

				if (retVal != 0)
				{
					throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), this.SboConnection.Company.GetLastErrorCode(), this.SboConnection.Company.GetLastErrorDescription()));
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), exc), exc);
			}
		}//DeleteBO()

		/// <Summary>
		/// No simplified use. Use ConvertSboObjectToBO(IStockTransfer obj, bool isNewDocument) instead.
		/// </Summary>
		protected override T ConvertSboObjectToBO(object obj)
		{
			// Stock transfer requests need to know whether the document is new, so the
			// one-argument conversion from the base class always throws.
			throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
		}

		/// <Summary>
		/// Gets the respective document with the specified key.
		/// </Summary>
		public T GetBO(int key)
		{
			SAPbobsCOM.IStockTransfer sboStockTransferRequest = null;
			// Same ownership rule as for resources: the COM object is released unless it has been
			// handed to the returned business object.
			bool releaseDocument = true;
			try
			{
				sboStockTransferRequest = this.GetSBOStockTransferRequestObject();

				if (sboStockTransferRequest.GetByKey(key))
				{
					s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));

					releaseDocument = false;

					return this.ConvertSboObjectToBO(sboStockTransferRequest, false);
				}
				else
				{
					// A key that is not found gives null, not an exception.
					s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));

					releaseDocument = true;
					return null;
				}
			}
			catch (FensanixException)
			{
				throw;
			}
			catch (Exception exc)
			{
				throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(Connection.DbCultureInfo), exc), exc);
			}
			finally
			{
				if (releaseDocument && (sboStockTransferRequest != null))
				{
					Marshal.ReleaseComObject(sboStockTransferRequest);
					sboStockTransferRequest = null;
				}
			}
		}

		/// <Summary>
		/// Gets a new IStockTransfer-controlled SBOobject of the stock transfer request type.
		/// </Summary>
		[CLSCompliant(false)]
		protected SAPbobsCOM.IStockTransfer GetSBOStockTransferRequestObject()
		{
			return SboHelper.GetSBOBusinessObject<SAPbobsCOM.IStockTransfer>(this.SboConnection, SAPbobsCOM.BoObjectTypes.oStockTransferRequest);
		}

		/// <summary>
		/// Gets the new added stock transfer request line.
		/// </summary>
		public virtual S GetNewAddedStockTransferRequestLine(T stockTransferRequest)
		{
			S line = new S();
			// The DI line collection already holds one empty line at index 0, so the first line
			// reuses it and only later lines add a new DI line.
			if (stockTransferRequest.Lines.Count == 0)
			{
				line.SetObjectAndLineNum(stockTransferRequest.SboObject.Lines, 0, true);
			}
			else
			{
				line.CreateNewStockTransferRequestLine(stockTransferRequest.SboObject.Lines);
			}
			stockTransferRequest.Lines.Add(line);

			return line;
		}

		/// <summary>
		/// Gets the new added serial number.
		/// </summary>
		public SboSerialNumber GetNewAddedSerialNumber(S docLine)
		{
			SboSerialNumber serialNumber;
			// The first serial number uses the DI row that already exists at index 0; later ones
			// call Add and use the previous count as the new index, for example count 2 gives
			// index 2.
			if (docLine.SerialNumbers.Count == 0)
			{
				serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
			}
			else
			{
				int previousCount = docLine.SboObject.SerialNumbers.Count;
				docLine.SboObject.SerialNumbers.Add();
				serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, previousCount);
			}

			docLine.SerialNumbers.Add(serialNumber);

			return serialNumber;
		}

		/// <summary>
		/// Gets the new added batch number.
		/// </summary>
		public SboBatchNumber GetNewAddedBatchNumber(S docLine)
		{
			SboBatchNumber batchNumber;
			if (docLine.BatchNumbers.Count == 0)
			{
				// Same rule as for serial numbers: row 0 already exists, and each later batch goes
				// at the index equal to the old count.
				batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
			}
			else
			{
				int previousCount = docLine.SboObject.BatchNumbers.Count;
				docLine.SboObject.BatchNumbers.Add();
				batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, previousCount);
			}

			docLine.BatchNumbers.Add(batchNumber);

			return batchNumber;
		}


		private void AddBatchNumberOfDocumentToLines(T bo)
		{
			TordeniaCommandProviderInternal tordeniaCommandProvider = new TordeniaCommandProviderInternal(this.Connection);

			foreach (S docLine in bo.Lines)
			{
				ISboRecordset rs = tordeniaCommandProvider.RunQuery(SboCommands.GetQueryGetBatchNumbersStockTransferRequestLine(bo, docLine));
				// Lines without batch numbers in the database are skipped; when a line has rows,
				// each row of the recordset is turned into a batch.
				if (rs.RecordCount == 0)
				{
					continue;
				}

				while (!(rs.EoF))
				{
					SboBatchNumberView batch = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<SboBatchNumberView>(rs);
					// Batches loaded from the database are marked read-only.
					batch.CanEditData = false;

					docLine.BatchNumbers.Add(batch);
					rs.MoveNext();
				}
			}
		}

		/// <summary>
		/// Closes the document.
		/// </summary>
		/// <param name="bo">The document.</param>
		public void CloseDocument(T bo)
		{
			this.CloseBO(bo);
		}// CloseDocument()

		/// <summary>
		/// Gets the list of the non closed documents of specified type.
		/// </summary>
		/// <returns>The list of non closed documents.</returns>
		protected virtual List<int> GetNonClosedDocuments()
		{
			List<int> docEntriesList = new List<int>();
			using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetNonClosedSboDocuments(typeof(T), this.Connection.DbTool), this.Connection))
			{
				while (!(rs.EoF))
				{
					docEntriesList.Add(rs.GetTypedValue<int>("DocEntry"));
					rs.MoveNext();
				}
			}
			return docEntriesList;
		}

		/// <summary>
		/// Closes all non closed documents of specified type.
		/// </summary>
		public virtual void CloseAllDocuments()
		{
			List<int> docEntriesList = this.GetNonClosedDocuments();
			foreach (int docEntry in docEntriesList)
			{
				// GetBO returns null when the entry no longer exists, which makes the status check
				// below throw.
				T bo = this.GetBO(docEntry);

				// close document if not closed
				if (bo.SboObject.DocumentStatus != SAPbobsCOM.BoStatus.bost_Close)
				{
					this.CloseBO(bo);
				}
			}// docEntriesList
		}//CloseAllDocuments()
	}//SboStockTransferRequestProvider
}//Fensanix.Foundation.Data.Sbo.Providers.Generics
