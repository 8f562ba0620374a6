/*
 * Exports one pick list through a pluggable interface and records each run in an interface monitor
 * entry. ExportPickList runs three separate retrying transactions in a fixed order. The first
 * creates a new monitor entry or loads an existing one. The second resolves the output folder,
 * calls the interface and writes each file it hands back. The third either saves or deletes the
 * entry. The monitor object and the doExportDocument flag are captured by the lambdas and carry
 * state from one transaction to the next. GetTordeniaPickListInterface resolves the implementing
 * type under a lock and creates a fresh instance for every export.
 */
namespace Fensanix.Sbo.Logex.Data.Providers;

using System;
using System.IO;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;

/// <summary>
/// The tordenia pick list provider.
/// </summary>
public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
{
    /// <summary>
    /// Exports a pick list to a file and records the result in the interface monitor.
    /// </summary>
    /// <param name="pickListDocEntry">The doc entry of the pick list.</param>
    /// <param name="intfLogDocEntry">The doc entry of an existing interface monitor entry, or null to create a new one.</param>
    public void ExportPickList(int pickListDocEntry, int? intfLogDocEntry)
    {
        TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(this.Connection);
        TordeniaInterfaceMonitor intfMon = null;

        this.Connection.InvokeMethodInTransactionWithRetries<bool>(
            new DelegateWithTordeniaDbConnection<bool>((TordeniaDbConnection conn, object[] parameters) =>
            {
                // With no doc entry, a new entry (status New, direction Export, type
                // TORDENIA_PLHE) is built and added at once. Otherwise the existing entry is
                // loaded and its retry counter goes up by one, for example from 2 to 3.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "TORDENIA_PLHE";
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    intfMon.NumberOfRetries++;
                }

                return true;
            }));

        // Stays true unless the interface returns false. An exception leaves it true, so the entry
        // with its Error line is saved rather than deleted.
        bool doExportDocument = true;

        this.Connection.InvokeMethodInTransactionWithRetries<bool>(
            new DelegateWithTordeniaDbConnection<bool>((TordeniaDbConnection connInDelegate, object[] parameters) =>
            {
                try
                {
                    // The folder is the IM_O_PTH ConfigValue passed through the convertor named by
                    // its ConvertorCode and turned into a string. CreateDirectory adds any missing
                    // folders and does nothing when the folder exists.
                    TordeniaConfig config = new TordeniaConfigProvider(connInDelegate).GetBO("IM_O_PTH");
                    IConvertor convertor = new TordeniaConvertorProvider(connInDelegate).GetConvertor(config.ConvertorCode);
                    string outputPath = Convert.ToString(convertor.ConvertStringToObject(config.ConfigValue));
                    Directory.CreateDirectory(outputPath);

                    // The interface calls the callback for each file it produces. A false return
                    // makes the third transaction delete the monitor entry.
                    if (!GetTordeniaPickListInterface(connInDelegate).ExportPickList(
                            pickListDocEntry,
                            connInDelegate,
                            new FileCompleteDelegate((string fileNameInDelegate, byte[] fileBytes, string customPath) =>
                            {
                                // Only the first file name is kept, so later callbacks, or a retry
                                // of an entry that already has a name, leave it unchanged.
                                if (string.IsNullOrEmpty(intfMon.FileName))
                                {
                                    intfMon.FileName = fileNameInDelegate;
                                }

                                string fullFileName = Path.Combine(string.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                                // An existing file of that name is left untouched. A non-empty
                                // customPath replaces the configured folder. Bytes go to a .tmp
                                // file and are then renamed, so the final name appears only after
                                // the content is fully written.
                                if (!File.Exists(fullFileName))
                                {
                                    File.WriteAllBytes(fullFileName + ".tmp", fileBytes);
                                    File.Move(fullFileName + ".tmp", fullFileName);
                                }
                            })))
                    {
                        doExportDocument = false;
                    }

                    // Status and the new line are set on the object in memory and are passed to
                    // UpdateBO in the third transaction.
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine line = intfMonProv.GetNewAddedLine(intfMon, true);
                    line.CreateDateTime = DateTime.Now;
                    line.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (Exception ex)
                {
                    // The exception is logged and recorded as an Error line holding its message.
                    // It is not rethrown, so the third transaction still runs.
                    s_log.Error(string.Empty, ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine errorLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    errorLine.CreateDateTime = DateTime.Now;
                    errorLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    errorLine.Message = ex.Message;
                }

                return true;
            }));

        this.Connection.InvokeMethodInTransactionWithRetries<bool>(
            new DelegateWithTordeniaDbConnection<bool>((TordeniaDbConnection conn, object[] parameters) =>
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    intfMonProv.DeleteBO(intfMon);
                }

                return true;
            }));
    }

    /// <summary>
    /// The implementing type is resolved once per process from the IPMXPL property. Each call
    /// creates a new instance.
    /// </summary>
    private static ITordeniaPickListInterface GetTordeniaPickListInterface(TordeniaDbConnection conn)
    {
        // Double-checked: the lock is taken only while the type is unresolved, and the second
        // check stops a thread that waited on the lock from resolving it again. The property
        // yields an extension code, and that extension's Type string is resolved with
        // Type.GetType.
        if (s_tordeniaPickListInterface == null)
        {
            lock (s_log)
            {
                if (s_tordeniaPickListInterface == null)
                {
                    TordeniaPropertyProvider propProvider = new TordeniaPropertyProvider(conn);
                    Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaProperty prop = propProvider.GetBO("IPMXPL");

                    TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(conn);
                    // The extension is disposed once its Type string is read. When no extension
                    // matches or the name cannot be resolved, only an error is logged and the type
                    // stays null.
                    using (Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaExtension extension = extProvider.GetBO(prop.ExtensionCode))
                    {
                        if (extension != null)
                        {
                            string typeName = extension.Type;
                            s_tordeniaPickListInterface = Type.GetType(typeName);
                            if (s_tordeniaPickListInterface == null)
                            {
                                s_log.ErrorFormat("The pick list interface of type '{0}' can NOT be found.", typeName);
                            }
                        }
                        else
                        {
                            s_log.ErrorFormat("Export pick list: No pick list interface is set.");
                        }
                    }
                }
            }
        }

        return (ITordeniaPickListInterface)Activator.CreateInstance(s_tordeniaPickListInterface);
    }
}
