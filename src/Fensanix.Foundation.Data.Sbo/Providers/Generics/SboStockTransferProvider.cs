/*
 * Base provider for stock transfers backed by the SAP Business One `StockTransfer` COM object.
 * Reads go through `GetSBOStockTransferObject` and the two-parameter converter; a flag tells the
 * subclass whether the document is new. Add, update and delete need an open transaction and pass
 * the matching validation method before the COM call; non-zero COM results are turned into
 * `FensanixException`s. `AddBOXml` is a second add path: it builds the COM object from XML
 * produced by a caller-supplied delegate. The line, serial and batch helpers append to the wrapper
 * lists and the COM collections in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base provider for SBO stock transfer.
    /// </summary>
    /// <typeparam name="T">A type that is derived from <see cref="SboStockTransfer{S}"></see>.</typeparam>
    /// <typeparam name="S">A type that is derived from <see cref="SboStockTransferLine"></see>.</typeparam>
    public abstract class SboStockTransferProvider<T, S> : SboBOProviderBase<T> where T : SboStockTransfer<S> where S : SboStockTransferLine, new()
    {
        /// <summary>
        /// Static logger; because the class is generic, each closed provider type gets its own copy
        /// of this field.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cache for the `LogDocumentAsXML` app setting: null means not read yet. As a static
        /// member of a generic class it is held once per closed type.
        /// </summary>
        private static Boolean? s_logDocumentAsXML = null;

        protected SboStockTransferProvider()
        {
            
        }

        public override T GetNewBO()
        {
            try
            {
                s_log.DebugFormat("Getting new stock transfer of type '{0}'", typeof(T));

                var obj = GetSBOStockTransferObject();
                return ConvertSboObjectToBO(obj, true);
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingNewBO(s_log, typeof(T).ToString(), ex), ex);
            }
        }

        /// <summary>
        /// Subclasses build the business object. `GetNewBO` passes true for the new-document flag
        /// and `GetBO` passes false.
        /// </summary>
        [CLSCompliant(false)]
        protected abstract T ConvertSboObjectToBO(SAPbobsCOM.IStockTransfer obj, bool isNewDocument);

        /// <summary>
        /// The base single-argument converter is blocked so every conversion goes through the
        /// overload that carries the new-document flag.
        /// </summary>
        protected override T ConvertSboObjectToBO(object obj)
        {
            throw new NotSupportedException("Use the method with 2 parameters instead of this method.");
        }

        /// <summary>
        /// The key is parsed with the current culture. A non-numeric key throws before the integer
        /// overload's try block, so it is not wrapped.
        /// </summary>
        public override T GetBO(string key)
        {
            return GetBO(Convert.ToInt32(key));
        }

        /// <summary>
        /// Returns null when no transfer has the key. The `releaseObject` flag decides whether the
        /// finally block frees the COM object.
        /// </summary>
        public T GetBO(int key)
        {
            SAPbobsCOM.StockTransfer obj = null;
            var releaseObject = true;
            try
            {
                obj = GetSBOStockTransferObject();
                if (obj.GetByKey(key))
                {
                    s_log.DebugFormat("Product tree of type '{1}' found with key '{0}'", key, typeof(T));

                    // The found COM object is kept alive because the returned business object goes
                    // on using it.
                    releaseObject = false;

                    return ConvertSboObjectToBO(obj, false);
                }

                s_log.InfoFormat("No product tree of type '{1}' found with key '{0}'", key, typeof(T));
                releaseObject = true;
                return null;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorGettingBO(s_log, typeof(T).ToString(), key.ToString(Connection.DbCultureInfo), ex), ex);
            }
            finally
            {
                // Runs after both returns and after exceptions, so the object is freed on the
                // not-found and failure paths.
                if (releaseObject && obj != null)
                {
                    Marshal.ReleaseComObject(obj);
                    obj = null;
                }
            }
        }
       
        /// <summary>
        /// The one place that creates the COM object, shared by `GetNewBO` and `GetBO`.
        /// </summary>
        [CLSCompliant(false)]
        protected SAPbobsCOM.StockTransfer GetSBOStockTransferObject()
        {
            return SboHelper.GetSBOBusinessObject<SAPbobsCOM.StockTransfer>(SboConnection, SAPbobsCOM.BoObjectTypes.oStockTransfer);
        }

        /// <summary>
        /// Validation runs before the try block, so a validation failure is thrown with its error
        /// list and is not wrapped a second time.
        /// </summary>
        public override void UpdateBO(T bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            s_log.DebugFormat("Updating product tree of type '{0}'.", typeof(T));

            Validate.IsNotNull(bo, "SboStockTransfer");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            var errors = IsBOValid(bo);
            if (errors.HasErrors())
            {
                throw new FensanixException(FensanixErrors.ErrorUpdatingBO(s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Updating product tree of type '{0}' with code '{1}'", typeof(T), bo.DocEntry);
                }

                // The COM call returns 0 on success; other values are reported with the company's
                // last error code and description.
                var SBOResult = bo.SboObject.Update();

                if (SBOResult != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorUpdatingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }

        public virtual S GetNewAddedStockTransferLine(T stockTransfer)
        {
            S docLine = new S();

            // if this is the first added line (items are not loaded yet), set the initial lnum data
            if (stockTransfer.Lines.Count == 0)
            {
                docLine.SetObjectAndLineNum(stockTransfer.SboObject.Lines, 0, true);
            }
            else//else add a new line                
            {

                docLine.CreateNewStockTransferLine(stockTransfer.SboObject.Lines);
            }
            stockTransfer.Lines.Add(docLine);
            return docLine;
        }
        
        /// <summary>
        /// Serial numbers belong to a line, and the new row's index is derived from the COM
        /// collection.
        /// </summary>
        public SboSerialNumber GetNewAddedSerialNumber(S docLine)
        {
            SboSerialNumber serialNumber;
            // if this is the first added line (items are not loaded yet), set the initial lnum data
            if (docLine.SerialNumbers.Count == 0)
            {
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                // The count is read before `Add`, so it equals the index of the row about to be
                // created. Example: with rows 0 and 1 present, the count is 2, and `Add` creates
                // row 2.
                Int32 sbolNum = docLine.SboObject.SerialNumbers.Count;
                docLine.SboObject.SerialNumbers.Add();
                serialNumber = new SboSerialNumber(docLine.SboObject, docLine.LineNum, sbolNum);
            }
            docLine.SerialNumbers.Add(serialNumber);
            return serialNumber;
        }

        /// <summary>
        /// Same indexing as serial numbers, but the entries are created as `SboBatchNumberAdd`
        /// objects.
        /// </summary>
        public SboBatchNumber GetNewAddedBatchNumber(S docLine)
        {
            SboBatchNumber batchNumber;
            // if this is the first added line (items are not loaded yet), set the initial lnum data
            if (docLine.BatchNumbers.Count == 0)
            {

                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, 0);
            }
            else
            {
                Int32 sbolNum = docLine.SboObject.BatchNumbers.Count;
                docLine.SboObject.BatchNumbers.Add();
                batchNumber = new SboBatchNumberAdd(docLine.SboObject, docLine.LineNum, sbolNum);
            }
            docLine.BatchNumbers.Add(batchNumber);
            return batchNumber;
        }

        /// <summary>
        /// Runs one query per transfer line. A line whose query returns at least one record gets a
        /// batch entry converted from the recordset, and that entry is marked read-only through
        /// `CanEditData`.
        /// </summary>
        private void AddBatchNumberOfDocumentToLines(T bo)
        {
            TordeniaCommandProviderInternal tordeniaCommandProvider = new TordeniaCommandProviderInternal(Connection);
            foreach (S line in bo.Lines)
            {
                var rs = tordeniaCommandProvider.RunQuery(SboCommands.GetQueryGetBatchNumbersStockTransferLine(bo, line));

                if (rs.RecordCount != 0)
                {
                    var batchNum = TordeniaInternalBusinessObjectHelper.ConvertSboRecordsetRowToBO<SboBatchNumberView>(rs);
                    batchNum.CanEditData = false;
                    line.BatchNumbers.Add(batchNum);
                }
            }
        }

        public override string AddBO(T bo)
        {
            s_log.Debug("Adding stock transfer");
            Validate.IsNotNull(bo, "SboStockTransfer");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }
          
            // New-document validation runs before the COM add, and the error uses "0" as the key
            // because none exists yet.
            var errors = IsNewBOValid(bo);
            if (errors.HasErrors())
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), "0", errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Adding product tree of type '{0}'", typeof(T));
                }

                var SBOResult = bo.SboObject.Add();
                if (SBOResult != 0)
                {
                    // `GetLastError` returns the code and message together. Code -10 is reported
                    // through the general SAP error with only the message; any other code goes
                    // into the add error along with the code.
                    Int32 sapResult;
                    String result;
                    SboConnection.Company.GetLastError(out sapResult, out result);
                    
                    if(sapResult == -10)
                    {
                        throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, result));
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0", sapResult, result));
                    }
                }

                String newKey;
                // Read after a successful `Add`, this out parameter gives the key of the new
                // transfer.
                SboConnection.Company.GetNewObjectCode(out newKey);
                return newKey;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", ex), ex);
            }
        }

        /// <summary>
        /// Reads the app setting once and caches it. A missing value, or one that
        /// `Boolean.TryParse` rejects, counts as false. Parsing ignores case, so "True" and "true"
        /// both enable XML logging.
        /// </summary>
        private bool LogDocumentAsXML()
        {
            if (s_logDocumentAsXML == null)
            {
                Boolean boolValue;

                if (Boolean.TryParse(ConfigMgr.GI.GetAppSetting("LogDocumentAsXML"), out boolValue))
                {
                    s_logDocumentAsXML = boolValue;
                }
                else
                {
                    s_logDocumentAsXML = false;                    
                }
            }

            return s_logDocumentAsXML.Value;
        }

        /// <summary>
        /// Validates the raw document and line rows rather than a wrapper. `serializeBO` is invoked
        /// only after validation passes, and the COM object it describes is then added in the
        /// caller's transaction.
        /// </summary>
        public virtual String AddBOXml(TordeniaStockTransferBOMBORow document, List<TordeniaStockTransferBOMBOLinesRow> documentLines, String docObjectType, Func<String> serializeBO)
        {
            s_log.Debug("Adding stock transfer");
            Validate.IsNotNull(document, "SboStockTransfer");
            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            var errors = IsNewBOValid(document, documentLines);
            if (errors.HasErrors())
            {
                throw new FensanixException(FensanixErrors.ErrorAddingBO(s_log, typeof(T).ToString(), "0", errors));
            }

            try
            {
                String xmlAsString = serializeBO.Invoke();

                if (LogDocumentAsXML())
                {
                    s_log.InfoFormat("AddBo for Stock Transfer in XML: {0} {1}", Environment.NewLine, xmlAsString);
                }

                // Tells the company object that the argument to `GetBusinessObjectFromXML` is XML
                // content rather than a file path.
                SboConnection.Company.XMLAsString = true;
                // Index 0 takes the first business object in the XML, cast to a stock transfer.
                SAPbobsCOM.StockTransfer stockTransfer = (SAPbobsCOM.StockTransfer)SboConnection.Company.GetBusinessObjectFromXML(xmlAsString, 0);

                if (s_log.IsDebugEnabled)
                {
                    s_log.Debug("Adding stock transfer");
                }
                var SBOResult = stockTransfer.Add();
                if (SBOResult != 0)
                {
                    Int32 sapResult;
                    String result;
                    // Error handling mirrors `AddBO`: code -10 becomes the general SAP error, and
                    // any other code becomes an add error.
                    SboConnection.Company.GetLastError(out sapResult, out result);

                    if (sapResult == -10)
                    {
                        throw new FensanixException(FensanixErrors.GeneralSAPError(s_log, result));
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.SboErrorAddingBO(s_log, typeof(T).ToString(), "0", sapResult, result));
                    }
                }

                String newKey;
                SboConnection.Company.GetNewObjectCode(out newKey);
                return newKey;
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorAddingBO(s_log, typeof(T).ToString(), "0", ex), ex);
            }
        }

        /// <summary>
        /// Delete validation must pass before `Remove` is called in the caller's transaction.
        /// </summary>
        public override void DeleteBO(T bo)
        {
            s_log.Debug("Deleting stock transfer");
            Validate.IsNotNull(bo, "SboStockTransfer");

            if (!Connection.InTransaction)
            {
                throw new FensanixException(FensanixErrors.TransactionMustBeStarted(s_log));
            }

            var errors = IsDeleteBOValid(bo);
            if (errors.HasErrors())
            {
                throw new FensanixException(FensanixErrors.ErrorDeletingBO(s_log, typeof(T).ToString(), Convert.ToString(bo.DocEntry, CultureInfo.InvariantCulture), errors));
            }

            try
            {
                if (s_log.IsDebugEnabled)
                {
                    s_log.DebugFormat("Deleting stock transfer with key '{0}'", bo.DocEntry);
                }

                // The COM call returns 0 on success; other values are reported with the company's
                // last error code and description.
                var SBOResult = bo.SboObject.Remove();
                if (SBOResult != 0)
                {
                    throw new FensanixException(FensanixErrors.SboErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), SboConnection.Company.GetLastErrorCode(), SboConnection.Company.GetLastErrorDescription()));
                }
            }
            catch (FensanixException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new FensanixException(FensanixErrors.UnknownErrorDeletingBO(s_log, typeof(T).ToString(), bo.DocEntry.ToString(Connection.DbCultureInfo), ex), ex);
            }
        }
    }
}
