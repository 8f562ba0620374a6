/*
 * Resolves the configured proof-of-delivery controller and drives POD file imports and route
 * exports through it, tracking each file or route in an interface monitor record. GetPODController
 * reads the PODCTRL property and looks up its extension. It caches the resolved type in a static
 * field shared by all provider instances, then creates a fresh controller on each call. Import and
 * Export follow the same three-step order: a transaction that creates or reloads the monitor
 * record, a transaction in which the controller does the work, and a final transaction that saves
 * the record with its new status and log line. Passing an existing monitor DocEntry switches
 * either method into reprocessing of that record.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
#region Using Directives

using System;
using System.IO;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.ProofOfDeliveryController;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

#endregion

    /// <summary>
    /// Provider which backs up the POD class functions.
    /// </summary>
    public class TordeniaPODProvider : TordeniaDocumentProvider<TordeniaPOD, TordeniaPODLine>
    {
        /// <summary>
        /// Also serves as the lock object for the one-time controller type lookup in
        /// GetPODController.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Static variables

        /// <summary>
        /// Controller type resolved once and shared by all instances. Null means it has not been
        /// looked up yet. typeof(DBNull) marks that no controller extension is configured, so later
        /// calls return null without querying again.
        /// </summary>
        private static Type s_podControllerType;

        #endregion

        #region Constructors

        public TordeniaPODProvider() : base() { }
        public TordeniaPODProvider(TordeniaDbConnection conn) : base() { Connection = conn; }

        #endregion

        /// <summary>
        /// Gets the POD controller
        /// </summary>
        /// <param name="conn">Current connection.</param>
        public IProofOfDeliveryController GetPODController(TordeniaDbConnection conn)
        {
            // Double-checked locking: the unlocked test skips the lock on the common path. The
            // second test inside the lock stops two threads that both saw null from resolving the
            // type twice.
            if (s_podControllerType == null)
            {
                lock (s_log)
                {
                    if (s_podControllerType == null)
                    {
                        // Look up the configured extension for the POD controller.
                        TordeniaProperty prop = (new TordeniaPropertyProvider(conn)).GetBO("PODCTRL");
                        // The extension named by the property holds the controller's type name and
                        // is disposed as soon as that name has been read.
                        using (TordeniaExtension ext = (new TordeniaExtensionProvider(conn)).GetBO(prop.ExtensionCode))
                        {
                            if (ext == null)
                            {
                                // Caching the sentinel means a missing configuration is looked up
                                // only once.
                                s_podControllerType = typeof(DBNull);
                                s_log.InfoFormat("POD controller - No controller is set.");
                                return null;
                            }

                            string pathType = ext.Type;

                            // Try to resolve the controller type
                            s_podControllerType = TypeResolver.GetType(pathType);
                            if (s_podControllerType == null)
                            {
                                throw new FensanixException(string.Format("POD controller - The controller of type '{0}' can NOT be found.", pathType));
                            }
                        }
                    }
                }
            }
            else if (s_podControllerType == typeof(DBNull))
            {
                return null;
            }

            // Reached on the first successful resolution and on every later call. Each call gets a
            // new controller created through its parameterless constructor, so controllers are not
            // shared between callers.
            return (IProofOfDeliveryController)Activator.CreateInstance(s_podControllerType);
        }

        /// <summary>
        /// Gets the POD controllers parameters.
        /// </summary>
        /// <param name="conn">Current connection.</param>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersPODController(TordeniaDbConnection conn)
        {
            // Get the POD controller value parameters.
            TordeniaParameterValueProvider parameters = new TordeniaParameterValueProvider(conn);
            // Returns the parameter values registered under the same PODCTRL code that names the
            // controller property.
            return parameters.GetParameterValuesAsDictionary
                ("PODCTRL", true, true, true, true);
        }

        /// <summary>
        /// Imports every file the controller lists in the configured input folder. When
        /// intfLogDocEntry is given, it instead reprocesses the single file of that monitor record,
        /// taken from the error folder. Successful files move to the processed folder and failed
        /// ones to the error folder. Errors before the file loop, and errors thrown by the first or
        /// last transaction of a file, are only logged by the outer catch and end the run for the
        /// remaining files.
        /// </summary>
        public void Import(int? intfLogDocEntry)
        {
            string inputFolder = null;
            string processedPath = null;
            string errorPath = null;

            IProofOfDeliveryController controller = null;
            try
            {
                TordeniaDbConnection conn = Connection;

                /* We read the paths from the configuration. */
                TordeniaConfigProvider provider = new TordeniaConfigProvider(conn);
                TordeniaConfig config = provider.GetBO("IM_I_PTH");
                IConvertor convertor = (new TordeniaConvertorProvider(conn)).GetConvertor(config.ConvertorCode);
                // Each folder path is stored as a config value and turned into a string through a
                // convertor. IM_I_PTH, IM_I_A_P and IM_I_E_P give the input, processed and error
                // folders in that order.
                inputFolder = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
                config = provider.GetBO("IM_I_A_P");
                processedPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
                config = provider.GetBO("IM_I_E_P");
                errorPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));

                controller = GetPODController(conn);
                // CreateDirectory does nothing when a folder already exists, so the file moves
                // below always have a target folder.
                Directory.CreateDirectory(inputFolder);
                Directory.CreateDirectory(processedPath);
                Directory.CreateDirectory(errorPath);

                string[] files;
                // On reprocessing the loop runs once with a placeholder name and the input folder
                // is not scanned. The real file is resolved from the monitor record inside the
                // first transaction below.
                if (intfLogDocEntry != null)
                {
                    //handle reprocessing in post event
                    files = new string[] { "REPROCESSING" };
                }
                else
                {
                    files = controller.GetFiles(inputFolder);
                }

                foreach (string fileStr in files)
                {
                    // A new monitor provider and record for each file keep each file's status and
                    // log lines separate.
                    TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);
                    TordeniaInterfaceMonitor intfMon = null;

                    // fi is captured by the delegates and replaced during reprocessing, so in that
                    // case every later step uses the error-folder path.
                    FileInfo fi = new FileInfo(fileStr);

                    // The monitor record is created or loaded in its own transaction, so it exists
                    // before the controller runs. A new record starts as New, with direction
                    // Import, type POD_RTHE and the file name. A reprocessed record only has its
                    // retry counter raised, and that change stays in memory until the update at
                    // the end of the loop.
                    conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] p)
                    {
                        if (intfLogDocEntry == null)
                        {
                            intfMon = intfMonProv.GetNewBO();
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                            intfMon.Direction = TordeniaInterfaceMonitorDirection.Import;
                            intfMon.InterfaceTypeCode = "POD_RTHE";
                            intfMon.FileName = fi.Name;
                            intfMonProv.AddBO(intfMon);
                        }
                        else
                        {
                            intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);

                            //if processing from post build, we just take the error file which is now stored together with the interface log and not with the active exports
                            fi = new FileInfo(Path.Combine(errorPath, intfMon.FileName));
                            intfMon.NumberOfRetries++;
                        }

                        return true;
                    });

                    try
                    {
                        int? linkedDocEntry = null;

                        // The controller's own import runs in a separate transaction with retries
                        // and must receive an SboConnection. The DocEntry it returns is captured
                        // through the closure and then linked to the monitor record.
                        base.Connection.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                            {
                                // The controller needs the connection as an SboConnection.
                                Foundation.Validate.IsOfType(connInDelegate, "Connection", typeof(SboConnection));
                                SboConnection conn2 = (SboConnection) connInDelegate;
                                linkedDocEntry = controller.Import(fi.FullName, conn2);
                                return true;
                            });

                        // The status and the new Processed line stay in memory until UpdateBO at
                        // the end of the loop saves them.
                        intfMon.LinkedDocEntry = linkedDocEntry;
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;

                        string processedFileName = Path.Combine(processedPath, fi.Name);

                        // A file of the same name already in the processed folder is deleted first
                        // so the move can succeed. A missing source file is turned into an
                        // exception, so the record ends as Error instead of Processed.
                        if (File.Exists(fi.FullName))
                        {
                            if (File.Exists(processedFileName))
                            {
                                File.Delete(processedFileName);
                            }
                            File.Move(fi.FullName, processedFileName);
                        }
                        else
                        {
                            throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(String.Empty, ex);
                        try
                        {
                            // Any failure from the controller or the move replaces the status with
                            // Error and adds an Error line with the message from
                            // SboProvider.GetErrorMessage. If the failure came from the move, the
                            // Processed line added above stays and the Error line follows it.
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonLine.Message = SboProvider.GetErrorMessage(ex);

                            string failFileName = Path.Combine(errorPath, fi.Name);

                            // When the source file is missing here as well, as after the not-found
                            // exception above, the inner catch adds a second Error line.
                            if (File.Exists(fi.FullName))
                            {
                                File.Move(fi.FullName, failFileName);
                            }
                            else
                            {
                                throw new FensanixException(FensanixErrors.FileNotFound(s_log, fi.FullName));
                            }
                        }
                        catch (Exception inex)
                        {
                            s_log.Error(String.Empty, inex);
                            // A failure while recording the error or moving the file is logged and
                            // stored with the exception's plain message, so the record still ends
                            // in Error.
                            intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                            TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                            intfMonLine.CreateDateTime = DateTime.Now;
                            intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                            intfMonLine.Message = inex.Message;
                        }
                    }

                    // Saves the record with its status, retry count, linked DocEntry and new lines
                    // in a last transaction, whichever branch was taken.
                    conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] p)
                    {
                        intfMonProv.UpdateBO(intfMon);
                        return true;
                    });
                }
            }
            catch (System.Exception ex)
            {
                s_log.Error(String.Empty, ex);
            }
        }

        /// <summary>
        /// Exports the POD document for routeKey through the controller into the folder configured
        /// under IM_O_PTH, tracking the attempt in a monitor record linked to the route. With
        /// intfLogDocEntry the existing record is reused and its stored file name is kept. If the
        /// controller reports nothing to export, the monitor record is deleted rather than saved.
        /// </summary>
        public void Export(int routeKey, int? intfLogDocEntry, TordeniaDbConnection conn)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(conn);

            TordeniaInterfaceMonitor intfMon = null;
            
            // A new record starts as New, with direction Export, type POD_RTHE and the route key
            // as its linked DocEntry. A reprocessed record gets its retry counter raised, which
            // the last transaction saves.
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] p)
            {
                if (intfLogDocEntry == null)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "POD_RTHE";
                    intfMon.LinkedDocEntry = routeKey;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }

                return true;
            });

            // Set to false only when the controller's Export returns false, and decides between
            // update and delete at the end.
            bool doExportDocument = true;

            conn.InvokeMethodInTransactionWithRetries(
                delegate(TordeniaDbConnection connInDelegate, object[] parameters)
                {
                    // Exceptions are caught inside the delegate. A failure is therefore recorded
                    // on the monitor record as an Error line with the exception message instead of
                    // leaving this call.
                    try
                    {
                        /* We read the path from the configuration. */
                        TordeniaConfigProvider provider = new TordeniaConfigProvider(connInDelegate);
                        TordeniaConfig config = provider.GetBO("IM_O_PTH");
                        IConvertor c = (new TordeniaConvertorProvider(connInDelegate)).GetConvertor(config.ConvertorCode);
                        string outputFolder = Convert.ToString(c.ConvertStringToObject(config.ConfigValue));

                        byte[] fileContent;
                        string fileName;
                        // Export fills fileContent and fileName. A false result means there is
                        // nothing to write for this route.
                        if (GetPODController(connInDelegate).Export(routeKey, out fileContent, out fileName, connInDelegate))
                        {
                            if (String.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileName;
                            }
                            else
                            {
                                //file name is stored in interface log so we should use the same name that was predictively generated at the start of transaction
                                //this is mostly needed for reprocessing outbound files using the GUI function "Re-process"
                                fileName = intfMon.FileName;
                            }

                            Directory.CreateDirectory(outputFolder);
                            string targetPath = Path.Combine(outputFolder, fileName);
                            // An existing file at the target path is left untouched, and the
                            // record is still marked Processed. Writing under a .tmp name and
                            // renaming afterwards means the final file name appears only once the
                            // full content has been written.
                            if (!File.Exists(targetPath))
                            {
                                File.WriteAllBytes(targetPath + ".tmp", fileContent);
                                File.Move(targetPath + ".tmp", targetPath);
                            }
                        }
                        else
                        {
                            doExportDocument = false;
                        }

                        // Reached both after writing and when the controller returned false. In
                        // the second case the record is deleted below anyway.
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                        TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                    }
                    catch (System.Exception e)
                    {
                        s_log.Error(String.Empty, e);
                        intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                        TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon);
                        intfMonLine.CreateDateTime = DateTime.Now;
                        intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                        intfMonLine.Message = e.Message;
                    }
                    return true;
                }
            );

            // Updates or deletes the record in a final transaction. A deleted record can be one
            // loaded for reprocessing.
            conn.InvokeMethodInTransactionWithRetries(delegate(TordeniaDbConnection c, object[] p)
            {
                if (doExportDocument)
                    intfMonProv.UpdateBO(intfMon);
                else
                    intfMonProv.DeleteBO(intfMon);

                return true;
            });
        }
    }
}
