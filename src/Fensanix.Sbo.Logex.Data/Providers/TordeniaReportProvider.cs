/*
 * Manages report records keyed by an integer internal key. It looks reports up by path, or by path
 * and page size, and loads the full object by key only when exactly one row matches. Validation
 * accumulates errors for missing fields and for a path and page size already used by another
 * report. Deletion is refused while print events reference the report. Mailing resolves a mailer
 * type once from the IREPMAIL property's extension and caches it statically, then records the
 * outcome in an interface monitor record written in one transaction before sending and another
 * after.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// This class does all kind of actions agains an ERP system regarding Tordenia Report objects.
    /// The Internal key is an integer
    /// </summary>
    public class TordeniaReportProvider : TordeniaDataInternalKeyProvider<TordeniaReport>
    {
        #region Variables

        /// <summary>
        /// Also serves as the lock object when the mailer type is resolved.
        /// </summary>
        private static readonly Fensanix.Foundation.Diagnostics.ILog s_log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cached mailer type shared by every instance and connection; once set, it is never
        /// resolved again, so later calls use the type found through the first connection.
        /// </summary>
        private static Type s_sboReportMailerInterface;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="TordeniaReportProvider"/>
        /// </summary>
        public TordeniaReportProvider()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TordeniaReportProvider"/>
        /// </summary>
        /// <param name="conn"><see cref="TordeniaDbConnection"/></param>
        public TordeniaReportProvider(TordeniaDbConnection conn)
        {
            // Unlike the parameterless path, this sets Connection directly without passing it to a
            // base constructor.
            Connection = conn;
        }

        #endregion Constructor

        #region GetBO Functions

        /// <summary>
        /// Gets the report BO with Path
        /// </summary>
        /// <param name="path">Code</param>
        /// <returns>Report BO Object, null if not found</returns>
        public TordeniaReport GetReportByPath(string path)
        {
            // A null ignore key leaves no report excluded from the lookup.
            return GetReportByPath(path, null);
        }

        #endregion GetBO Functions

        #region protected GetBO Functions

        /// <summary>
        /// Gets a new document object laded with default variable values
        /// </summary>
        /// <returns><see cref="TordeniaReport"/> object set with default variable values</returns>
        public override TordeniaReport GetNewBO()
        {
            TordeniaReport bo = base.GetNewBO();
            // New reports default to the Crystal Reports format.
            bo.ReportFormat = TordeniaReportFormat.CrystalReports;

            return bo;
        }

        #endregion protected GetBO Functions

        #region public Data Retrieval Functions

        /// <summary>
        /// Method which returns all Reports keys belonging to given PageSize
        /// </summary>
        /// <param name="pageSizeCode">Page size to search reports for</param>
        /// <returns>Collection of internal keys of Report on s given page size</returns>
        public Collection<int> GetReportKeysByPageSize(string pageSizeCode)
        {
            s_log.DebugFormat("Getting Reports for pagesize '{0}'.", pageSizeCode);

            Collection<int> reportKeys = new Collection<int>();
            // The query text is built with the connection's DbCultureInfo.
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetReportsByPageSize(pageSizeCode, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                //generate objects from the recordset
                while (!(rs.EoF))
                {
                    // Each row contributes its InternalKey, in the order the query returns them.
                    reportKeys.Add((Int32)rs["InternalKey"]);
                    rs.MoveNext();
                }
            }
            return reportKeys;
        }

        #endregion

        #region protected Data Retrieval Functions

        /// <summary>
        /// Gets the report BO with Path
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="ignoreThisCode">Ignore this internal key</param>
        /// <returns>Report BO, null if not found</returns>
        protected TordeniaReport GetReportByPath(string path, int? ignoreThisCode)
        {
            s_log.DebugFormat("Getting Report with path '{0}'", path);
            
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetReportByPath(path, ignoreThisCode, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                // Zero matches return null; one match loads the full object by key with a second
                // read; two or more matches throw.
                int retVal = rs.RecordCount;
                switch (retVal)
                {
                    case 0:
                        s_log.DebugFormat("No Report found with path '{0}'", path);
                        return null;
                    case 1:
                        s_log.DebugFormat("Report found with path '{0}'", path);
                        return GetBO((Int32)(rs["InternalKey"]));

                    default:
                        s_log.DebugFormat("'{0}' Reports found with path '{1}'", retVal, path);
                        // For example, three matching rows raise a FensanixException that carries
                        // the count 3.
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaReport).ToString(), retVal));
                }
            }
        }
        /// <summary>
        /// Gets the report BO with Path
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="pageSize">Page size of report</param>
        /// <param name="ignoreThisCode">Ignore this internal key</param>
        /// <returns>Report BO, null if not found</returns>
        protected TordeniaReport GetReportByPathAndPageSize(string path, string pageSize, int? ignoreThisCode)
        {
            s_log.DebugFormat("Getting Report with path '{0}' and pagesize '{1}'", path, pageSize);
            
            // CheckBO passes the report's own InternalKey as ignoreThisCode.
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetReportByPathAndPageSize(path, pageSize, ignoreThisCode, Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                int retVal = rs.RecordCount;
                switch (retVal)
                {
                    case 0:
                        s_log.DebugFormat("No Report found with path '{0}' and pagesize '{1}'", path, pageSize);
                        return null;
                    case 1:
                        s_log.DebugFormat("Report found with path '{0}' and pagesize '{1}'", path, pageSize);
                        return GetBO((Int32)(rs["InternalKey"]));

                    default:
                        s_log.DebugFormat("'{0}' Reports found with path '{1}' and pagesize '{2}'", retVal, path, pageSize);
                        throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(s_log, typeof(TordeniaReport).ToString(), retVal));
                }
            }
        }

        #endregion protected Data Retrieval Functions

        #region Business Object Validations

        /// <summary>
        /// Check the given report BO for error
        /// </summary>
        /// <param name="bo">Report BO</param>
        /// <param name="errors">Any errors on the given BO</param>
        /// <param name="baseDocumentIsClosing">True if document is going to be closed before adding</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaReport bo, bool baseDocumentIsClosing)
        {
            // Base checks run first; every check appends to errors rather than throwing, so all
            // problems are reported together.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            if (string.IsNullOrEmpty(bo.PageSizeCode))
            {
                //Page Type is not filled in
                errors.Add(FensanixErrors.PageSizeCodeOfReportIsNotFilledIn(s_log, bo.Name));
            }
            if (string.IsNullOrEmpty(bo.ReportTypeCode))
            {
                //Report Type is not filled in
                errors.Add(FensanixErrors.ReportTypeCodeOfReportIsNotFilledIn(s_log, bo.Name));
            }

            //Name
            if (bo.Name == null || bo.Name.Trim() == "")
            {
                //Name is not filled in
                errors.Add(FensanixErrors.NameOfReportIsNotFilledIn(s_log));
            }
            
            //Path
            if (bo.Path == null || bo.Path.Trim() == "")
            {
                
                if (bo.ReportFormat != TordeniaReportFormat.XSLTTransformation)    //If the format is XSLT transformation the file will be a stylesheet, but that is not required if the XML is downloaded as-is.
                    //Path is not filled in
                    errors.Add(FensanixErrors.PathOfReportIsNotFilledIn(s_log, bo.Name));
            }
            else //path has been filled in
            {
                // Uniqueness is on path plus page size, so the same path under another page size
                // passes. If two or more other reports already match, the lookup throws instead of
                // adding an error.
                TordeniaReport checkBO = GetReportByPathAndPageSize(bo.Path, bo.PageSizeCode, bo.InternalKey);
                if (checkBO != null)
                {
                    //Report path is not unique
                    errors.Add(FensanixErrors.ReportFoundWithSamePathAndPageSize(s_log, bo.InternalKey, checkBO.InternalKey));
                    // The duplicate is disposed once its key has been read into the error.
                    checkBO.Dispose();
                }
            }
        }

        #endregion Business Object Validations

        public TordeniaGetReportView GetLocalizedReports(CultureInfo culture, String reportType)
        {
            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
            // The query text depends only on reportType.
            return commandProvider.RunQuery<TordeniaGetReportView>(Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetReportsLocalized(reportType));
        }

        public TordeniaGetReportView GetLocalizedGoodsReceiptLabelsCodeName(CultureInfo culture)
        {
            // The three label wrappers differ only in the fixed report type code they pass.
            return GetLocalizedReports(culture, "GR-LBL");
        }
        public TordeniaGetReportView GetLocalizedItemLabelsCodeName(CultureInfo culture)
        {
            return GetLocalizedReports(culture, "ITM-LBL");
        }
        public TordeniaGetReportView GetLocalizedShippingLabelsCodeName(CultureInfo culture)
        {
            return GetLocalizedReports(culture, "SH-LBL");
        }


        #region 2.3.1. Compatibility Util functions

        public TordeniaReport GetBOWithString(String key)
        {
            // Overload taking a string key, forwarding straight to the base GetBO.
            return base.GetBO(key);
        }

        #endregion

        /// <summary>
        /// Gets all reports.
        /// </summary>
        /// <returns>Reports collection</returns>
        public Collection<TordeniaReport> GetAllReports()
        {
            Collection<TordeniaReport> reports = new Collection<TordeniaReport>();
            // The helper fills the reports collection in place.
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection, typeof(TordeniaReport), null, null, false, reports);
            return reports;
        }

        /// <summary>
        /// Is the delete of the given BO valid?
        /// </summary>
        /// <param name="bo">Document to check whether it can be deleted</param>
        /// <returns>Returns an error message collection, in case one or more checks are fault</returns>
        public override Collection<FensanixError> IsDeleteBOValid(TordeniaReport bo)
        {
            // Base errors come first; the print-event check adds to the same collection, which is
            // returned rather than thrown.
            Collection<FensanixError> errors = base.IsDeleteBOValid(bo);

            TordeniaPrintReportEventProvider peprovider = new TordeniaPrintReportEventProvider(Connection);
            Collection<int> usedCodes = peprovider.GetPrintEventsForReport(bo.InternalKey);

            // A null or empty list of print events means the report is unused, so deletion is
            // allowed.
            if (usedCodes != null &&
                usedCodes.Count > 0)
            {
                errors.Add(FensanixErrors.CannotDeleteReportThatIsUsedByPrintEvent(s_log, bo.InternalKey));
            }

            return errors;
        }

        private static IReportMailerInterface GetSboReportMailerInterface(TordeniaDbConnection conn)
        {
            // Double-checked lock: the inner null test stops two threads that both saw null from
            // resolving the type twice.
            if (s_sboReportMailerInterface == null)
            {
                lock (s_log)
                {
                    if (s_sboReportMailerInterface == null)
                    {
                        TordeniaPropertyProvider propertyProvider = new TordeniaPropertyProvider(conn);
                        TordeniaProperty prop = propertyProvider.GetBO("IREPMAIL");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension ext = extProvider.GetBO(prop.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                String type = ext.Type;
                                // A null result is logged and leaves the field null, so the next
                                // call tries the resolution again.
                                s_sboReportMailerInterface = Fensanix.Foundation.Utilities.TypeResolver.GetType(type, false);
                                if (s_sboReportMailerInterface == null)
                                {
                                    s_log.ErrorFormat("Interfacing extension - The extension of type '{0}' can NOT be found.", type);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Interfacing extension - No extension is set");
                            }
                        }
                    }
                }
            }
            // Only the type is cached; every call creates a new mailer instance. A null type makes
            // Activator.CreateInstance throw ArgumentNullException, which MailReport catches and
            // records as an error.
            return (IReportMailerInterface)Activator.CreateInstance(s_sboReportMailerInterface);
        }

        private TordeniaDictionary<string, TordeniaParameterValue> GetSboReportMailerParameters()
        {
            TordeniaParameterValueProvider provider = new TordeniaParameterValueProvider(Connection);
            // Reads its parameter values under the same IREPMAIL key that selects the mailer
            // extension.
            return provider.GetParameterValuesAsDictionary("IREPMAIL", true);
        }

        /// <summary>
        /// One transaction creates or loads the monitor record, the mail is sent outside any
        /// transaction, and a second transaction stores or removes the record depending on the
        /// result.
        /// </summary>
        public void MailReport(string docType, int docEntry, int? intfLogDocEntry, TordeniaDictionary<string, TordeniaParameterValue> parameters, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider interfMonProv = new TordeniaInterfaceMonitorProvider(conn);
            TordeniaInterfaceMonitor interfMon = null;
            conn.InvokeMethodInTransactionWithRetries<bool>((c, p) =>
            {
                // The new record's DocEntry is written back into intfLogDocEntry, so if the
                // delegate runs again it takes the else branch and loads that record instead of
                // adding another.
                if (intfLogDocEntry == null)
                {
                    interfMon = interfMonProv.GetNewBO();
                    interfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    interfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    interfMon.InterfaceTypeCode = docType;
                    interfMon.LinkedDocEntry = docEntry;
                    interfMonProv.AddBO(interfMon);

                    intfLogDocEntry = interfMon.DocEntry;
                }
                else
                {
                    interfMon = interfMonProv.GetBO(intfLogDocEntry.Value);
                    // The incremented retry count is only persisted by the UpdateBO in the final
                    // transaction.
                    interfMon.NumberOfRetries = interfMon.NumberOfRetries + 1;
                }
                return true;
            });

            bool doMailReport = true;
            // The file name comes from the monitor record, may be changed by SendMail through ref,
            // and is written back on success, failure and exception alike.
            string fileName = interfMon.FileName;
            try
            {
                IReportMailerInterface iprov = GetSboReportMailerInterface(conn);
                foreach (KeyValuePair<string, TordeniaParameterValue> par in GetSboReportMailerParameters())
                {
                    // The caller's parameters dictionary is changed in place by adding the mailer
                    // parameters to it.
                    parameters.Add(par.Key, par.Value);
                }
                // A false result marks the record for deletion below; for example, a record
                // created just above for this call is removed again.
                if (iprov.SendMail(docType, docEntry, parameters, false, ref fileName, conn))
                {
                    interfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    var ln = interfMonProv.GetNewAddedLine(interfMon, true);
                    ln.CreateDateTime = DateTime.Now;
                    ln.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                else
                {
                    doMailReport = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the send path marks the record as Error with a line holding the
                // message; doMailReport stays true, so the record is updated rather than deleted.
                s_log.Error("", ex);
                interfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                var ln = interfMonProv.GetNewAddedLine(interfMon, true);
                ln.CreateDateTime = DateTime.Now;
                ln.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                ln.Message = ex.Message;
            }
            interfMon.FileName = fileName;
            conn.InvokeMethodInTransactionWithRetries<bool>((c, p) =>
            {
                // Updates the record when the mail succeeded or failed with an exception, and
                // deletes it when SendMail returned false.
                if (doMailReport)
                {
                    interfMonProv.UpdateBO(interfMon, false, false);
                }
                else
                {
                    interfMonProv.DeleteBO(interfMon);
                }
                return true;
            });
        }
    }
}
